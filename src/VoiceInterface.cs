/*
 * Singleton wrapper around the GCloud voice engine that records, uploads, downloads, plays and
 * transcribes voice messages, and reports the results to Lua callbacks. Init only stores the app
 * credentials. Login creates and configures the engine, after which Update polls it on every tick,
 * and Engine's pause and resume hooks are forwarded to it. Recordings are written as .amr files in
 * the temporary cache directory. Playback uses a cached copy named by the file id or downloads
 * one, and curPlayVoiceId decides whether a finished download starts playing. SetLuaCallback must
 * run before any upload, download, playback or transcription completes, because the handlers call
 * those functions without null checks.
 */
using System;
using System.IO;
using gcloud_voice;
using Core;
using LuaInterface;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 语音接口。
/// </summary>
public class VoiceInterface : AlvaNia.Utils.Tick
{
    /// <summary>
    /// Created with the class, so the constructor registers the pause and resume hooks exactly
    /// once.
    /// </summary>
    private static readonly VoiceInterface _ins = new VoiceInterface();

    public static VoiceInterface GetIns()
    {
        return _ins;
    }

    private VoiceInterface()
    {
        // The hooks are registered before any engine exists, so they check for null in case Login
        // hasn't run yet.
        Engine.instance.AddPauseDelegate(() =>
        {
            if (m_voiceengine != null)
                m_voiceengine.Pause();
        });
        Engine.instance.AddResumeDelegate(() =>
        {
            if (m_voiceengine != null)
                m_voiceengine.Resume();
        });
    }

    public override void Update(float delay)
    {
        // Polls the engine on every tick once Login has created it; until then this does nothing.
        if (m_voiceengine != null)
            m_voiceengine.Poll();
    }

    #region field
    public string s_strLog = string.Empty;
    public string userId = string.Empty;

    /// <summary>
    /// Computed once with a trailing slash, so file names are appended directly, as in cachePath +
    /// fileID.
    /// </summary>
    private static string cachePath = Application.temporaryCachePath + "/";
    private IGCloudVoice m_voiceengine;
    private string _appid;
    private string _appKey;
    private string m_fileid;
    /// <summary>
    /// Becomes true once handlers have been attached, so a later Login or ReLogin doesn't add a
    /// second set.
    /// </summary>
    public bool isAdd = false;
    private string filePath;
    private float voiceTime;
    private LuaFunction unloadEnd;
    private LuaFunction translateEnd;
    private LuaFunction playEnd;
    private bool isRecording;
    /// <summary>
    /// Id of the download that playback is waiting for. Each new play request clears it, so only
    /// the latest download can start playing.
    /// </summary>
    private string curPlayVoiceId;

    private static IGCloudVoice.ApplyMessageKeyCompleteHandler ic;

    #endregion
    #region 方法

    /// <summary>
    /// 初始化语音服务
    /// </summary>
    /// <param name="appid"></param>
    /// <param name="appKey"></param>
    /// <returns></returns>
    public int Init(string appid, string appKey)
    {
        // Only stores the values; Login passes them to SetAppInfo.
        _appid = appid;
        _appKey = appKey;

        Debug.Log(string.Format("VoiceInterface.Init appid:{0}", appid));
        return 0;
    }
    public void SetLuaCallback(LuaFunction unloadEnd, LuaFunction translateEnd, LuaFunction playEnd)
    {
        this.unloadEnd = unloadEnd;
        this.translateEnd = translateEnd;
        this.playEnd = playEnd;
    }

