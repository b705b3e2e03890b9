/*
 * Shared types for the update and resource-download flow: state and result enums for the whole
 * game update and for the resource step, the IResource description of one versioned file, and
 * interfaces for downloading and for managing packaged and external copies. CopyAssetResource
 * values describe files copied out of the package and reach
 * IResourceManager.CopyAssetsResourceToExternal through a queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameUpdate
{
    /// <summary>
    /// 需要从包内拷贝到外部目录的资源
    /// </summary>
    public struct CopyAssetResource
    {
        /// <summary>
        /// Where the copy is written and which packaged file it comes from; resource carries the
        /// version, size and CRC of that file.
        /// </summary>
        public string destFilePath;
        public string srcFilePath;
        public IResource resource;
    }

    public enum DownLoadType
    {
        NewFile,            //新文件
        CacheResumeFile,    //断点续传
    }

    public enum DownloadState
    {
        None,
        Init,
        Loading,
        Finished,
    }

    public enum GameUpdateResult
    {
        Success,
        InitFailed,
        VerifyFailed,
        NeedFullUpdate,
        NetworkNotReachable,
        NoFreeSpace,
        NetworkOnlyReachableViaWWAN,
        UpdatingFailed,
        ReleaseAssetsFailed,
    }

    public enum GameUpdateState
    {
        UpdateInit,
        Verifying,
        ReleaseAssets,
        CheckAppSize,
        Updating,
        Finished,
    }

    /// <summary>
    /// Because IResource extends IComparable&lt;IResource&gt;, lists of resources can be sorted
    /// with List.Sort without a separate comparer.
    /// </summary>
    public interface IResource : IComparable<IResource>
    {
        string ResourceName { get; }
        string ResourceFileName { get; }
        string Version { get; }
        long Size { get; }
        string CRC { get; }
    }

    public interface IResourceDownloadManager
    {
        bool AllowDownloadFromWWAN { get; set; }
        /// <summary>
        /// Unity's NetworkReachability tells no network, carrier data and local network apart,
        /// which lines up with the separate WWAN-only values in the result enums.
        /// </summary>
        NetworkReachability GetCurReachabilityStatus();
        void StartDownload(string file, string url, string saveDirectory, Callback<bool, string> finishAction = null, string postContent = "");
        /// <summary>
        /// This overload also passes the expected size and CRC string for the file; the shorter
        /// overload supplies neither.
        /// </summary>
        void StartDownload(string file, string url, string saveDirectory, long size, string crc, Callback<bool, string> finishAction = null, string postContent = "");
        void AddAllResourceProgressListen(Callback<string, long, bool, string> finishAction, Callback<int, long> tickAction);
        void RemoveAllResourceProgressListen(Callback<string, long, bool, string> finishAction, Callback<int, long> tickAction);
    }

    public interface IResourceManager
    {
        void AddExternalResourceFileName(string directory, string resourceName, string resourceFileName, IResource resource);
        void AddAssetsResourceFileName(string directory, string resourceName, string resourceFileName, IResource resource);
        void InitAssetsFileList(string directory, string fileName);
        bool InitExternalFileList(string directory);
        string GetResourceFileName(string resourceName);
        IResource GetAssetsResource(string directory, IResource resource);
        void CopyAssetsResourceToExternal(string assetsDirectory, IResource assetsResource, string externalDirectory, IResource externalResource, Queue<CopyAssetResource> copyQueue);
        bool IsExistExternalFile(string directory, string fileName);
        void DeleteExternalFile(string directory, string fileName);
        List<IResource> GetExternalServerResourceList(string directory, string fileName);
        List<string> GetExternalExistResourceFileList(string directory);
        /// <summary>
        /// The file name comes back through a ref parameter, so C# requires the caller to
        /// initialise the argument before the call.
        /// </summary>
        bool CheckExternalCacheFile(string fileName, ref string resourceFileName);
        /// <summary>
        /// isDeletedCacheFile is a ref flag, giving the method a second result to pass back
        /// alongside the returned bool.
        /// </summary>
        bool CheckExternalCacheFileValid(string directory, string cacheFileName, IResource resource, ref bool isDeletedCacheFile);
        long GetExternalFileSize(string directory, string fileName);
        int GetExternalFreeSize();
    }

    public enum ResourceUpdateResult
    {
        Success,
        NetworkNotReachable,
        ReourceListVerifyFailed,
        NoFreeSpace,
        NetworkOnlyReachableViaWWAN,
        UpdatingResourceFailed,
    }

    public enum ResourceUpdateState
    {
        UpdateInit,
        ReourceListVerifying,
        Updating,
        Finished,
    }

    /// <summary>
    /// DownloadServerGameVerionErrorOrEmptyContent covers both failures that the next two values
    /// report separately.
    /// </summary>
    public enum VerifyFailedType
    {
        None,
        DownloadServerGameVerionErrorOrEmptyContent,
        DownloadServerGameVerionError,
        DownloadServerGameVerionEmptyContent,
        DownloadServerGameVerionCodeInvalid,
    }
}
