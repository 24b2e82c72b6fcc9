// Game web server stand-in: the console entry; reads the settings and runs UpdateServer until killed.
using System;
using System.Threading;

public static class Program
{
    private const string Usage = "usage: UpdateServer [--root] DIR [--port 80] [--deliver 0] [--log FILE (default DIR/../server-log.txt)]";

    public static int Main(string[] args)
    {
        string root = null, log = null;
        int port = 80, deliver = 0;
        bool ok = true;
        for (int i = 0; i < args.Length && ok; i++)
        {
            string v = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--root": root = v; i++; break;
                case "--log": log = v; i++; break;
                case "--port": ok = int.TryParse(v, out port); i++; break;
                case "--deliver": ok = int.TryParse(v, out deliver); i++; break;
                default: ok = root == null && !args[i].StartsWith("--"); root = args[i]; break;
            }
        }
        if (!ok || root == null || !System.IO.Directory.Exists(root))
        {
            Console.Error.WriteLine(Usage);
            return 1;
        }
        new UpdateServer(root, port, deliver, log).Start();
        Console.WriteLine("serving " + System.IO.Path.GetFullPath(root) + " on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
