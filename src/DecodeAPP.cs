/*
 * Copies the files listed for streaming assets into the local cache, using a subclass chosen per
 * platform and driven by repeated Update calls. Start stores the callbacks and runs the subclass's
 * OnStart; Update forwards to OnUpdate until OnComplete or OnError sets _isEnd. The Unity variant
 * downloads files with up to ten WWW requests at a time and writes each one out, while the Android
 * variant polls a Java activity that does the copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

public abstract class DecodeApp
{
    protected Action<int, int> _onProcess;
    protected Action _onComplete;
    protected Action<VersionMgr.ErrorType, string> _onError;
    protected bool _isEnd;
    protected List<string> _streamingFiles;
    protected abstract void OnStart();
    protected abstract void OnUpdate();

    /// <summary>
    /// Android mobile builds get DecodeAppObbAndroid; every other platform gets DecodeAppUnity.
    /// </summary>
    public static DecodeApp CreateDecodeApp()
    {
        DecodeApp da = null;
        if (Application.isMobilePlatform)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                da = new DecodeAppObbAndroid();
            }else
            {
                da = new DecodeAppUnity();
            }
        }else
        {
            da = new DecodeAppUnity();
        }

        return da;
    }

    /// <summary>
    /// Can be called again after an error, since it resets _isEnd before running OnStart.
    /// </summary>
    public void Start(List<string> streamingFiles, Action<int, int> onProcess, Action onComplete, Action<VersionMgr.ErrorType, string> onError)
    {
        _streamingFiles = streamingFiles;
        _onProcess = onProcess;
        _onComplete = onComplete;
        _onError = onError;
        _isEnd = false;
        OnStart();
    }

    public void Update()
    {
        if(_isEnd)
        {
            return;
        }
        OnUpdate();
    }

    protected void OnProcess(int i, int n)
    {
        if (_onProcess != null)
            _onProcess(i, n);
    }

    protected void OnComplete()
    {
        _isEnd = true;
        if (_onComplete != null)
            _onComplete();
    }

    protected void OnError(string msg)
    {
        // After an error, Update does nothing more.
        _isEnd = true;
        if (_onError != null)
            _onError(VersionMgr.ErrorType.io, msg);
    }
}



public class DecodeAppUnity: DecodeApp
{
    /// <summary>
    /// Number of downloads started at once; each finished file starts the next, keeping at most
    /// this many open.
    /// </summary>
    int wwwNum = 10;
    Dictionary<string, WWW> _wwwdic = new Dictionary<string, WWW>();
    private int _loadIndex;
    private int _decodeNum;
    private int _lastRate;

    protected override void OnStart()
    {
            _loadIndex = 0;
            _decodeNum = 0;
            _lastRate = 0;
            for (int i = 0; i < wwwNum; i++)
            {
                DodeAppNext();
            }        
    }

    /// <summary>
    /// The list entry is a path relative to the streaming folder, and the same relative path is
    /// used under the local cache when the file is written.
    /// </summary>
    void DodeAppNext()
    {
        if (_loadIndex >= _streamingFiles.Count)
            return;
        string address = _streamingFiles[_loadIndex];
        WWW www = new WWW(AssetConst.www_localStreamURI + address);
        _wwwdic.Add(address, www);
        _loadIndex++;
    }

    protected override void OnUpdate()
    {
        // An empty list completes on the first Update.
        if (_decodeNum >= _streamingFiles.Count)
        {
            _lastRate = 0;
            OnComplete();
            return;
        }
        // Reports each quarter once: with 40 files quarter is 10, and 25 done gives rate 2. With
        // fewer than 4 files quarter is 0 and nothing is reported.
        int quarter = _streamingFiles.Count / 4;
        if (quarter > 0 && _lastRate != _decodeNum / quarter)
        {
            _lastRate = _decodeNum / quarter;
            LogHelp.instance.DecodeGameFinishHttp(_lastRate);
        }
        OnProcess(_decodeNum, _streamingFiles.Count);
        List<string> keys = new List<string>(_wwwdic.Keys);
        // Runs over a key snapshot so finished downloads can be removed from _wwwdic inside the
        // loop.
        for (int i = keys.Count - 1; i >= 0; i--)
        {
            string key = keys[i];
            WWW www = _wwwdic[key];
            if (www == null || !www.isDone)
                continue;
            string error = www.error;
            if(error != null)
            {
                www.Dispose();
                www = null;
                _wwwdic.Remove(key);
                // The failed file is counted as done, but the run ends here through OnError; the
                // other downloads are dropped, and a new Start begins them again.
                _decodeNum++;
                foreach (WWW other in _wwwdic.Values)
                    other.Dispose();
                _wwwdic.Clear();
                OnError(string.Format("{0};{1}",key,error));
                return;
            }
            else
            {
                byte[] bs = www.bytes;
                www.Dispose();
                www = null;
                _wwwdic.Remove(key);
                DeCodeFile(bs, key);
                bs = null;
                DodeAppNext();
            }
        }
    }

    /// <summary>
    /// Writes the downloaded bytes unchanged; the count it raises is what OnUpdate compares with
    /// the list size.
    /// </summary>
    void DeCodeFile(byte[] bs, string streamingCurrentFile)
    {
        string writepath = AssetConst.localCacheURI + streamingCurrentFile;
        FileTool.WriteBytesToFile(writepath, bs, false);
        _decodeNum++;
    }
}

public class DecodeAppAndroid : DecodeApp
{
    AndroidJavaObject _javaObject;
    /// <summary>
    /// Fetched once from UnityPlayer's currentActivity and reused afterwards.
    /// </summary>
    public AndroidJavaObject javaObject
    {
        get
        {
            if (_javaObject == null)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    
                    _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    if (_javaObject != null)
                    {
                        Debug.Log(_javaObject);
                    }
                    else
                    {
                        Debug.Log("get static object fail ***");
                    }
                }
            }
            return _javaObject;
        }
    }

    protected override void OnStart()
    {
        javaObject.Call("StartCopy", "And", AssetConst.localCacheURI);
    }

    /// <summary>
    /// Status "ok" completes, an empty string means copying continues with GetCopyNum giving the
    /// files done, and any other text is passed to OnError as the message.
    /// </summary>
    protected override void OnUpdate()
    {
        string status = javaObject.Call<string>("GetCopyStatus");
        if (status == "ok")
        {

            OnComplete();
        }
        else if (status == string.Empty)
        {
            int progress = javaObject.Call<int>("GetCopyNum");
            OnProcess(progress, _streamingFiles.Count);
        }
        else
        {
            OnError(status);
        }
    }
}
