/*
 * Wraps SharpZipLib for two uses. The first is single-stream compression: the whole input becomes
 * one entry named "___", and decompression reads back only the first entry. The second is folder
 * archiving: files become entries named by their path with the folder prefix removed. The file,
 * byte-array and path overloads all funnel into the private Stream pair Compress and DeCompress.
 * ZipDecompress does the reverse of folder archiving, extracting every entry into a target folder
 * and creating subfolders as needed.
 */
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System;
using System.IO;

public class ZIPHelper
{
    public const int BufferSize = 4096;
    public const int CompressionLevel = 9;
    public ZIPHelper()
    {
    }
    /// <summary>
    /// 压缩文件
    /// </summary>  
    public static long Compress(string inpath, string outpath)
    {
        // Returns the uncompressed input length, which a caller can later pass as sourcesSize.
        long filelen = 0;

        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            filelen = inputFS.Length;

            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                Compress(inputFS, outputFS);
            }
        }
        return filelen;
    }
    /// <summary>
    /// 解压缩文件
    /// </summary>
    public static void DeCompress(string inpath, string outpath)
    {
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(inputFS, outputFS);
            }
        }
    }

    #region////zip包内部的文件流 压缩
    /// <summary>
    /// zip包内部的文件流 压缩
    /// </summary>
    /// <param name="inputFS"></param>
    /// <param name="outputFS"></param>
    static void Compress(Stream inputFS, Stream outputFS)
    {
        // Disposing the zip stream finishes the archive and writes its central directory after the
        // single entry.
        using (ZipOutputStream zipStream = new ZipOutputStream(outputFS))
        {
            zipStream.SetLevel(CompressionLevel);
            int size = BufferSize;
            byte[] bufferss = new byte[size];

            // The fixed name is never checked on read, since DeCompress takes whatever entry comes
            // first.
            ZipEntry zipItemInfo = new ZipEntry("___");
            zipStream.PutNextEntry(zipItemInfo);

            while ((size = inputFS.Read(bufferss, 0, size)) > 0)
            {
                zipStream.Write(bufferss, 0, size);
            }
            zipStream.Flush();
        }
    }
    static void DeCompress(Stream inputFS, Stream outputFS)
    {
        using (ZipInputStream zipStream = new ZipInputStream(inputFS))
        {
            int size = BufferSize;
            byte[] bufferss = new byte[size];

            // Only the first entry is read; any further entries in the archive are ignored.
            zipStream.GetNextEntry();
            while ((size = zipStream.Read(bufferss, 0, size)) > 0)
            {
                outputFS.Write(bufferss, 0, size);
            }
            outputFS.Flush();
        }
    }
    #endregion

    #region////已知zip包外部的数组 压缩
    public static byte[] Compress(byte[] inData)
    {
        byte[] outDa = null;
        using (MemoryStream memoryIn = new MemoryStream(inData))
        {
            using (MemoryStream memoryOut = new MemoryStream())
            {
                Compress(memoryIn, memoryOut);
                outDa = memoryOut.ToArray();
            }
        }
        return outDa;
    }
    public static byte[] DeCompress(byte[] inData, int sourcesSize)
    {
        // The output buffer is fixed at sourcesSize bytes, so sourcesSize must be at least the
        // decompressed length, because a non-resizable MemoryStream cannot grow. If sourcesSize is
        // larger, the array keeps trailing zero bytes.
        byte[] outDa = new byte[sourcesSize];
        using (MemoryStream memoryIn = new MemoryStream(inData))
        {
            using (MemoryStream memoryOut = new MemoryStream(outDa))
            {
                DeCompress(memoryIn, memoryOut);
            }
        }
        return outDa;
    }
    public static byte[] Compress(string inpath)
    {
        byte[] outDa = null;
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            // The initial capacity of 1024 is only a starting size, since the stream grows as
            // needed.
            using (MemoryStream memoryOut = new MemoryStream(1024))
            {
                Compress(inputFS, memoryOut);
                outDa = memoryOut.ToArray();
            }
        }
        return outDa;
    }
    public static void DeCompress(byte[] inData, string outpath)
    {
        using (MemoryStream memoryIn = new MemoryStream(inData))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(memoryIn, outputFS);
            }
        }
    }

    #endregion

    #region////压缩文件或文件夹到zip包
    /// <summary>
    /// 压缩文件或文件夹到指定的zip包
    /// @param dir:目录
    /// @param toFileName:压缩文件全称
    /// @param searchPattern:文件匹配模式
    /// @param CompressionLevel:压缩级别，取值范围为0-9，其中0无压缩，9为最大压缩
    /// </summary>
    public static void ZipCompress(string dir, string toFileName, string searchPattern, int CompressionLevel)
    {
        DirectoryInfo di = new DirectoryInfo(dir);
        // Recurses into subfolders, so every matching file at any depth goes into one archive.
        FileInfo[] files = di.GetFiles(searchPattern, SearchOption.AllDirectories);
        ZipCompress(dir, files, toFileName, CompressionLevel);
    }
    /// <summary>
    /// 压缩文件或文件夹到指定的zip包
    /// @param dir:目录
    /// @param toFileName:压缩文件全称
    /// @param CompressionLevel:压缩级别，取值范围为0-9，其中0无压缩，9为最大压缩
    /// </summary>
    public static void ZipCompress(string dir, FileInfo[] files, string toFileName, int CompressionLevel)
    {
        int size = BufferSize;
        byte[] buffers = new byte[BufferSize];
        ZipEntry entry = null;
        // FileInfo.FullName uses platform separators, so the prefix is normalised to the same form
        // for the Replace on entry names to match.
        dir = dir.Replace('/', Path.DirectorySeparatorChar);

        using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(toFileName)))
        {
            zipStream.SetLevel(CompressionLevel);
            foreach (FileInfo item in files)
            {
                using (FileStream inputFS = item.Open(FileMode.Open, FileAccess.Read))
                {
                    // Every occurrence of dir is removed, not only the leading one. For example,
                    // with dir "C:\data" and file "C:\data\sub\a.txt", the entry name is
                    // "\sub\a.txt".
                    entry = new ZipEntry(item.FullName.Replace(dir, string.Empty));
                    // The entry's timestamp is the earlier of the creation and last-write times.
                    entry.DateTime = (item.CreationTime > item.LastWriteTime) ? item.LastWriteTime : item.CreationTime;
                    zipStream.PutNextEntry(entry);
                    // This reset is needed because the previous file's last read left size at its
                    // short final count, which would otherwise cap every read for this file.
                    size = BufferSize;
                    while ((size = inputFS.Read(buffers, 0, size)) > 0)
                    {
                        zipStream.Write(buffers, 0, size);
                    }
                }
            }
            // Finish writes the central directory; without it the archive is incomplete.
            zipStream.Finish();
        }
    }
    /// <summary>
    /// 解压缩某个zip包
    /// @param zipFile:zip全路径
    /// @param targetPath:解压目录
    /// </summary>  
    public static void ZipDecompress(string zipFile, string targetPath)
    {
        if (!Directory.Exists(targetPath))
        {
            Directory.CreateDirectory(targetPath);
        }

        string tempFileToAssets = null;
        string dirtopath = null;
        int size = BufferSize;
        byte[] buffers = new byte[BufferSize];
        ZipEntry entry = null;
        // This is the normalised, separator-terminated root that the entry paths are checked
        // against.
        string rootPath = Path.GetFullPath(targetPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFile)))
        {
            while ((entry = zipStream.GetNextEntry()) != null)
            {
                // Plain concatenation, so targetPath needs a trailing separator; otherwise "out" +
                // "a.txt" becomes "outa.txt", which is outside the root and skipped.
                tempFileToAssets = targetPath + entry.Name;
                // Entries resolving outside the target root are skipped. rootPath ends in a
                // separator, so a sibling folder with the same prefix does not pass.
                if (!Path.GetFullPath(tempFileToAssets).StartsWith(rootPath, StringComparison.Ordinal))
                {
                    continue;
                }
                // Directory entries get a path ending in a separator: the folder is made and
                // nothing is written.
                dirtopath = Path.GetDirectoryName(tempFileToAssets);
                if (!Directory.Exists(dirtopath))
                    Directory.CreateDirectory(dirtopath);
                if (entry.IsDirectory)
                    continue;

                using (FileStream outputFS = new FileStream(tempFileToAssets, FileMode.Create))
                {
                    while (true)
                    {
                        // Reads stop at 0, which marks the end of the current entry's data, not of
                        // the archive.
                        size = zipStream.Read(buffers, 0, buffers.Length);
                        if (size > 0)
                        {
                            outputFS.Write(buffers, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                    outputFS.Flush();
                }
            }
        }
    }
    #endregion
}
