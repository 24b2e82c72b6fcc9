/*
 * Extracts an archive entry by entry into a folder, using SharpCompress's reader, and reports
 * progress as compressed bytes consumed against the archive's file length. While each entry is
 * being written, its slash-normalised output path is held in the static curCompressFile, so
 * IsFileDeCompressing can tell whether a given cached asset is still mid-write. Stop sets a flag
 * that is checked after each entry. isDone lets an instance extract only once. Entries whose paths
 * resolve outside the output folder are skipped.
 */
using SharpCompress.Common;
using SharpCompress.Reader;
using System;
using System.IO;
using System.Threading;

/// <summary>
/// Rar压缩
/// </summary> 
public class RarCompress
{
    /// <summary>
    /// Cleared when extraction ends or is stopped, so a late callback is never raised.
    /// </summary>
    private Action<int, int> progresAction;
    public int maxSize;
    public long curSize;

    public string curName;
    public string lastName;
    private bool _isStop;

    /// <summary>
    /// 是否解压缩已经完毕
    /// </summary>
    public bool isDone;

    /// <summary>
    /// Non-null only while WriteEntryToDirectory is running for one entry, and shared by every
    /// instance.
    /// </summary>
    public static string curCompressFile = null;
    public static bool IsFileDeCompressing(string file)
    {
        if (curCompressFile != null)
        {
            // The comparison is ordinal, so this path must match the forward-slash form stored by
            // DeCompress character for character.
            string f = Path.Combine(AssetConst.localCacheURI, file + ".unity3d");
            if (f.Equals(curCompressFile))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    ///   解压Rar文件
    /// </summary>
    /// <param name="upkfilepath"></param>
    /// <param name="outputpath"></param>
    /// <param name="progress"></param>
    /// <param name="sleep">因为是写的很多小文件,如果sleep不为0会造成需要解压大量小文件时卡顿。解压1个小文件可以设为5~20</param>
    /// <param name="isOverWrite">是否覆盖已经存在的文件</param>
    public void DeCompress(string upkfilepath, string outputpath, Action<int, int> progress, int sleep = 10, bool isOverWrite = true)
    {
        // Once an extraction finishes or is stopped, later calls on the same instance do nothing.
        if (isDone)
        {
            return;
        }

        ExtractOptions opt = ExtractOptions.ExtractFullPath;
        if (isOverWrite)
        {
            opt |= ExtractOptions.Overwrite;
        }

        curSize = 0;
        this._isStop = false;
        this.progresAction = progress;
        using (Stream iStream = File.OpenRead(upkfilepath))
        {
            var reader = ReaderFactory.Open(iStream, Options.KeepStreamsOpen);
            // Progress is scaled against the archive's byte length cast to int, not against the
            // sum of the entry sizes.
            this.maxSize = (int)iStream.Length;

            while (reader.MoveToNextEntry())
            {
                // Added before the skip test, so directories and skipped entries still advance
                // progress.
                curSize += (int)reader.Entry.CompressedSize;

                if (!reader.Entry.IsDirectory && IsInsideDirectory(outputpath, reader.Entry.FilePath))
                {
                    // The target path is rebuilt here only for curCompressFile; the actual write
                    // location comes from WriteEntryToDirectory with ExtractFullPath.
                    string dir = Path.GetDirectoryName(reader.Entry.FilePath);
                    string realDir = Path.Combine(outputpath, dir);
                    string file = Path.GetFileName(reader.Entry.FilePath);
                    curCompressFile = Path.Combine(realDir, file).Replace("\\", "/");
                    reader.WriteEntryToDirectory(outputpath, opt);
                    curCompressFile = null;
                    if (sleep > 0)
                    {
                        Thread.Sleep(sleep);
                    }
                }

                if (this.progresAction != null)
                {
                    // The value is held below maxSize so that only the final call reports
                    // completion. For example, with maxSize 1000 and a running total of 1020, the
                    // callback receives 999.
                    if (curSize > maxSize)
                    {
                        curSize = maxSize - 1;
                    }
                    if (curSize < 0)
                    {
                        curSize = 0;
                    }
                    this.progresAction.Invoke((int)this.curSize, this.maxSize);
                }

                if (_isStop)
                {
                    // Clearing the callback makes the closing full-progress report below get
                    // skipped for a stopped run, although isDone is still set.
                    curCompressFile = null;
                    this.progresAction = null;
                    break;
                }
            }
            if (this.progresAction != null)
            {
                this.progresAction.Invoke(maxSize, maxSize);
            }
            curCompressFile = null;
            this.progresAction = null;

        }
        isDone = true;
    }

    /// <summary>
    /// 获取Zip内部文件压缩后字节数
    /// 没有这个后20%始终都到不了。。是有点渐进的办法  因为提示只有第一个文件有压缩量。。。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Reader_CompressedBytesRead(object sender, CompressedBytesReadEventArgs e)
    {
        if (!curName.Equals(lastName))
        {
            lastName = curName;
            curSize += (int)e.CompressedBytesRead;
        }
        Logger.Log("???多少？？？" + e.CurrentFilePartCompressedBytesRead + "  ,  " + e.CompressedBytesRead);

        if (this.progresAction != null)
        {
            this.progresAction.Invoke((int)e.CompressedBytesRead, maxSize);
        }
    }

    public void Stop()
    {
        this._isStop = true;
    }

    private static bool IsInsideDirectory(string baseDir, string entryPath)
    {
        // A trailing separator is forced onto the root so that a sibling such as "out2" does not
        // pass a prefix check against "out". An empty base means the current folder.
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(Path.Combine(root, entryPath));
        return full.StartsWith(root, StringComparison.Ordinal);
    }
}
