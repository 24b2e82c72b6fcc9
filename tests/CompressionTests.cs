/*
 * Round-trips the Data sample through the GZIP, ZIP and LZ4 helpers, through PackFolder's two pack
 * formats and through RarCompress's ZIP extraction, and downloads a served file with
 * DownloadManager. Every test writes under temp, which is made from the fixture's root. The pack
 * tests share MakeFolder and AssertUnpacked. MakeFolder builds a tree of three kept files and one
 * .meta file that every pack excludes. AssertUnpacked checks the kept files' bytes and also checks
 * that the .meta file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

public class CompressionTests : EngineFixture
{
    private readonly string temp;
    // Compressible and larger than four times its LZ4 block, so an unknown size has to be found.
    private static readonly byte[] Data = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 3000).Select(i => "entry" + i % 50)));

    public CompressionTests()
    {
        // CreateDirectory returns the existing folder when root is already there.
        temp = Directory.CreateDirectory(root).FullName;
    }

    private string Write(string name, byte[] bytes)
    {
        string path = Path.Combine(temp, name);
        // Names may hold subfolders, such as in/sub/deep/c.txt, so their folders are made first.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        return path;
    }

    [Fact]
    public void GzipRoundTripsFilesAndBytes()
    {
        string src = Write("a.txt", Data);
        // The file overload returns the uncompressed length, not the size of the .gz file.
        Assert.Equal(Data.Length, GZIPHelper.Compress(src, Path.Combine(temp, "a.gz")));
        GZIPHelper.DeCompress(Path.Combine(temp, "a.gz"), Path.Combine(temp, "b.txt"));
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "b.txt")));

        byte[] packed = GZIPHelper.Compress(Data);
        Assert.True(packed.Length < Data.Length);
        // The bytes are unpacked when given the uncompressed length.
        Assert.Equal(Data, GZIPHelper.DeCompress(packed, Data.Length));
        // Compress(path) returns packed bytes, which the path overload of DeCompress writes out as
        // a file.
        GZIPHelper.DeCompress(GZIPHelper.Compress(src), Path.Combine(temp, "c.txt"));
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "c.txt")));
    }

    [Fact]
    public void ZipRoundTripsFilesAndBytesInOneEntry()
    {
        string src = Write("a.txt", Data);
        string zip = Path.Combine(temp, "a.zip");
        Assert.Equal(Data.Length, ZIPHelper.Compress(src, zip));
        using (ZipArchive archive = ZipFile.OpenRead(zip))
            Assert.Equal("___", Assert.Single(archive.Entries).FullName);
        ZIPHelper.DeCompress(zip, Path.Combine(temp, "b.txt"));
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "b.txt")));

        // Both the byte and file forms round-trip through a single entry.
        Assert.Equal(Data, ZIPHelper.DeCompress(ZIPHelper.Compress(Data), Data.Length));
        ZIPHelper.DeCompress(ZIPHelper.Compress(src), Path.Combine(temp, "c.txt"));
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "c.txt")));
        // The arrays hold the archive alone, as long as its file.
        Assert.Equal(new FileInfo(zip).Length, ZIPHelper.Compress(Data).Length);
        Assert.Equal(new FileInfo(zip).Length, ZIPHelper.Compress(src).Length);
    }

    [Fact]
    public void ZipDecompressMakesTheFolderEntriesOfAnArchive()
    {
        Write("tree/sub/a.txt", Data);
        // ZipFile.CreateFromDirectory stores an entry for the empty folder, which ZipDecompress
        // has to turn into a directory.
        Directory.CreateDirectory(Path.Combine(temp, "tree", "empty"));
        string zip = Path.Combine(temp, "tree.zip"), output = Path.Combine(temp, "out") + "/";
        ZipFile.CreateFromDirectory(Path.Combine(temp, "tree"), zip);
        ZIPHelper.ZipDecompress(zip, output);
        Assert.Equal(Data, File.ReadAllBytes(output + "sub/a.txt"));
        Assert.True(Directory.Exists(output + "empty"));
        // Without its trailing separator no entry lands beside the folder.
        ZIPHelper.ZipDecompress(zip, Path.Combine(temp, "out"));
        // outsub is what joining the output and entry names with no separator would give.
        Assert.False(Directory.Exists(Path.Combine(temp, "outsub")));
    }

    [Fact]
    public void Lz4RoundTripsWithAndWithoutKnownSize()
    {
        string src = Write("a.txt", Data);
        string lz4 = Path.Combine(temp, "a.lz4");
        // The returned size is the length of the source, and the LZ4 file must be under a quarter
        // of it.
        int size = LZ4Helper.Compress(src, lz4);
        Assert.Equal(Data.Length, size);
        Assert.True(new FileInfo(lz4).Length * 4 < Data.Length);
        // DeCompress is called once without a size, when it has to find the length itself, and
        // once with the known size.
        LZ4Helper.DeCompress(lz4, Path.Combine(temp, "b.txt"));
        LZ4Helper.DeCompress(lz4, Path.Combine(temp, "c.txt"), size);
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "b.txt")));
        Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "c.txt")));

        byte[] packed = LZ4Helper.Compress(Data);
        // A size of 0 stands for an unknown length and gives the same bytes as the exact size.
        Assert.Equal(Data, LZ4Helper.DeCompress(packed, 0));
        Assert.Equal(Data, LZ4Helper.DeCompress(packed, Data.Length));
        // Bytes that do not form a valid block throw InvalidDataException instead of returning a
        // wrong array.
        Assert.Throws<InvalidDataException>(() => LZ4Helper.DeCompress(new byte[] { 0xF0, 1, 2 }, 0));
    }

    private string MakeFolder()
    {
        Write("in/a.txt", Data);
        Write("in/sub/b.bin", new byte[] { 1, 2, 3 });
        Write("in/sub/deep/c.txt", Encoding.UTF8.GetBytes("third"));
        Write("in/sub/c.meta", new byte[] { 9 });
        return Path.Combine(temp, "in");
    }

    private void AssertUnpacked(string output, byte[] kept = null)
    {
        Assert.Equal(kept ?? Data, File.ReadAllBytes(Path.Combine(output, "a.txt")));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(output, "sub/b.bin")));
        Assert.Equal("third", File.ReadAllText(Path.Combine(output, "sub/deep/c.txt")));
        Assert.False(File.Exists(Path.Combine(output, "sub/c.meta")));
    }

    [Fact]
    public void PackUnpacksPlainAndLz4WithAndWithoutOverwrite()
    {
        string folder = MakeFolder();
        foreach (bool compress in new[] { false, true })
        {
            string upk = Path.Combine(temp, "packs/" + compress + ".upk");
            // The same folder is packed plain and with LZ4; with a null compressor the data is
            // stored as it is.
            Func<byte[], byte[]> compressFunc = compress ? LZ4Helper.Compress : null;
            // Pack's result is above 0 when files are packed, and 0 when every extension is
            // excluded, as checked below.
            Assert.True(PackFolder.Pack(folder, upk, new[] { ".meta" }, compressFunc) > 0);

            string output = Path.Combine(temp, "out" + compress) + "/";
            var names = new List<string>();
            var progress = new List<int[]>();
            // Progress arrives as (done, total), and each written name is added to names: three
            // names for the three non-.meta files, the last report with done equal to total.
            PackFolder.Unpack(upk, output, (done, total) => progress.Add(new[] { done, total }), LZ4Helper.DeCompress, names);
            AssertUnpacked(output);
            Assert.Equal(3, names.Count);
            Assert.Equal(progress[progress.Count - 1][1], progress[progress.Count - 1][0]);

            byte[] local = Encoding.UTF8.GetBytes("local");
            File.WriteAllBytes(Path.Combine(output, "a.txt"), local);
            File.Delete(Path.Combine(output, "sub/b.bin"));
            // With overwrite false, the local a.txt is kept while the deleted b.bin is written
            // again; with true, a.txt is replaced too.
            PackFolder.Unpack(upk, output, null, LZ4Helper.DeCompress, null, false);
            AssertUnpacked(output, local);
            PackFolder.Unpack(upk, output, null, LZ4Helper.DeCompress, null, true);
            AssertUnpacked(output);
        }
        Assert.Equal(0, PackFolder.Pack(folder, Path.Combine(temp, "none.upk"), new[] { ".txt", ".bin", ".meta" }));

        // The folder named from the working folder: "in", a part of "sub/b.bin" too.
        string cwd = Directory.GetCurrentDirectory();
        // The relative name "in" is resolved from the working folder, which is put back in finally
        // so a failed pack leaves later tests unaffected.
        Directory.SetCurrentDirectory(temp);
        try
        {
            PackFolder.Pack("in", Path.Combine(temp, "rel.upk"), new[] { ".meta" });
            PackFolder.Pack2("in", Path.Combine(temp, "rel2.upk"), new[] { ".meta" }, null);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        // Both packs were made without a compressor, so they unpack with a null decompressor.
        PackFolder.Unpack(Path.Combine(temp, "rel.upk"), Path.Combine(temp, "rel") + "/", null, null);
        AssertUnpacked(Path.Combine(temp, "rel"));
        PackFolder.Unpack2(Path.Combine(temp, "rel2.upk"), Path.Combine(temp, "rel2") + "/", null, null);
        AssertUnpacked(Path.Combine(temp, "rel2"));
    }

    [Fact]
    public void Pack2Unpack2PlainAndGzipWithAndWithoutOverwrite()
    {
        string folder = MakeFolder();
        foreach (bool compress in new[] { false, true })
        {
            string upk = Path.Combine(temp, compress + ".upk");
            // Pack2 takes the GZIP compressor, and Unpack2's decompressor writes straight to a
            // path instead of returning bytes.
            Assert.True(PackFolder.Pack2(folder, upk, new[] { ".meta" }, compress ? GZIPHelper.Compress : null) > 0);

            string output = Path.Combine(temp, "out" + compress) + "/";
            Action<byte[], string> deCompressFunc = compress ? GZIPHelper.DeCompress : null;
            PackFolder.Unpack2(upk, output, null, deCompressFunc);
            AssertUnpacked(output);

            byte[] local = Encoding.UTF8.GetBytes("local");
            File.WriteAllBytes(Path.Combine(output, "a.txt"), local);
            PackFolder.Unpack2(upk, output, null, deCompressFunc, null, false);
            AssertUnpacked(output, local);
            // Called without the flag, Unpack2 overwrites, putting Data back into a.txt.
            PackFolder.Unpack2(upk, output, null, deCompressFunc);
            AssertUnpacked(output);
        }
    }

    [Fact]
    public void UnpackRefusesEntriesOutsideTheOutputFolder()
    {
        string upk = Path.Combine(temp, "evil.upk");
        // Written in the layout both unpackers read: false, 1, an entry name that climbs out of
        // the folder with /../, 1 and a single byte.
        using (var writer = new BinaryWriter(File.Create(upk)))
        {
            writer.Write(false);
            writer.Write(1);
            writer.Write("/../evil.txt");
            writer.Write(1);
            writer.Write((byte)7);
        }
        string output = Path.Combine(temp, "out") + "/";
        // Both formats must throw IOException before anything is written beside the output folder.
        Assert.Throws<IOException>(() => PackFolder.Unpack(upk, output, null, LZ4Helper.DeCompress));
        Assert.Throws<IOException>(() => PackFolder.Unpack2(upk, output, null, null));
        Assert.False(File.Exists(Path.Combine(temp, "evil.txt")));
    }

    [Fact]
    public void RarCompressExtractsWithProgressAndStopsBetweenEntries()
    {
        string zip = Path.Combine(temp, "pack.zip");
        // 16 MiB of seeded random bytes, stored uncompressed, take long enough to extract that the
        // polling loop below catches the entry in progress.
        byte[] big = new byte[16 << 20];
        new Random(1).NextBytes(big);
        using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            // The ../evil.txt entry must be skipped while the entries after it are still
            // extracted.
            foreach (var (name, bytes) in new[] { ("a.txt", Data), ("../evil.txt", Data), ("sub/big.unity3d", big), ("last.txt", Data) })
                using (Stream stream = archive.CreateEntry(name, CompressionLevel.NoCompression).Open())
                    stream.Write(bytes);
        }
        string output = Path.Combine(temp, "out") + "/";
        AssetConst.localCacheURI = output;

        var stopped = new RarCompress();
        int calls = 0;
        // The callback stops the first run at its first progress report: a.txt is written, the big
        // entry is not, and isDone is still set.
        stopped.DeCompress(zip, output, (done, total) => { calls++; stopped.Stop(); }, 0);
        Assert.Equal(1, calls);
        Assert.True(File.Exists(output + "a.txt"));
        Assert.False(File.Exists(output + "sub/big.unity3d"));
        Assert.True(stopped.isDone);

        var rar = new RarCompress();
        var progress = new List<int[]>();
        bool seen = false;
        // The second run works on a thread while this thread polls IsFileDeCompressing with the
        // name without its extension; it must be true during the big entry and false afterwards.
        var thread = new Thread(() => rar.DeCompress(zip, output, (done, total) => progress.Add(new[] { done, total }), 0));
        thread.Start();
        while (thread.IsAlive)
            seen |= RarCompress.IsFileDeCompressing("sub/big");
        Assert.True(seen);
        Assert.False(RarCompress.IsFileDeCompressing("sub/big"));
        Assert.Equal(big, File.ReadAllBytes(output + "sub/big.unity3d"));
        Assert.Equal(Data, File.ReadAllBytes(output + "last.txt"));
        Assert.False(File.Exists(Path.Combine(temp, "evil.txt")));
        // Four entries give five progress reports, each with done between 0 and total, the last
        // with done equal to total.
        Assert.Equal(5, progress.Count);
        Assert.All(progress, p => Assert.InRange(p[0], 0, p[1]));
        Assert.Equal(progress[4][1], progress[4][0]);
    }

    [Fact]
    public void DownloadManagerFetchesIntoTheCacheAndCallsBack()
    {
        // The file is served at files/pack.upk and lands in the cache under its last path part,
        // pack.upk.
        Write("www/files/pack.upk", Data);
        StartServer(Path.Combine(temp, "www"));
        AssetConst.localCacheURI = temp + "/";
        DownloadManager.instance.Init();
        try
        {
            string url = "http://127.0.0.1/files/pack.upk";
            // Progress events arrive on pool threads in any order, after the file may be done: one URL at a
            // time, and the total, which every event carries.
            Func<string, bool?> download = u =>
            {
                bool? result = null;
                var done = new ManualResetEventSlim();
                DownloadManager.instance.Download(u, ok => { result = ok; done.Set(); });
                // Waits at most 10 seconds; a callback that never arrives leaves result null,
                // which fails the checks below.
                done.Wait(10000);
                return result;
            };
            Assert.True(download(url));
            Assert.Equal(Data, File.ReadAllBytes(Path.Combine(temp, "pack.upk")));
            DownloadManager.DownloadData data = DownloadManager.instance.GetDownloadData(url);
            Assert.True(SpinWait.SpinUntil(() => data.totalBytesToReceive == Data.Length, 5000));
            // A missing file reports false, and a URL never requested has no download record.
            Assert.False(download(url + ".missing"));
            Assert.Null(DownloadManager.instance.GetDownloadData(url + ".other"));
        }
        finally
        {
            // instance is shared, so it is disposed in finally, before the next test.
            DownloadManager.instance.Dispose();
        }
    }
}