    /// <summary>
    /// 登录语音服务。
    /// </summary>
    /// <param name="uid">唯一标识唯一标识Id（openid）</param>
    /// <param name="mode">参数对应于GCloudVoiceMode，0：即时语音模式，1：快捷语音消息模式!2为翻译模式</param>
    /// <returns></returns>
    public int Login(string uid, int mode = 2, int maxTime = 30000)
    {
        // Once an engine exists, Login returns 0 without reconfiguring it; ReLogin is the path
        // that configures it again.
        if (m_voiceengine != null)
            return 0;
        m_voiceengine = GCloudVoice.GetEngine();
        if (m_voiceengine == null)
            return -1000;
        m_voiceengine.SetServerInfo("udp://hk.voice.gcloudcs.com:10013");
        int intlog = m_voiceengine.SetAppInfo(_appid, _appKey, uid);
        m_voiceengine.Init();

        // 0 selects real-time, 1 messages and 2 translation; any other value leaves the engine's
        // mode unchanged.
        if (mode == 0)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.RealTime);
        }
        else if (mode == 1)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.Messages);
        }
        else if (mode == 2)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.Translation);
        }
        m_voiceengine.ApplyMessageKey(1000 * 15);
        m_voiceengine.SetMaxMessageLength(maxTime);
        _AddVoiceDelegate();
        if (!FileTool.IsExistDirectory(cachePath))
            FileTool.CreateDirectory(cachePath);

        // Returns the SetAppInfo code; the results of Init and SetMode aren't checked.
        return intlog;
    }

    public int ReLogin(string uid, int mode = 2, int maxTime = 60000)
    {
        // Unlike Login, there is no early return when an engine already exists, and the default
        // maximum length is 60000 instead of 30000.
        m_voiceengine = GCloudVoice.GetEngine();
        if (m_voiceengine == null)
            return -1000;
        m_voiceengine.SetServerInfo("udp://hk.voice.gcloudcs.com:10013");
        int intlog = m_voiceengine.SetAppInfo(_appid, _appKey, uid);
        m_voiceengine.Init();

        if (mode == 0)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.RealTime);
        }
        else if (mode == 1)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.Messages);
        }
        else if (mode == 2)
        {
            m_voiceengine.SetMode(GCloudVoiceMode.Translation);
        }
        m_voiceengine.ApplyMessageKey(1000 * 15);
        m_voiceengine.SetMaxMessageLength(maxTime);
        _AddVoiceDelegate();
        if (!FileTool.IsExistDirectory(cachePath))
            FileTool.CreateDirectory(cachePath);

        return intlog;
    }
    void _AddVoiceDelegate()
    {
        if (isAdd)
        {
            return;
        }

        isAdd = true;
        m_voiceengine.OnApplyMessageKeyComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code)
        {
            if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
            {
                Logger.Log("OnApplyMessageKeyComplete ok  " + code);
            }
            else
            {
                Logger.Log("OnApplyMessageKeyComplete error : " + code);
            }
        };

        m_voiceengine.OnUploadReccordFileComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
        {
            Logger.Log("OnUploadReccordFileComplete c# callback");
            if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
            {
                m_fileid = fileid;
                // On success, unloadEnd receives the local path and the file id. On failure it
                // receives the path, nil and the completion code.
                unloadEnd.Call(filepath, m_fileid);
                Logger.Log("OnUploadReccordFileComplete succ, filepath:" + filepath + " fileid len=" + fileid.Length + " fileid:" + fileid + " fileid len=" + fileid.Length);
            }
            else
            {
                unloadEnd.Call(filepath, null, code);
                Logger.Log("OnUploadReccordFileComplete err, filepath:" + filepath + " fileid:" + fileid);
            }
        };

        m_voiceengine.OnDownloadRecordFileComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
        {
            Logger.Log("OnDownloadRecordFileComplete c# callback");
            if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
            {
                Logger.Log("OnDownloadRecordFileComplete succ, filepath:" + filepath + " fileid:" + fileid);
                // Plays only if this download is the one PlayVoice is still waiting for; any other
                // finished download reports playEnd(false).
                if (curPlayVoiceId != null && fileid.Equals(curPlayVoiceId))
                {
                    m_voiceengine.StopPlayFile();
                    m_voiceengine.PlayRecordedFile(filepath);
                }
                else
                {
                    playEnd.Call(false);
                }
            }
            else
            {
                Logger.Log("OnDownloadRecordFileComplete error");
                playEnd.Call(false);
            }
        };

        m_voiceengine.OnPlayRecordFilComplete += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
        {
            Logger.Log("OnPlayRecordFilComplete c# callback");
            if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
            {
                Logger.Log("OnPlayRecordFilComplete succ, filepath:" + filepath);
                playEnd.Call(true);
            }
            else
            {
                Logger.Log("OnPlayRecordFilComplete error");
                playEnd.Call(false);
            }
        };

        m_voiceengine.OnSpeechToText += delegate (IGCloudVoice.GCloudVoiceCompleteCode code, string fileID, string result)
        {
            Logger.Log("OnSpeechToText c# callback");
            if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_STT_SUCC)
            {
                Logger.Log("OnSpeechToText succ, result:" + result);
                // translateEnd receives a success flag and the file id, followed by the text on
                // success or the completion code on failure.
                translateEnd.Call(true, fileID, result);
            }
            else
            {
                Logger.Log("OnSpeechToText error," + code);
                translateEnd.Call(false, fileID, code);
            }
        };
    }
    /// <summary>
    /// 登出语音服务
    /// </summary>
    /// <returns></returns>
    public static void Logout()
    {
        try
        {
        }
        catch (Exception e)
        {
            Logger.LogError(e);
        }
    }

    public string RecordStart()
    {
        // Refuses to start while a recording is in progress.
        if (isRecording)
        {
            Logger.Log("RecordStart error : isRecording");
            return null;
        }
        if (m_voiceengine == null)
        {

            Logger.Log("RecordStart error :  voiceEngine is null");
            return null;
        }
        // The file name comes from DateTime.Now.ToFileTime(), so each start gets a new .amr path
        // in the cache.
        filePath = string.Format("{0}{1}.amr", cachePath, DateTime.Now.ToFileTime());
        int nRet = m_voiceengine.StartRecording(filePath);

        if (nRet == 0)
        {
            isRecording = true;
            // Success returns the path; failure returns the numeric error code as text and leaves
            // isRecording false, so callers tell the two apart by content.
            return filePath;
        }
        else
        {
            return Convert.ToString(nRet);
        }
    }

    public string[] RecordStop()
    {
        if (m_voiceengine == null)
        {
            Logger.Log("RecordStop error :  voiceEngine is null");
            return null;
        }
        // Clears the flag whether or not a recording was running; the duration is then read for
        // the last filePath.
        isRecording = false;
        m_voiceengine.StopRecording();
        int[] result = new int[] { 1 };
        float[] voiceTimes = new float[1];
        m_voiceengine.GetFileParam(filePath, result, voiceTimes);

        // Returns the path together with voiceTimes[0] as text, after GetFileParam has filled it.
        string[] output = new string[] { filePath, Convert.ToString(voiceTimes[0]) };
        return output;
    }

    public void UnloadVoice(string filePath)
    {
        // The outcome arrives later through the upload handler, which calls unloadEnd.
        m_voiceengine.UploadRecordedFile(filePath, 15000);
    }

    public void TranslateVoice(string fileID)
    {
        // The outcome arrives later through the OnSpeechToText handler, which calls translateEnd.
        m_voiceengine.SpeechToText(fileID, 0, 6000);
    }

    public bool StopPlayVoice()
    {
        if (m_voiceengine == null)
        {
            Logger.Log("StopPlayVoice error :  voiceEngine is null");
            return false;
        }
        m_voiceengine.StopPlayFile();
        return true;
    }

    public bool PlayVoice(string fileID)
    {
        if (m_voiceengine == null)
        {
            Logger.Log("PlayVoice error :  voiceEngine is null");
            return false;
        }
        // Cleared first, so a download still pending from an earlier request won't start playing.
        curPlayVoiceId = null;
        string playFilePath = cachePath + fileID;
        // A cached file named by the id plays at once. Otherwise it is downloaded to that same
        // path, and the download handler starts playback.
        if (FileTool.IsExistFile(playFilePath))
        {
            m_voiceengine.StopPlayFile();
            m_voiceengine.PlayRecordedFile(playFilePath);
        }
        else
        {
            curPlayVoiceId = fileID;
            m_voiceengine.DownloadRecordedFile(fileID, playFilePath, 10000);
        }
        return true;
    }

    public bool PlayVoiceFile(string filePath)
    {
        if (m_voiceengine == null)
        {
            Logger.Log("PlayVoiceFile error :  voiceEngine is null");
            return false;
        }
        // Clearing curPlayVoiceId means a pending download reports playEnd(false) instead of
        // interrupting this file.
        curPlayVoiceId = null;
        m_voiceengine.StopPlayFile();
        m_voiceengine.PlayRecordedFile(filePath);
        return true;
    }
    #endregion
}
