/*
 * Downloads a URL into a file with resume support: LoadAssets opens or creates the target file
 * and, when it already holds bytes, asks the server only for the rest through an HTTP Range
 * header. After that setup, repeated Step calls, from a caller's loop or from ThreadRun on a
 * worker thread, read one buffer per call from the response into the file and report progress.
 * Errors are stored in error and reported only after loadGap steps, followed by onComplete(false);
 * success raises onComplete(true). Pause closes the connection and, on resume, reopens it from the
 * current file length, and Clear detaches everything and ends ThreadRun.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Threading;
namespace Core
{


    public class WebLoader : IClear
    {
        private HttpWebRequest _request;
        private HttpWebResponse _response;
        private Stream _responesStream;
        private FileStream _fileStream;
        private Action<bool> _onComplete;
        private byte[] _bufferBytes;
        private int _bufferSize;
        private int _errorDelay;
        /// <summary>
        /// Number of Step calls an error waits before it is reported; LoadAssets overwrites it.
        /// </summary>
        private int _loadGap = 10;

        /// <summary>
        /// Applied both to connecting and to each read or write on the response stream.
        /// </summary>
        public int timeout = 10 * 1000;//ms
        /// <summary>
        /// Milliseconds ThreadRun sleeps between Step calls.
        /// </summary>
        public int readSleep = 300;
        public Action<int, int> OnUpdateProcess;
        public Action<string> OnUpdateError;


        /// <summary>
        /// Held around each Step in ThreadRun and in Clear and Pause, so a pause or clear cannot
        /// close streams in the middle of such a step.
        /// </summary>
        private object lockObj = new object();

        public WebLoader()
        {
        }

        private static bool _inited = false;

        /// <summary>
        /// Sets process-wide settings: the per-host connection limit, clamped to at least 1, and a
        /// certificate check that accepts a server only when TLS validation found no errors.
        /// </summary>
        public static void InitWebRequest(int limitConnection)
        {
            if (limitConnection < 1)
                limitConnection = 1;
            if (ServicePointManager.DefaultConnectionLimit != limitConnection)
                ServicePointManager.DefaultConnectionLimit = limitConnection;
            _inited = true;

            ServicePointManager.ServerCertificateValidationCallback = TrustCertificate;
        }

        private static bool TrustCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        private bool loading;
        private string uri;
        private string saveFile;

        public string error { get; private set; }
        public bool isDone { get; private set; }
        public long countLength { get; private set; }
        public long currentLength { get; private set; }

        /// <summary>
        /// bufferSize is in kilobytes, so the default 1024 gives a 1 MiB read buffer; loadGap
        /// becomes the error reporting delay in steps.
        /// </summary>
        public void LoadAssets(string url, string savePath, Action<bool> onComplete, int bufferSize = 1024, int loadGap = 30)
        {
            if (!_inited)
                InitWebRequest(5);
            uri = url;
            saveFile = savePath;
            _onComplete = onComplete;
            _loadGap = loadGap;
            _bufferSize = bufferSize * 1024;
            FPointDown();
        }

        private void FPointDown()
        {
            loading = true;
            this.isDone = false;
            this.error = null;
            currentLength = 0;
            long fileLen = 0;
            if (File.Exists(saveFile))
            {
                // An existing file is opened for writing without truncation, so its length marks
                // where the download resumes.
                _fileStream = File.OpenWrite(saveFile);
                fileLen = _fileStream.Length;
            }
            else
            {
                var dir = Path.GetDirectoryName(saveFile);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                _fileStream = new FileStream(saveFile, FileMode.Create);
            }
            try
            {
                _request = (HttpWebRequest)WebRequest.Create(uri);
                _request.Timeout = timeout;
                _request.Proxy = null;
                _request.ReadWriteTimeout = timeout;
                _request.ServicePoint.ConnectionLimit = ServicePointManager.DefaultConnectionLimit;
            }
            catch (Exception ex)
            {
                Close();
                Err("--create--", ex);
                return;
            }

            try
            {
                if (fileLen > 0)
                    this._request.AddRange((int)fileLen);
                this._response = (HttpWebResponse)this._request.GetResponse();
            }
            catch (WebException we)
            {
                // A range past the end (416) means the file is already complete, and
                // onComplete(true) is raised at once. Any other error status is an error.
                if (we.Status == WebExceptionStatus.ProtocolError && ((HttpWebResponse)we.Response).StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                {
                    Logger.LogWarning(string.Format("load completed:uri={0},fileLen={1}", uri, fileLen));
                    isDone = true;
                    Close();
                    if (_onComplete != null) _onComplete(true);
                    loading = false;
                }
                else
                {
                    Close();
                    Err("--" + we.Status + "--", we, true);
                }
                return;
            }
            catch (Exception ex)
            {
                Close();
                Err("--GetResponse--", ex);
                return;
            }

            try
            {
                countLength = _response.ContentLength;
                // When resuming, any status other than 206 or 200, or in any case a body of
                // unknown length, discards the partial file so the next attempt starts fresh.
                if ((fileLen > 0 && _response.StatusCode != HttpStatusCode.PartialContent && _response.StatusCode != HttpStatusCode.OK) || countLength < 0)
                {
                    Close();
                    if (File.Exists(saveFile)) File.Delete(saveFile);
                    Err("--ContentLength=" + countLength + ",fileLen=" + fileLen, null, true);
                    return;
                }
                // A 200 reply to a resume carries the whole file, so it replaces the bytes on disk.
                if (_response.StatusCode == HttpStatusCode.OK)
                {
                    fileLen = 0;
                    _fileStream.SetLength(0);
                }

                _responesStream = _response.GetResponseStream();
                // Writing continues right after the bytes already on disk.
                _fileStream.Seek(fileLen, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                Close();
                Err("--GetResponseStream--", ex, true);
                return;
            }

            // The ContentLength of a partial reply counts only the remaining bytes, so the kept
            // bytes are added back: 400 on disk plus 600 sent makes a total of 1000.
            countLength += fileLen;
            _bufferBytes = new byte[_bufferSize];
        }

        public void ThreadRun()
        {
            // Runs until Clear sets uri to null.
            while (uri != null)
            {
                lock (lockObj)
                {
                    Step();
                }
                Thread.Sleep(readSleep);
            }
        }

        public void Step()
        {
            if (!loading) return;
            if (error != null)
            {
                // Post-increment makes the error wait loadGap + 1 steps: with loadGap 30 and the
                // default 300 ms sleep in ThreadRun, about 9.3 seconds pass before it is reported.
                if (_errorDelay++ == _loadGap)
                {
                    _errorDelay = 0;
                    if (this.OnUpdateError != null)
                        this.OnUpdateError(error);
                    Close();
                    if (_onComplete != null)
                    {
                        error = null;
                        _onComplete(false);
                        loading = false;
                    }
                }
                return;
            }

            // Err also sets isDone, but it sets error too, which is handled above, so reaching
            // here means every byte arrived.
            if (isDone)
            {
                Close();
                if (_onComplete != null)
                    _onComplete(true);
                loading = false;
                return;
            }

            this.Read();
        }

        private void Read()
        {
            int readSize = 0;
            // Once the file length reaches the expected total, this call only marks the download
            // done and the next Step closes it and reports success.
            if (currentLength < countLength)
            {
                try
                {
                    readSize = this._responesStream.Read(_bufferBytes, 0, _bufferSize);
                }
                catch (Exception ex)
                {
                    Close();
                    Err("--read--", ex);
                    return;
                }

                if (readSize > 0)
                {
                    _fileStream.Write(_bufferBytes, 0, readSize);
                }
                // Progress comes from the file length, so it includes bytes kept from an earlier
                // attempt.
                currentLength = _fileStream.Length;
                if (this.OnUpdateProcess != null)
                    this.OnUpdateProcess((int)currentLength, (int)countLength);
                // The body ended before its announced length.
                if (readSize < 1 && currentLength < countLength)
                {
                    Close();
                    Err("--read--currentLength=" + currentLength + ",countLength=" + countLength, null);
                }
            }
            else
            {
                isDone = true;
            }
        }

        private void Err(string str, Exception e, bool report = false)
        {
            // The exception message takes priority over the step label; isDone is set too, but
            // Step checks error first.
            error = e != null ? e.Message : (str);
            isDone = true;
        }

        private void Close()
        {
            try
            {
                if (_fileStream != null) _fileStream.Close();
                if (_responesStream != null) _responesStream.Close();
                if (_response != null) _response.Close();
                if (_request != null) _request.Abort();
            }
            catch (Exception e)
            {
                Logger.LogError(string.Format("WebLoader.Clear,msg={0}", e.Message));
            }
            // Fields are nulled even when closing throws, so a second Close does nothing.
            _request = null;
            _response = null;
            _responesStream = null;
            _fileStream = null;
        }


        /// <summary>
        /// Drops callbacks and stops loading; clearing uri also ends the ThreadRun loop.
        /// </summary>
        public void Clear()
        {
            lock (lockObj)
            {
                if (_request != null)
                {
                    Close();
                }
                _onComplete = null;
                _bufferBytes = null;
                this.OnUpdateProcess = null;
                this.OnUpdateError = null;
                loading = false;
                this.uri = null;
                this.error = null;
                saveFile = null;
            }
        }

        public void Pause(bool val)
        {
            lock (lockObj)
            {
                // Ignores a request that matches the current state: pausing while not loading, or
                // resuming while loading.
                if (this.loading == !val)
                {
                    return;
                }
                loading = !val;
                Close();
                if (!val)
                {
                    // Resuming reopens the file and requests only the bytes not yet written.
                    this.FPointDown();
                }
            }
        }
    }

}
