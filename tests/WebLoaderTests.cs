/*
 * Runs an HTTP server on a background task over a loopback listener and downloads from it into a
 * temporary directory, which Dispose removes. status is read for each reply, so changing it
 * between loads changes what the next request receives.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Xunit;

// WebLoader as VersionMgr drives it (LoadAssets, then Step until onComplete), against a server that answers
// every request with one status and the whole body, whatever range it is asked for.
public class WebLoaderTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "webloader-" + Guid.NewGuid().ToString("N"));
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    string status = "200 OK";

    public WebLoaderTests()
    {
        Directory.CreateDirectory(dir);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                using (NetworkStream s = client.GetStream())
                {
                    StreamReader reader = new StreamReader(s);
                    // Consumes request lines up to the blank line that ends the headers; any Range
                    // header is read and ignored.
                    while (reader.ReadLine().Length > 0) { }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 10\r\nConnection: close\r\n\r\n0123456789");
                    s.Write(reply, 0, reply.Length);
                }
            }
        });
    }

    public void Dispose()
    {
        listener.Stop();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    // Loads the server's file into dir/name; gives what onComplete reports.
    bool Load(string name)
    {
        bool? result = null;
        WebLoader loader = new WebLoader();
        loader.LoadAssets("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/f", Path.Combine(dir, name), ok => result = ok, 1, 2);
        // Steps the loader about once a millisecond, up to 5000 times. If onComplete never fires,
        // result.Value throws instead of the test hanging.
        for (int i = 0; i < 5000 && result == null; i++)
        {
            loader.Step();
            Thread.Sleep(1);
        }
        return result.Value;
    }

    [Fact]
    public void AResumeAnsweredWithTheWholeFileReplacesItsPartAndAnErrorStatusFails()
    {
        File.WriteAllText(Path.Combine(dir, "part"), "0123");
        // The part file already holds 4 bytes, but the 200 reply carries all 10. The loader must
        // replace the part rather than append to it, leaving 0123456789.
        Assert.True(Load("part"));
        Assert.Equal("0123456789", File.ReadAllText(Path.Combine(dir, "part")));

        status = "404 Not Found";
        // The error status makes onComplete report false.
        Assert.False(Load("missing"));
    }
}
