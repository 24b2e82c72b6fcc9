// Engine stand-in: WWW fetches file:// and http(s):// URLs for real on a background task; WWWForm builds POST bodies.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        volatile bool _done;
        volatile float _progress;
        byte[] _bytes = new byte[0];
        string _error;
        AssetBundle _bundle;

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data)
        {
        }

        WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(() => Fetch(url, postData));
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(url.Substring(7));
                    if (!File.Exists(path))
                        throw new IOException("Couldn't open file " + path);
                    _bytes = File.ReadAllBytes(path);
                    return;
                }
                using (HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
                {
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage res = await http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, _cancel.Token))
                    {
                        long? length = res.Content.Headers.ContentLength;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = await res.Content.ReadAsStreamAsync())
                        {
                            byte[] buf = new byte[65536];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, _cancel.Token)) > 0)
                            {
                                ms.Write(buf, 0, n);
                                if (length > 0)
                                    _progress = Math.Min(0.99f, (float)ms.Length / length.Value);
                            }
                        }
                        _bytes = ms.ToArray();
                        if ((int)res.StatusCode >= 400)
                            _error = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            finally
            {
                _done = true;
            }
        }

        public string url { get; private set; }

        public bool isDone { get { return _done; } }

        public float progress { get { return _done ? 1f : _progress; } }

        // Null when the request succeeded.
        public string error { get { return _done ? _error : null; } }

        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (_bundle == null && _done && _error == null)
                    _bundle = AssetBundle.CreateFromMemoryImmediate(_bytes);
                return _bundle;
            }
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        // application/x-www-form-urlencoded.
        internal byte[] data
        {
            get
            {
                List<string> parts = _fields.ConvertAll(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value));
                return Encoding.UTF8.GetBytes(string.Join("&", parts));
            }
        }
    }
}
