using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;

/// <summary>
/// Downloads files into the persistent data path on a worker; the frame loop polls
/// IsFinishDownload and IsDownloadSuccess by file name.
/// </summary>
public class ResourceDownloadManager : Singleton<ResourceDownloadManager>
{
    private class DownloadTask
    {
        public bool IsFinished;
        public bool IsSuccess;
    }

    private static readonly HttpClient _httpClient = CreateHttpClient();

    private readonly object _lock = new object();
    private Dictionary<string, DownloadTask> _tasks = new Dictionary<string, DownloadTask>();
    private string _downloadURL;

    /// <summary>
    /// The base URL used when StartDownload is given none.
    /// </summary>
    public string DownloadURL
    {
        get { return _downloadURL; }
        set { _downloadURL = value; }
    }

    /// <summary>
    /// Downloads url + file, with "?" + suffix when a suffix is given (it keeps caches from
    /// answering), into PersistentDataPath + file. A failed download is tried retryCount more times.
    /// </summary>
    public void StartDownload(string file, int retryCount, string url, string suffix)
    {
        string fullUrl = (string.IsNullOrEmpty(url) ? _downloadURL : url) + file;
        if (!string.IsNullOrEmpty(suffix))
        {
            fullUrl += "?" + suffix;
        }
        string savePath = ResourceManager.PersistentDataPath + file;
        DownloadTask task = new DownloadTask();
        lock (_lock)
        {
            _tasks[file] = task;
        }
        if (Global.DEBUG)
        {
            Debug.LogFormat("Start download {0} to {1}", fullUrl, savePath);
        }
        ThreadPool.QueueUserWorkItem(delegate(object state) { Download(task, fullUrl, savePath, retryCount); });
    }

    /// <summary>
    /// True once the download of the file has ended, and for a file that was never started.
    /// </summary>
    public bool IsFinishDownload(string file)
    {
        lock (_lock)
        {
            DownloadTask task;
            return !_tasks.TryGetValue(file, out task) || task.IsFinished;
        }
    }

    public bool IsDownloadSuccess(string file)
    {
        lock (_lock)
        {
            DownloadTask task;
            return _tasks.TryGetValue(file, out task) && task.IsFinished && task.IsSuccess;
        }
    }

    private void Download(DownloadTask task, string url, string savePath, int retryCount)
    {
        bool isSuccess = false;
        for (int i = 0; i <= retryCount && !isSuccess; ++i)
        {
            try
            {
                using (HttpResponseMessage response = _httpClient.GetAsync(url).Result)
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Debug.LogWarningFormat("Download {0} failed: {1}", url, (int)response.StatusCode);
                        continue;
                    }
                    byte[] data = response.Content.ReadAsByteArrayAsync().Result;
                    string directory = Path.GetDirectoryName(savePath);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    string tempPath = savePath + ".download";
                    File.WriteAllBytes(tempPath, data);
                    File.Move(tempPath, savePath, true);
                    isSuccess = true;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("Download {0} failed: {1}", url, e.Message);
            }
        }
        lock (_lock)
        {
            task.IsSuccess = isSuccess;
            task.IsFinished = true;
        }
    }

    private static HttpClient CreateHttpClient()
    {
        HttpClient client = new HttpClient();
        client.Timeout = TimeSpan.FromSeconds(30);
        return client;
    }
}
