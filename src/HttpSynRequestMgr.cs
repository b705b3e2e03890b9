/*
 * Runs each HTTP request on a thread-pool thread through one shared client with a 15 second
 * timeout. Each worker enqueues an HttpResult under a lock, and Update drains that queue and
 * invokes the callbacks in completion order on the thread that runs Update. A failed request still
 * gets its callback, with false and either the response body or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// HTTP requests: GET when the post content is empty, else a form POST of it. The request runs on a
/// worker; its callback runs on the frame loop (Update) with success and the response text.
/// </summary>
public class HttpSynRequestMgr : Singleton<HttpSynRequestMgr>
{
    private class HttpResult
    {
        public Callback<bool, string> Callback;
        public bool IsSuccess;
        public string Content;
    }

    private static readonly HttpClient _httpClient = CreateHttpClient();

    private readonly object _lock = new object();
    private Queue<HttpResult> _results = new Queue<HttpResult>();

    public void StartHttpRequest(string url, Callback<bool, string> callback, string postContent)
    {
        if (Global.DEBUG)
        {
            Debug.LogFormat("Http request: {0} {1}", url, postContent);
        }
        HttpRequestMessage request;
        if (string.IsNullOrEmpty(postContent))
        {
            request = new HttpRequestMessage(HttpMethod.Get, url);
        }
        else
        {
            request = new HttpRequestMessage(HttpMethod.Post, url);
            // postContent is sent unchanged under the form content type, so it must already be
            // encoded, for example a=1&b=2.
            request.Content = new StringContent(postContent, Encoding.UTF8, "application/x-www-form-urlencoded");
        }
        Send(request, callback);
    }

    private void Send(HttpRequestMessage request, Callback<bool, string> callback)
    {
        ThreadPool.QueueUserWorkItem(delegate(object state)
        {
            HttpResult result = new HttpResult();
            result.Callback = callback;
            try
            {
                // HttpClient.Send is synchronous, so this pool thread waits for the response or
                // the timeout.
                using (HttpResponseMessage response = _httpClient.Send(request))
                {
                    result.Content = response.Content.ReadAsStringAsync().Result;
                    // The body is read even for an error status, so the callback receives the
                    // server's error text together with false.
                    result.IsSuccess = response.IsSuccessStatusCode;
                    if (!result.IsSuccess)
                    {
                        Debug.LogWarningFormat("Http request {0} failed: {1}", request.RequestUri, (int)response.StatusCode);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("Http request {0} failed: {1}", request.RequestUri, e.Message);
                result.IsSuccess = false;
                result.Content = string.Empty;
            }
            finally
            {
                // The request is disposed on every path, success or failure.
                request.Dispose();
            }
            lock (_lock)
            {
                // _lock is needed because Update dequeues these results on another thread.
                _results.Enqueue(result);
            }
        });
    }

    private void Update()
    {
        while (true)
        {
            HttpResult result;
            // The lock is held only while dequeuing; callbacks run outside it, so a callback can
            // start a new request without contending for the lock.
            lock (_lock)
            {
                if (_results.Count == 0)
                {
                    break;
                }
                result = _results.Dequeue();
            }
            if (result.Callback != null)
            {
                result.Callback(result.IsSuccess, result.Content);
            }
        }
    }

    private static HttpClient CreateHttpClient()
    {
        HttpClient client = new HttpClient();
        // A request that takes longer than 15 seconds throws, and the worker reports it as a
        // failure with empty content.
        client.Timeout = TimeSpan.FromSeconds(15);
        return client;
    }
}
