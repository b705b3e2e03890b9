/*
 * Runs the resource update. Init must come before StartResourceUpdate, since it sets the list file
 * name and the download URL. The list is fetched and parsed line by line. Files outside the wanted
 * packages are skipped, files already on the device with matching size and CRC are registered at
 * once, and the rest are queued with their sizes summed. StartUpdateNeedResourceFile starts the
 * downloads and enters Updating. Update then polls each frame, registers every finished file that
 * passes the same check, and finishes when none are left in flight. Bundles loaded by
 * LoadPrefabAsync are kept in a list until UnloadAssetBundle.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GameUpdate
{
    /// <summary>
    /// Brings the resources up to a resource list: downloads the list, keeps the files already on
    /// the device that match it (size and CRC), downloads the others of the packages wanted into
    /// the persistent data path, and records each file with ResourceManagerImpl. Also loads the
    /// update panel's bundles, which stay loaded until the update is done.
    /// </summary>
    public class ResourceUpdateManager : Singleton<ResourceUpdateManager>
    {
        /// <summary>
        /// Passed to ResourceDownloadManager.StartDownload with each file.
        /// </summary>
        private const int DOWNLOAD_RETRY_COUNT = 1;

        private string _resourceListFile;
        private LhslGameUpdateConfig _config;
        private string _resourceUrl;
        private string[] _whiteDirectories;
        private ResourceUpdateState _updateState = ResourceUpdateState.UpdateInit;
        private ResourceUpdateResult _updateResult = ResourceUpdateResult.Success;
        /// <summary>
        /// Every file of the current list that needed a download. It is not emptied when downloads
        /// finish, so the package report at the end can still read it.
        /// </summary>
        private List<ResourceInfo> _needUpdateList = new List<ResourceInfo>();
        /// <summary>
        /// Files whose download is in flight. StartResourceUpdate does not clear it, so files still
        /// in flight are not started a second time.
        /// </summary>
        private List<ResourceInfo> _downloadingList = new List<ResourceInfo>();
        private List<string> _fileErrorMsgList = new List<string>();
        private List<AssetBundle> _assetBundleList = new List<AssetBundle>();
        /// <summary>
        /// Summed from the list's size column, in the same unit as that column.
        /// </summary>
        private long _needUpdateAllSize;
        private long _currentUpdateAllSize;
        private int _updateSuccessCount;
        /// <summary>
        /// Read by GetRemaintTime to measure the download speed.
        /// </summary>
        private float _updateStartTime;

        public event Callback<ResourceUpdateState> OnResourUpdateStateChangedEvent;
        public event Callback<long, int> OnResourceUpdateProgressEvent;
        public event Callback<string, bool> OnSubSuccessEvent;

        public ResourceUpdateState UpdateState
        {
            get { return _updateState; }
        }

        public ResourceUpdateResult UpdateResult
        {
            get { return _updateResult; }
        }

        public int NeedUpdateCount
        {
            get { return _needUpdateList.Count; }
        }

        public int UpdateSuccessCount
        {
            get { return _updateSuccessCount; }
        }

        public long NeedUpdateAllSize
        {
            get { return _needUpdateAllSize; }
        }

        public long CurrentUpdateAllSize
        {
            get { return _currentUpdateAllSize; }
        }

        public List<string> FileErrorMsgList
        {
            get { return _fileErrorMsgList; }
        }

        /// <summary>
        /// The packages this update covers; null for all.
        /// </summary>
        public string[] WhiteDirectories
        {
            get { return _whiteDirectories; }
        }

        public void Init(string resourceListFile, LhslGameUpdateConfig config)
        {
            _resourceListFile = resourceListFile;
            _config = config;
            ResetResourceUpdateUrl();
        }

        /// <summary>
        /// Downloads from where the version server says, else from the current mirror.
        /// </summary>
        public void ResetResourceUpdateUrl()
        {
            GameVersion version = AppConst.ServerGameVersionCache;
            // The version server's resource URL wins when it has one; otherwise the current mirror
            // of ResourceDownloadManager is used.
            _resourceUrl = version != null && !string.IsNullOrEmpty(version.ResourceUrl)
                ? version.ResourceUrl : Singleton<ResourceDownloadManager>.Instance.DownloadURL;
        }

        public void StartResourceUpdate(string[] whiteDirectories = null)
        {
            // Every count and list of the previous run is reset here, except the in-flight list.
            _whiteDirectories = whiteDirectories;
            _needUpdateList.Clear();
            _fileErrorMsgList.Clear();
            _needUpdateAllSize = 0;
            _currentUpdateAllSize = 0;
            _updateSuccessCount = 0;
            SetState(ResourceUpdateState.ReourceListVerifying);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Finish(ResourceUpdateResult.NetworkNotReachable);
                return;
            }
            Singleton<HttpSynRequestMgr>.Instance.StartHttpRequest(_resourceUrl + _resourceListFile, OnResourceListDownloaded, string.Empty);
        }

        private void OnResourceListDownloaded(bool isSuccess, string content)
        {
            if (!isSuccess)
            {
                Finish(ResourceUpdateResult.ReourceListVerifyFailed);
                return;
            }
            ResourceManagerImpl resourceMgr = Singleton<ResourceManagerImpl>.Instance;
            // Parse trims each line, so a trailing carriage return from a CRLF list does no harm.
            string[] lines = content.Split('\n');
            for (int i = 0; i < lines.Length; ++i)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                ResourceInfo resource = ResourceInfo.Parse(lines[i]);
                if (resource == null)
                {
                    Debug.LogWarning("bad resource list line: " + lines[i]);
                    // One bad line fails the whole list. Files matched on earlier lines stay
                    // registered with ResourceManagerImpl.
                    Finish(ResourceUpdateResult.ReourceListVerifyFailed);
                    return;
                }
                // Directory is the first folder of the path: "ui/panel.ab" belongs to "ui". A path
                // with no folder has an empty directory and is kept only when no white list is set
                // or the list contains an empty string.
                if (!IsWhiteDirectory(resource.Directory))
                {
                    continue;
                }
                // A file already on the device is registered without a download and is not counted
                // in the size to download.
                if (IsValidFile(resource))
                {
                    resourceMgr.AddExternalResourceFileName(resource.Directory, resource.ResourceName, resource.ResourceFileName, resource);
                }
                else
                {
                    _needUpdateList.Add(resource);
                    _needUpdateAllSize += resource.Size;
                }
            }
            // The check applies only when something must be downloaded, and only on carrier data.
            // GameUpdateManager.StartUpdateNewApp(true) sets the flag and runs the check again.
            if (_needUpdateList.Count > 0 && !_config.IsAllowViaWWW
                && Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                Finish(ResourceUpdateResult.NetworkOnlyReachableViaWWAN);
                return;
            }
            // This also runs with nothing queued. The state becomes Updating, and the next Update
            // finds nothing in flight and finishes with success.
            StartUpdateNeedResourceFile();
        }

        /// <summary>
        /// Downloads the files the list needs and the device lacks.
        /// </summary>
        public void StartUpdateNeedResourceFile()
        {
            _fileErrorMsgList.Clear();
            _updateStartTime = Time.realtimeSinceStartup;
            ResourceDownloadManager downloadMgr = Singleton<ResourceDownloadManager>.Instance;
            for (int i = 0; i < _needUpdateList.Count; ++i)
            {
                // Contains compares references, so only the same ResourceInfo objects already in
                // flight are skipped.
                if (!_downloadingList.Contains(_needUpdateList[i]))
                {
                    _downloadingList.Add(_needUpdateList[i]);
                    downloadMgr.StartDownload(_needUpdateList[i].Path, DOWNLOAD_RETRY_COUNT, _resourceUrl, null);
                }
            }
            SetState(ResourceUpdateState.Updating);
        }

        private void Update()
        {
            if (_updateState != ResourceUpdateState.Updating)
            {
                return;
            }
            ResourceDownloadManager downloadMgr = Singleton<ResourceDownloadManager>.Instance;
            // The loop runs backwards so that RemoveAt does not shift entries that are still to be
            // visited.
            for (int i = _downloadingList.Count - 1; i >= 0; --i)
            {
                ResourceInfo resource = _downloadingList[i];
                if (!downloadMgr.IsFinishDownload(resource.Path))
                {
                    continue;
                }
                _downloadingList.RemoveAt(i);
                // A download that reports success is checked again for size and CRC, and a
                // mismatch counts as a failed file.
                if (downloadMgr.IsDownloadSuccess(resource.Path) && IsValidFile(resource))
                {
                    Singleton<ResourceManagerImpl>.Instance.AddExternalResourceFileName(resource.Directory, resource.ResourceName, resource.ResourceFileName, resource);
                    _currentUpdateAllSize += resource.Size;
                    ++_updateSuccessCount;
                    if (OnResourceUpdateProgressEvent != null)
                    {
                        // The second value is the number of files still in flight.
                        OnResourceUpdateProgressEvent(_currentUpdateAllSize, _downloadingList.Count);
                    }
                }
                else
                {
                    _fileErrorMsgList.Add(resource.Path);
                }
            }
            // No result is decided until every download has finished.
            if (_downloadingList.Count > 0)
            {
                return;
            }
            // A single failed file fails the update, while the files that succeeded stay
            // registered.
            if (_fileErrorMsgList.Count > 0)
            {
                Finish(ResourceUpdateResult.UpdatingResourceFailed);
                return;
            }
            // Each package gets a report, true when this run downloaded at least one of its files.
            // With no white list the report covers LhslGameUpdateConfig.AllPackage.
            string[] directories = _whiteDirectories != null ? _whiteDirectories : LhslGameUpdateConfig.AllPackage;
            for (int i = 0; i < directories.Length; ++i)
            {
                if (OnSubSuccessEvent != null)
                {
                    OnSubSuccessEvent(directories[i], _needUpdateList.Exists(r => r.Directory == directories[i]));
                }
            }
            Finish(ResourceUpdateResult.Success);
        }

        /// <summary>
        /// Seconds left at the speed so far; 0 while unknown.
        /// </summary>
        public int GetRemaintTime()
        {
            float elapsed = Time.realtimeSinceStartup - _updateStartTime;
            if (_currentUpdateAllSize <= 0 || elapsed <= 0)
            {
                return 0;
            }
            // Remaining size times elapsed time over the size done so far: with 100 to download,
            // 25 done and 10 seconds gone, the result is 75 × 10 / 25 = 30 seconds.
            return Mathf.RoundToInt((_needUpdateAllSize - _currentUpdateAllSize) * elapsed / _currentUpdateAllSize);
        }

        /// <summary>
        /// Loads a prefab from a bundle once the bundles it depends on are loaded (an updated
        /// bundle file before the packaged one).
        /// </summary>
        public void LoadPrefabAsync<T>(string assetBundleName, string prefabName, string[] dependencies, Callback<Object, object> callback) where T : Object
        {
            StartCoroutine(LoadPrefab(assetBundleName, prefabName, dependencies, callback));
        }

        /// <summary>
        /// The dependencies must include assetBundleName itself, or no bundle is picked and the
        /// callback receives null.
        /// </summary>
        private IEnumerator LoadPrefab(string assetBundleName, string prefabName, string[] dependencies, Callback<Object, object> callback)
        {
            AssetBundle bundle = null;
            List<AssetBundleCreateRequest> requests = new List<AssetBundleCreateRequest>();
            for (int i = 0; i < dependencies.Length; ++i)
            {
                // A name of an updated file resolves to its file in the persistent data path; any
                // other name is looked up under the streaming assets path.
                string file = Singleton<ResourceManagerImpl>.Instance.GetResourceFileName(dependencies[i]);
                if (!FileUtil.IsExternalPath(file))
                {
                    file = Application.streamingAssetsPath + "/" + file;
                }
                requests.Add(AssetBundle.LoadFromFileAsync(file));
            }
            // All loads run at once, and the coroutine checks each frame until every one is done.
            while (!requests.TrueForAll(r => r.isDone))
            {
                yield return null;
            }
            for (int i = 0; i < requests.Count; ++i)
            {
                // Every loaded bundle is kept so that UnloadAssetBundle can release it later.
                _assetBundleList.Add(requests[i].assetBundle);
                if (dependencies[i] == assetBundleName)
                {
                    bundle = requests[i].assetBundle;
                }
            }
            Object prefab = bundle != null ? bundle.LoadAsset(prefabName, typeof(GameObject)) : null;
            if (callback != null)
            {
                callback(prefab, null);
            }
        }

        public void UnloadAssetBundle()
        {
            for (int i = 0; i < _assetBundleList.Count; ++i)
            {
                // With false, assets already taken out of the bundles stay alive and only the
                // bundle data is released.
                _assetBundleList[i].Unload(false);
            }
            _assetBundleList.Clear();
        }

        private bool IsWhiteDirectory(string directory)
        {
            // A null white list means every package.
            return _whiteDirectories == null || System.Array.IndexOf(_whiteDirectories, directory) >= 0;
        }

        private static bool IsValidFile(ResourceInfo resource)
        {
            FileInfo file = new FileInfo(resource.ResourceFileName);
            // The size is checked first, so a file of the wrong length is never read to compute
            // its CRC.
            if (!file.Exists || file.Length != resource.Size)
            {
                return false;
            }
            using (FileStream stream = file.OpenRead())
            {
                // The file is read whole and its CRC written as eight lowercase hex digits, so
                // 0x1A2B becomes "00001a2b". The list's value is lowercased, so its case does not
                // matter.
                return ((uint)new Ionic.Crc.CRC32().GetCrc32(stream)).ToString("x8") == resource.CRC.ToLowerInvariant();
            }
        }

        /// <summary>
        /// Same order as in GameUpdateManager: the result is stored before the state event fires.
        /// </summary>
        private void Finish(ResourceUpdateResult result)
        {
            _updateResult = result;
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("Resource update finished: " + result);
            }
            SetState(ResourceUpdateState.Finished);
        }

        private void SetState(ResourceUpdateState state)
        {
            _updateState = state;
            if (OnResourUpdateStateChangedEvent != null)
            {
                OnResourUpdateStateChangedEvent(state);
            }
        }
    }
}
