/*
 * Packs a folder tree into one archive file and restores it. The archive starts with a compressed
 * flag and an entry count, followed by each file's path relative to the folder, its data length,
 * its data and, in compressed archives, its original length. Pack compresses byte arrays through a
 * supplied function while Pack2 hands the function a file path; Unpack and Unpack2 read the same
 * layout, reject any entry whose path would land outside the output folder, and create directories
 * as needed.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class PackFolder
{

    /// <summary>
    /// Returns the archive size in bytes, or 0 without writing an archive when no files are left
    /// after exclusion.
    /// </summary>
    public static int Pack(string folderpath, string upkfilepath, string[] excludes, Func<byte[], byte[]> compressFunc = null)
    {
        Print("Pack:folderpath={0},upkfilepath={1},excludes={2}", folderpath, upkfilepath, excludes != null ? string.Join(",", excludes) : "null");
        folderpath = folderpath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        upkfilepath = upkfilepath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        var dir = Path.GetDirectoryName(upkfilepath);
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        string[] files = Directory.GetFiles(folderpath, "*.*", SearchOption.AllDirectories);
        int fileCount = files.Length;
        if (excludes!=null&&excludes.Length>0)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < fileCount; i++)
            {
                string path = files[i];
                string ext = Path.GetExtension(path);
                // Excludes are matched against the extension with its dot, exactly and in the same
                // case, so ".meta" skips .meta files and "meta" skips nothing.
                if (Array.IndexOf(excludes, ext) != -1)
                {
                    continue;
                }
                list.Add(path);
            }
            files = list.ToArray();
            fileCount = files.Length;
        }
        if (fileCount==0)
        {
            return 0;
        }
        using (FileStream fs = new FileStream(upkfilepath, FileMode.Create))
        {
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                int sources = 0;
                int totalByte = 0;
                string filepath = null;
                bool isCompress = compressFunc != null;
                writer.Write(isCompress);
                writer.Write(fileCount);
                for (int i = 0; i < fileCount; i++)
                {
                    filepath = files[i];
                    // The stored path keeps whatever follows the folder path: packing Res stores
                    // Res\a\b.txt as \a\b.txt, with a leading separator.
                    string resPath = filepath.Substring(folderpath.Length);
                    // BinaryWriter writes the string with its own length prefix, which ReadString
                    // in the unpack methods relies on.
                    writer.Write(resPath);
                    byte[] bs = File.ReadAllBytes(filepath);
                    int len = bs.Length;
                    if (isCompress)
                    {
                        bs = compressFunc(bs);
                    }
                    int bsLen = bs.Length;
                    writer.Write(bsLen);
                    writer.Write(bs);
                    if (isCompress)
                    {
                        // The original length follows the data so Unpack can size the
                        // decompression buffer.
                        writer.Write(len);
                    }
                    totalByte += bsLen;
                    sources += len;
                    fs.Flush();
                    writer.Flush();
                }
                int fileLen = (int)fs.Length;
                Print("Pack sources size={0},files size={1},upk size={2},count={3}", sources, totalByte, fileLen,fileCount);
                System.GC.Collect();
                return fileLen;
            }
        }
    }


    /// <summary>
    /// progress receives archive bytes processed and archive size; filepaths, when given, collects
    /// every stored path, including those of skipped files.
    /// </summary>
    public static void Unpack(string upkfilepath, string outputpath, Action<int,int> progress, Action<byte[],int,byte[]> deCompressFunc, List<string> filepaths = null, bool isOver = true, bool sleep = false)
    {
        Print("Unpack:upkfilepath={0},outputpath={1},deCompressFunc={2}", upkfilepath, outputpath, deCompressFunc);
        outputpath = outputpath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        upkfilepath = upkfilepath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        using (FileStream fs = File.OpenRead(upkfilepath))
        {
            using (BinaryReader reader = new BinaryReader(fs))
            {
                string filepath = null;
                int len = 0;
                // One 5 MiB buffer is reused for every decompressed entry and only replaced when
                // an entry needs more.
                byte[] extraBuffer = new byte[1024*1024*5];
                int extraLen = 0;
                int totalByte = 0;
                string fileformat = "{0}{1}";
                int totalLen = (int)fs.Length;
                bool isCompress = reader.ReadBoolean();
                int fileCount = reader.ReadInt32();
                for (int i = 0; i < fileCount; i++)
                {
                    filepath = reader.ReadString();
                    if (filepaths != null)
                        filepaths.Add(filepath);
                    len = reader.ReadInt32();

                    int deLen = 0;
                    byte[] bs = reader.ReadBytes(len);
                    // Joins the output folder and the stored path by plain concatenation and then
                    // uses forward slashes: out plus \a\b.txt gives out/a/b.txt, so a path stored
                    // without a leading separator needs outputpath to end with one.
                    string str = string.Format(fileformat, outputpath, filepath);
                    str=str.Replace("\\","/");
                    // Runs before this entry's directory is created or its file written, so a
                    // rejected entry writes nothing of its own.
                    CheckEntryPath(outputpath, str, filepath);
                    string dir=Path.GetDirectoryName(str);
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    
                    // The original length follows the data, so it must be read even when the file
                    // is skipped, keeping the reader aligned with the next entry.
                    if (isCompress)
                    {
                        deLen = reader.ReadInt32();
                    }

                    // With isOver false an existing file is left untouched, though its data was
                    // already read from the archive.
                    if (isOver || !File.Exists(str))
                    {
                        // A compressed archive unpacked without a decompressor has its compressed
                        // bytes written as they are.
                        if (isCompress&&deCompressFunc!=null)
                        {
                            if (extraBuffer.Length<deLen)
                            {
                                // The new buffer has 500 KiB spare beyond this entry, so slightly
                                // larger later entries can reuse it.
                                extraBuffer = new byte[deLen + 1024 * 500];
                            }
                            deCompressFunc(bs, deLen,extraBuffer);
                            using (FileStream stream = new FileStream(str, FileMode.Create))
                            {
                                // Only the first deLen bytes are written, since the buffer may
                                // hold leftovers from larger earlier entries.
                                stream.Write(extraBuffer, 0, deLen);
                            }
                        }
                        else
                        {
                            File.WriteAllBytes(str, bs);
                        }
                    }

                    if (deLen>=1024*1024*5)
                    {
                        bs = null;
                        System.GC.Collect();
                    }

                    if (progress!=null)
                    {
                        // Reported before the current entry is counted, so the first call gives 0;
                        // totalByte counts only data bytes, not headers, so the final call jumps
                        // to the full file length.
                        progress(totalByte, totalLen);
                    }

                    totalByte += len;
                    extraLen += deLen;
                    if (sleep)
                    {
                        // Optional 1 ms pause per entry gives other threads time while unpacking.
                        System.Threading.Thread.Sleep(1);
                    }
                }
                if (progress != null)
                {
                    progress(totalLen, totalLen);
                }
                Print("Unpack upk size={0},extra size={1}", totalByte, extraLen);
                extraBuffer = null;
                System.GC.Collect();
            }
        }
    }

    /// <summary>
    /// Per entry: path, int32 length, data, and, when compressed, int32 original length.
    /// </summary>
    public static int Pack2(string folderpath, string upkfilepath, string[] excludes, Func<string, byte[]> compressFunc)
    {
        Print("Pack:folderpath={0},upkfilepath={1},excludes={2}", folderpath, upkfilepath, excludes != null ? string.Join(",", excludes) : "null");
        folderpath = folderpath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        upkfilepath = upkfilepath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

        string[] files = Directory.GetFiles(folderpath, "*.*", SearchOption.AllDirectories);
        int fileCount = files.Length;
        if (excludes != null && excludes.Length > 0)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < fileCount; i++)
            {
                string path = files[i];
                string ext = Path.GetExtension(path);
                if (Array.IndexOf(excludes, ext) != -1)
                {
                    continue;
                }
                list.Add(path);
            }
            files = list.ToArray();
            fileCount = files.Length;
        }
        if (fileCount == 0)
        {
            return 0;
        }
        using (FileStream fs = new FileStream(upkfilepath, FileMode.Create))
        {
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                int sources = 0;
                int totalByte = 0;
                string filepath = null;
                bool isCompress = compressFunc != null;
                writer.Write(isCompress);
                writer.Write(fileCount);
                for (int i = 0; i < fileCount; i++)
                {
                    filepath = files[i];
                    string resPath = filepath.Substring(folderpath.Length);
                    writer.Write(resPath);
                    byte[] bs = null;
                    if (isCompress)
                    {
                        // The compress function reads the file itself; the original length stored
                        // after the data comes from the file size on disk.
                        bs = compressFunc(filepath);
                    }
                    else
                    {
                        bs = File.ReadAllBytes(filepath);
                    }
                    int bsLen = bs.Length;
                    writer.Write(bsLen);
                    writer.Write(bs);
                    if (isCompress)
                        writer.Write((int)new FileInfo(filepath).Length);
                    totalByte += bsLen;
                    fs.Flush();
                    writer.Flush();
                }
                int fileLen = (int)fs.Length;
                Print("Pack sources size={0},files size={1},upk size={2},count={3}", sources, totalByte, fileLen, fileCount);
                System.GC.Collect();
                return fileLen;
            }
        }
    }


    public static void Unpack2(string upkfilepath, string outputpath, Action<int, int> progress, Action<byte[], string> deCompressFunc, List<string> filepaths = null, bool isOver = true)
    {
        Print("Unpack2:upkfilepath={0},outputpath={1},deCompressFunc={2}", upkfilepath, outputpath, deCompressFunc);
        outputpath = outputpath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        upkfilepath = upkfilepath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        string filepath = null;
        int len = 0;
        using (FileStream fs = File.OpenRead(upkfilepath))
        {
            using (BinaryReader reader = new BinaryReader(fs))
            {
                
                int totalLen = (int)fs.Length;
                int extraLen = 0;
                int totalByte = 0;
                bool isCompress = reader.ReadBoolean();
                int fileCount = reader.ReadInt32();
                for (int i = 0; i < fileCount; i++)
                {
                    filepath = reader.ReadString();
                    if (filepaths != null)
                        filepaths.Add(filepath);
                    len = reader.ReadInt32();
                    byte[] bs = reader.ReadBytes(len);
                    string str = outputpath + filepath;
                    str = str.Replace("\\", "/");
                    CheckEntryPath(outputpath, str, filepath);
                    string dir = Path.GetDirectoryName(str);
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    int extraBufferSize = 0;
                    if (isCompress)
                    {
                        // Read to keep the stream aligned and to decide on logging and collection;
                        // the decompressor works only from the data and target path.
                        extraBufferSize = reader.ReadInt32();
                    }

                    if (isOver || !File.Exists(str))
                    {
                        if (deCompressFunc != null)
                        {
                            // The decompressor writes the target file itself, and runs for an
                            // uncompressed archive too whenever one is supplied.
                            deCompressFunc(bs, str);
                        }
                        else
                        {
                            File.WriteAllBytes(str, bs);
                        }
                    }

                    // Strictly more than 5 MiB here, where Unpack collects at 5 MiB or more.
                    if (extraBufferSize > 1024 * 1024 * 5)
                    {
                        bs = null;
                        Print("Unpack2 max file={0},extra size={1}", filepath, extraBufferSize);
                        System.GC.Collect();
                    }

                    if (progress != null)
                    {
                        progress(totalByte, totalLen);
                    }

                    totalByte += len;
                    extraLen += extraBufferSize;
                }
                if (progress != null)
                {
                    progress(totalLen, totalLen);
                }
                Print("Unpack2 upk size={0},extra size={1}", totalByte, extraLen);
                System.GC.Collect();
            }
        }
    }

    private static void CheckEntryPath(string outputpath, string target, string entry)
    {
        string basePath = string.IsNullOrEmpty(outputpath) ? "." : outputpath.Replace("\\", "/");
        // A trailing separator is added so that a sibling such as out2 does not pass as inside
        // out.
        string root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(target);
        // Resolving .. segments catches escapes: out plus /../x resolves beside out, not under it,
        // and throws. An empty outputpath checks against the current directory.
        if (!full.StartsWith(root, StringComparison.Ordinal))
        {
            throw new IOException("Invalid entry path in pack: " + entry);
        }
    }

    static void Print(string format, params object[] args)
    {
        // Logs through Unity's console.
        Debug.Log(string.Format(format, args));
    }
}
