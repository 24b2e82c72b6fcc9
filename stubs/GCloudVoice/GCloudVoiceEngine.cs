// GCloudVoice SDK stand-in: no microphone, speaker or voice server here. Recordings are empty files, uploads are
// kept in a folder under temporaryCachePath by file id, and each call's completion is answered on the next Poll.
using System;
using System.Collections.Generic;
using System.IO;

namespace gcloud_voice
{
    public enum GCloudVoiceMode
    {
        RealTime = 0,
        Messages = 1,
        Translation = 2,
    }

    public abstract class IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_MESSAGE_KEY_APPLIED_SUCC,
            GV_ON_UPLOAD_RECORD_DONE,
            GV_ON_DOWNLOAD_RECORD_DONE,
            GV_ON_DOWNLOAD_RECORD_ERROR,
            GV_ON_STT_SUCC,
            GV_ON_PLAYFILE_DONE,
        }

        public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
        public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filePath, string fileID);
        public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filePath, string fileID);
        public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filePath);
        public delegate void SpeechToTextHandler(GCloudVoiceCompleteCode code, string fileID, string result);

        public abstract event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public abstract event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public abstract event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public abstract event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;
        public abstract event SpeechToTextHandler OnSpeechToText;

        public abstract int SetServerInfo(string url);
        public abstract int SetAppInfo(string appID, string appKey, string openID);
        public abstract int Init();
        public abstract int SetMode(GCloudVoiceMode mode);
        public abstract int ApplyMessageKey(int msTimeout);
        public abstract int SetMaxMessageLength(int msTime);
        public abstract int Poll();
        public abstract int Pause();
        public abstract int Resume();
        public abstract int StartRecording(string filePath);
        public abstract int StopRecording();
        public abstract int GetFileParam(string filepath, int[] bytes, float[] seconds);
        public abstract int UploadRecordedFile(string filePath, int msTimeout);
        public abstract int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        public abstract int SpeechToText(string fileID, int language, int msTimeout);
        public abstract int PlayRecordedFile(string downloadFilePath);
        public abstract int StopPlayFile();
    }

    public class GCloudVoiceEngine : IGCloudVoice
    {
        public override event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
        public override event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public override event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
        public override event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;
        public override event SpeechToTextHandler OnSpeechToText;

        const int ERR_NONE = 0;
        const int ERR_NOT_INIT = 0x1001;
        const int ERR_PARAM = 0x1002;
        const int ERR_PATH_ACCESS = 0x3002;

        bool _inited;
        bool _paused;
        string _recording;
        readonly List<Action> _completions = new List<Action>();

        static string ServerDir
        {
            get { return Path.Combine(UnityEngine.Application.temporaryCachePath, "voice_server"); }
        }

        /// <summary>
        /// The url is ignored and no server is contacted, unlike the SDK, which talks to the voice
        /// server it is given.
        /// </summary>
        public override int SetServerInfo(string url) { return ERR_NONE; }

        public override int SetAppInfo(string appID, string appKey, string openID) { return ERR_NONE; }

        public override int Init()
        {
            _inited = true;
            return ERR_NONE;
        }

        public override int SetMode(GCloudVoiceMode mode) { return _inited ? ERR_NONE : ERR_NOT_INIT; }

        public override int ApplyMessageKey(int msTimeout)
        {
            if (!_inited)
                return ERR_NOT_INIT;
            _completions.Add(() => { if (OnApplyMessageKeyComplete != null) OnApplyMessageKeyComplete(GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC); });
            return ERR_NONE;
        }

        public override int SetMaxMessageLength(int msTime) { return ERR_NONE; }

        public override int Poll()
        {
            if (_paused)
                return ERR_NONE;
            Action[] done = _completions.ToArray();
            _completions.Clear();
            foreach (Action a in done)
                a();
            return ERR_NONE;
        }

        public override int Pause()
        {
            _paused = true;
            return ERR_NONE;
        }

        public override int Resume()
        {
            _paused = false;
            return ERR_NONE;
        }

        public override int StartRecording(string filePath)
        {
            if (!_inited)
                return ERR_NOT_INIT;
            if (string.IsNullOrEmpty(filePath))
                return ERR_PARAM;
            _recording = filePath;
            return ERR_NONE;
        }

        public override int StopRecording()
        {
            if (_recording == null)
                return ERR_PARAM;
            Directory.CreateDirectory(Path.GetDirectoryName(_recording));
            // Writes an empty file instead of the microphone recording the SDK would save at this
            // path.
            File.WriteAllBytes(_recording, new byte[0]);
            _recording = null;
            return ERR_NONE;
        }

        public override int GetFileParam(string filepath, int[] bytes, float[] seconds)
        {
            if (!File.Exists(filepath))
                return ERR_PATH_ACCESS;
            bytes[0] = (int)new FileInfo(filepath).Length;
            // The duration is always 0 here, while the SDK reports the recording's length in
            // seconds.
            seconds[0] = 0;
            return ERR_NONE;
        }

        public override int UploadRecordedFile(string filePath, int msTimeout)
        {
            if (!File.Exists(filePath))
                return ERR_PATH_ACCESS;
            string fileID = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(ServerDir);
            // The upload is a copy into a local folder under a new random id, not a transfer to
            // the voice server.
            File.Copy(filePath, Path.Combine(ServerDir, fileID));
            _completions.Add(() => { if (OnUploadReccordFileComplete != null) OnUploadReccordFileComplete(GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE, filePath, fileID); });
            return ERR_NONE;
        }

        public override int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            string stored = Path.Combine(ServerDir, fileID);
            bool found = File.Exists(stored);
            if (found)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(downloadFilePath));
                File.Copy(stored, downloadFilePath, true);
            }
            GCloudVoiceCompleteCode code = found ? GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR;
            _completions.Add(() => { if (OnDownloadRecordFileComplete != null) OnDownloadRecordFileComplete(code, downloadFilePath, fileID); });
            return ERR_NONE;
        }

        public override int SpeechToText(string fileID, int language, int msTimeout)
        {
            if (!File.Exists(Path.Combine(ServerDir, fileID)))
                return ERR_PARAM;
            // The recognised text is always empty here, unlike the SDK, which returns the
            // transcription.
            _completions.Add(() => { if (OnSpeechToText != null) OnSpeechToText(GCloudVoiceCompleteCode.GV_ON_STT_SUCC, fileID, string.Empty); });
            return ERR_NONE;
        }

        public override int PlayRecordedFile(string downloadFilePath)
        {
            if (!File.Exists(downloadFilePath))
                return ERR_PATH_ACCESS;
            // Nothing is played here; the done callback simply follows on the next Poll.
            _completions.Add(() => { if (OnPlayRecordFilComplete != null) OnPlayRecordFilComplete(GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, downloadFilePath); });
            return ERR_NONE;
        }

        public override int StopPlayFile() { return ERR_NONE; }
    }
}
