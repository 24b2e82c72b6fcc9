// Game web server stand-in: serves a folder (GET with Range), answers server/isDeliver, appends log/... posts to a file.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class UpdateServer
{
    private readonly string root;
    private readonly int port;
    private readonly int deliver;
    private readonly string logFile;
    private readonly object logLock = new object();
    private HttpListener listener;

    // logFile null: server-log.txt beside the served folder.
    public UpdateServer(string root, int port, int deliver, string logFile)
    {
        this.root = Path.GetFullPath(root);
        this.port = port;
        this.deliver = deliver;
        this.logFile = logFile ?? Path.GetFullPath(Path.Combine(this.root, "..", "server-log.txt"));
    }

    public void Start()
    {
        listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Loop()
    {
        var l = listener;
        while (l.IsListening)
        {
            HttpListenerContext c;
            try { c = l.GetContext(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Handle(c));
        }
    }

    private void Handle(HttpListenerContext c)
    {
        var res = c.Response;
        try
        {
            string path = c.Request.Url.AbsolutePath;
            if (c.Request.HttpMethod == "POST")
                Post(c.Request, res, path);
            else
                Get(c.Request, res, Uri.UnescapeDataString(path));
        }
        catch (Exception) { }
        try { res.Close(); } catch (Exception) { }
    }

    private void Post(HttpListenerRequest req, HttpListenerResponse res, string path)
    {
        if (path == "/server/isDeliver")
        {
            Write(res, "{\"s\":" + deliver + "}");
        }
        else if (path.StartsWith("/log/"))
        {
            string body;
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8))
                body = r.ReadToEnd().Replace("\r", " ").Replace("\n", " ");
            lock (logLock)
                File.AppendAllText(logFile, path + " " + body + "\n");
            Write(res, "ok");
        }
        else
            res.StatusCode = 404;
    }

    private void Get(HttpListenerRequest req, HttpListenerResponse res, string path)
    {
        string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (!File.Exists(file))
        {
            res.StatusCode = 404;
            return;
        }
        using (var fs = File.OpenRead(file))
        {
            long len = fs.Length, start = 0, end = len - 1;
            string range = req.Headers["Range"];
            if (range != null && range.StartsWith("bytes="))
            {
                string[] se = range.Substring(6).Split('-');
                if (se.Length == 2 && long.TryParse(se[0], out start))
                {
                    if (se[1] != string.Empty && long.TryParse(se[1], out end))
                        end = Math.Min(end, len - 1);
                    else
                        end = len - 1;
                    res.StatusCode = 206;
                    res.Headers["Content-Range"] = "bytes " + start + "-" + end + "/" + len;
                }
                else
                {
                    start = 0;
                    end = len - 1;
                }
            }
            res.ContentLength64 = end - start + 1;
            fs.Position = start;
            var buf = new byte[64 * 1024];
            long left = end - start + 1;
            int n;
            while (left > 0 && (n = fs.Read(buf, 0, (int)Math.Min(buf.Length, left))) > 0)
            {
                res.OutputStream.Write(buf, 0, n);
                left -= n;
            }
        }
    }

    private static void Write(HttpListenerResponse res, string text)
    {
        byte[] b = Encoding.UTF8.GetBytes(text);
        res.ContentLength64 = b.Length;
        res.OutputStream.Write(b, 0, b.Length);
    }
}
