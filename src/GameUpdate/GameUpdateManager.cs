/*
 * Runs the version check that starts an update. Init must come first, since StartGameUpdate reads
 * the stored config. StartGameUpdate sends the config's values to the version server, and
 * OnDownloadedGameVersion reads the JSON reply and caches it in AppConst.ServerGameVersionCache.
 * It then either finishes with a full-update result, keeping the new app's URL, or finishes with
 * success and hands the resource list and white folders to ResourceUpdateManager. Each outcome
 * goes through Finish, which stores the result and raises the state event with Finished.
 */
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace GameUpdate
{
    /// <summary>
    /// The launch-time update: asks the version server for the game version; an app older than the
    /// server's needs a full update from the store, otherwise the resources are brought up to the
    /// server's list by ResourceUpdateManager.
    /// </summary>
    public class GameUpdateManager : Singleton<GameUpdateManager>
    {
        /// <summary>
        /// Shape of the version server's JSON reply; a code other than 0 means the server refused
        /// the request.
        /// </summary>
        private class GameVersionRespose
        {
            public int code;
            public GameVersion data;
        }

        private LhslGameUpdateConfig _config;
        /// <summary>
        /// Kept so that StartUpdateNewApp can run the check again with the same packages.
        /// </summary>
        private string[] _whiteFolders;
        private GameUpdateState _updateState = GameUpdateState.UpdateInit;
        private GameUpdateResult _updateResult = GameUpdateResult.Success;
        private VerifyFailedType _verifyFailedType = VerifyFailedType.None;
        /// <summary>
        /// Empty until the server reports a newer app version.
        /// </summary>
        private string _newAppUrl = string.Empty;

        public event Callback<GameUpdateState> OnGameUpdateStateChangedEvent;
        public event Callback<long> OnAppUpdateProgressEvent;
        public event Callback OnRestartGameEvemt;
        public event Callback OnCfgLDNotFundEvent;

        public GameUpdateState UpdateState
        {
            get { return _updateState; }
        }

        public GameUpdateResult UpdateResult
        {
            get { return _updateResult; }
        }

        public VerifyFailedType VerifyFailedType
        {
            get { return _verifyFailedType; }
        }

        /// <summary>
        /// The app itself is not downloaded here (a full update goes through the store).
        /// </summary>
        public long UpdateAppSize
        {
            get { return 0; }
        }

        public long CurrentUpdateSize
        {
            get { return 0; }
        }

        public string NewAppUrl
        {
            get { return _newAppUrl; }
        }

        /// <summary>
        /// The resource list of the version the server reported last.
        /// </summary>
        public string ServerGameResourceFile
        {
            get { return AppConst.ServerGameVersionCache.GetResourceListFileName(); }
        }

        public void Init(LhslGameUpdateConfig config)
        {
            _config = config;
            SetState(GameUpdateState.UpdateInit);
        }

        public void StartGameUpdate(string[] whiteFolders)
        {
            _whiteFolders = whiteFolders;
            _verifyFailedType = VerifyFailedType.None;
            SetState(GameUpdateState.Verifying);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Finish(GameUpdateResult.NetworkNotReachable);
                return;
            }
            // Builds the form
            // "gameAlias=...&channelKey=...&country=...&deviceId=...&appVersion=...", with the
            // config values inserted as they are.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("gameAlias={0}", _config.GameAlias);
            sb.AppendFormat("&channelKey={0}", _config.Channel);
            sb.AppendFormat("&country={0}", _config.Country);
            sb.AppendFormat("&deviceId={0}", _config.DeviceId);
            sb.AppendFormat("&appVersion={0}", _config.LocalAppVersion);
            // The reply comes back through OnDownloadedGameVersion as a success flag and the body
            // text.
            Singleton<HttpSynRequestMgr>.Instance.StartHttpRequest(AppConst.GameVersionUrl, OnDownloadedGameVersion, sb.ToString());
        }

        private void OnDownloadedGameVersion(bool isSuccess, string content)
        {
            if (!isSuccess || string.IsNullOrEmpty(content))
            {
                // A request that succeeded but returned no body is told apart from a request that
                // failed, so the update UI can report which happened.
                _verifyFailedType = isSuccess ? VerifyFailedType.DownloadServerGameVerionEmptyContent : VerifyFailedType.DownloadServerGameVerionError;
                Finish(GameUpdateResult.VerifyFailed);
                return;
            }
            GameVersionRespose response = null;
            try
            {
                // Unreadable JSON leaves response null, and the check below then reports it as an
                // invalid code.
                response = JsonConvert.DeserializeObject<GameVersionRespose>(content);
            }
            catch (JsonException e)
            {
                Debug.LogWarning("game version unreadable: " + e.Message);
            }
            if (response == null || response.code != 0 || response.data == null)
            {
                _verifyFailedType = VerifyFailedType.DownloadServerGameVerionCodeInvalid;
                Finish(GameUpdateResult.VerifyFailed);
                return;
            }
            // Cached before the app version is compared, so ServerGameResourceFile and
            // ResourceUpdateManager's URL reset both read this reply.
            AppConst.ServerGameVersionCache = response.data;
            // For example, server version 5 against local version 4 needs the store; an equal or
            // lower server version continues to the resource update.
            if (response.data.AppVersion > _config.LocalAppVersion)
            {
                _newAppUrl = response.data.NewAppUrl;
                Finish(GameUpdateResult.NeedFullUpdate);
                return;
            }
            // Finish runs before the resource update starts, so listeners see this step finish
            // with success before ResourceUpdateManager raises its own state events.
            Finish(GameUpdateResult.Success);
            StartResourceUpdate();
        }

        /// <summary>
        /// Brings the resources of the packages this update covers up to the server's list.
        /// </summary>
        public void StartResourceUpdate()
        {
            ResourceUpdateManager resourceUpdateMgr = Singleton<ResourceUpdateManager>.Instance;
            // Must follow the cache write above, because Init picks the download URL from the
            // cached version.
            resourceUpdateMgr.Init(ServerGameResourceFile, _config);
            resourceUpdateMgr.StartResourceUpdate(_whiteFolders);
        }

        public int GetRemaintTime()
        {
            return 0;
        }

        public void DownloadNewApp()
        {
            Application.OpenURL(_newAppUrl);
        }

        /// <summary>
        /// Checks again, downloading over mobile data when allowed.
        /// </summary>
        public void StartUpdateNewApp(bool isAllowViaWWW)
        {
            // The same config object goes to ResourceUpdateManager, which reads this flag when
            // only carrier data is available.
            _config.SetIsAllowViaWWW(isAllowViaWWW);
            StartGameUpdate(_whiteFolders);
        }

        /// <summary>
        /// The updated code takes effect only in a new process: asks the player to restart.
        /// </summary>
        public void ResetartGame()
        {
            if (OnRestartGameEvemt != null)
            {
                OnRestartGameEvemt();
            }
        }

        public void OnCfgLDNotFund()
        {
            if (OnCfgLDNotFundEvent != null)
            {
                OnCfgLDNotFundEvent();
            }
        }

        /// <summary>
        /// The result is stored before the state changes, so a state listener that reads
        /// UpdateResult sees the new value.
        /// </summary>
        private void Finish(GameUpdateResult result)
        {
            _updateResult = result;
            if (GameUpdateConfig.LOG)
            {
                Debug.Log("Game update finished: " + result);
            }
            SetState(GameUpdateState.Finished);
        }

        /// <summary>
        /// The event is raised on every call, even when the state is unchanged.
        /// </summary>
        private void SetState(GameUpdateState state)
        {
            _updateState = state;
            if (OnGameUpdateStateChangedEvent != null)
            {
                OnGameUpdateStateChangedEvent(state);
            }
        }
    }
}
