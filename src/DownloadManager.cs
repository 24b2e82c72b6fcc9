/*
 * Queues URLs for download and saves each file into the local cache folder on one background
 * thread. Download registers a callback and a fresh progress record, then enqueues the URL under
 * the shared lock. The worker loop started by Init dequeues one URL at a time and blocks until
 * that file finishes. The WebClient events use _currDownloadFile to pick which record to update
 * and which callback to fire, passing true only when the download was neither cancelled nor
 * failed. Dispose stops the loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading;
public class DownloadManager
{
    public DownloadManager()
    {
        // The static field initializer runs this with _instance still null; any later construction
        // only logs this error.
        if (DownloadManager._instance != null)
        {
            UnityEngine.Debug.LogError("Please use instance to get DownloadManager");
            return;
        }
    }
    private static DownloadManager _instance = new DownloadManager();
    public static DownloadManager instance
    {
        get
        {
            return _instance;
        }
    }
    private Thread _thread;
    private bool _isAlive;
    private Stopwatch _sw = new Stopwatch();
    private readonly object _locker = new object();
    private Queue<string> _queue = new Queue<string>();
    private string _currDownloadFile = string.Empty;
    /// <summary>
    /// Holds a callback only while its URL is pending; removal on completion lets the same URL be
    /// requested again.
    /// </summary>
    private IDictionary<string, Action<bool>> _callbacks = new Dictionary<string, Action<bool>>();
    private IDictionary<string, DownloadData> _downloadDatas = new Dictionary<string, DownloadData>();
    public void Init()
    {
        _isAlive = true;
        _thread = new Thread(_OnUpdate);
        _thread.Start();
    }
    public void Download(string url, Action<bool> callback)
    {
        if (_callbacks.ContainsKey(url))
        {
            UnityEngine.Debug.LogError("Error: Please wait download complete !");
            return;
        }
        lock (_locker)
        {
            _callbacks.Add(url, callback);
            if (_downloadDatas.ContainsKey(url))
            {
                // A repeat request replaces the record, so a DownloadData obtained earlier from
                // GetDownloadData keeps its old numbers.
                _downloadDatas[url] = new DownloadData();
            }
            else
            {
                _downloadDatas.Add(url, new DownloadData());
            }
            _queue.Enqueue(url);
        }
    }
    private void _OnUpdate()
    {
        while (_isAlive)
        {
            lock (_locker)
            {
                if (_queue.Count > 0)
                {
                    string url = _queue.Dequeue();
                    try
                    {
                        // Runs while the lock is held, so Download calls from other threads wait
                        // until this file is finished.
                        _OnDownloadFile(url);
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogError(ex.Message);
                    }
                }
            }
            // Sleeping outside the lock gives Download a chance to take it between iterations.
            Thread.Sleep(1);

        }
        _thread = null;
    }
    private void _OnDownloadFile(string url)
    {
        _currDownloadFile = url;
        using (WebClient client = new WebClient())
        {
            _sw.Start();
            client.DownloadProgressChanged += _ProgressChanged;
            client.DownloadFileCompleted += _DownloadFileCompleted;
            // Only the file name part of the URL is kept, e.g. a/b/c.unity3d is saved as
            // localCacheURI + c.unity3d; Wait blocks the worker thread until the transfer ends.
            client.DownloadFileTaskAsync(url, AssetConst.localCacheURI + System.IO.Path.GetFileName(url)).Wait();
        }
    }
    private void _DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        _sw.Reset();

        if (_callbacks.ContainsKey(_currDownloadFile))
        {
            _callbacks[_currDownloadFile](!e.Cancelled && null == e.Error);
            _callbacks.Remove(_currDownloadFile);
        }
    }
    private void _ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        if (_downloadDatas.ContainsKey(_currDownloadFile))
        {
            _downloadDatas[_currDownloadFile].bytesReceived = e.BytesReceived;
            _downloadDatas[_currDownloadFile].totalBytesToReceive = e.TotalBytesToReceive;
            _downloadDatas[_currDownloadFile].progressPercentage = e.ProgressPercentage;
        }
    }
    public DownloadData GetDownloadData(string url)
    {
        if (_downloadDatas.ContainsKey(url))
        {
            return _downloadDatas[url];
        }
        return null;
    }
    public void Dispose()
    {
        _isAlive = false;
    }

    public class DownloadData
    {
        public long bytesReceived;
        public long totalBytesToReceive;
        public int progressPercentage;
    }
}
