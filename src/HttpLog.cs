/*
 * Turns log records into single-line JSON, stamps each with the game name and version, and posts
 * them one by one to a URL. The pending list is written to a cache file after every change and
 * read back in the constructor, so unsent records outlive a restart. WritLog appends under a lock
 * and starts a thread-pool worker only when none is running. SendPending posts the head record
 * outside the lock, removes it only after a success status, and stops at the first failure until
 * the next WritLog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Posts log records to the collector URL as JSON, one at a time and in order, on a worker. A
/// record stays in the cache file until the collector has taken it, so records that could not be
/// sent go out with the next one, also after a restart.
/// </summary>
public class HttpLog
{
    /// <summary>
    /// Static, so one client with a 10 second timeout serves every HttpLog instance.
    /// </summary>
    private static readonly HttpClient _httpClient = CreateHttpClient();

    private readonly object _lock = new object();
    private string _cacheFile;
    private string _gameVersion;
    private string _gameName;
    private string _url;
    private List<string> _pending = new List<string>();
    /// <summary>
    /// True while a worker runs SendPending; guarded by _lock so that at most one worker sends at a
    /// time.
    /// </summary>
    private bool _isSending;

    public HttpLog(string cacheFile, string gameVersion, string gameName, string url)
    {
        _cacheFile = cacheFile;
        _gameVersion = gameVersion;
        _gameName = gameName;
        _url = url;
        try
        {
            if (File.Exists(_cacheFile))
            {
                string[] lines = File.ReadAllLines(_cacheFile);
                for (int i = 0; i < lines.Length; ++i)
                {
                    if (lines[i].Length > 0)
                    {
                        _pending.Add(lines[i]);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // If the cache cannot be read, the warning is logged and the queue starts empty.
            Debug.LogWarning("Failed to read http log cache: " + e.Message);
        }
    }

    public void WritLog(HttpLogData data)
    {
        JObject record = JObject.FromObject(data);
        record["GameName"] = _gameName;
        record["GameVersion"] = _gameVersion;
        lock (_lock)
        {
            // Formatting.None keeps each record on one line, which the one-record-per-line cache
            // file needs.
            _pending.Add(record.ToString(Formatting.None));
            // The record is saved before any send, so it survives even if the process stops right
            // away.
            SaveCache();
            // A running worker will reach this record on its own; with no URL, records only pile
            // up in the cache.
            if (_isSending || string.IsNullOrEmpty(_url))
            {
                return;
            }
            _isSending = true;
        }
        ThreadPool.QueueUserWorkItem(delegate(object state) { SendPending(); });
    }

    private void SendPending()
    {
        while (true)
        {
            string record;
            lock (_lock)
            {
                // _isSending is cleared under the same lock as the empty check, so a WritLog that
                // adds a record after this point starts a new worker.
                if (_pending.Count == 0)
                {
                    _isSending = false;
                    return;
                }
                // The record is read but not removed, so a failed send leaves it at the head for
                // the next attempt.
                record = _pending[0];
            }

            bool isSuccess = false;
            try
            {
                using (StringContent content = new StringContent(record, Encoding.UTF8, "application/json"))
                {
                    // .Result blocks this pool thread until the response arrives; a timeout or
                    // network error becomes an exception caught below.
                    using (HttpResponseMessage response = _httpClient.PostAsync(_url, content).Result)
                    {
                        isSuccess = response.IsSuccessStatusCode;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Failed to send http log: " + e.Message);
            }

            lock (_lock)
            {
                // On failure the worker stops; the record stays first and is retried when WritLog
                // next starts a worker.
                if (!isSuccess)
                {
                    _isSending = false;
                    return;
                }
                _pending.RemoveAt(0);
                SaveCache();
            }
        }
    }

    private void SaveCache()
    {
        try
        {
            string directory = Path.GetDirectoryName(_cacheFile);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // The whole file is rewritten each time, so it holds exactly the records not yet sent.
            File.WriteAllLines(_cacheFile, _pending.ToArray());
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed to write http log cache: " + e.Message);
        }
    }

    private static HttpClient CreateHttpClient()
    {
        HttpClient client = new HttpClient();
        client.Timeout = TimeSpan.FromSeconds(10);
        return client;
    }
}
