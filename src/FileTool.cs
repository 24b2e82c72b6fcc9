/*
 * Wraps System.IO so that reading a missing file gives null or 0 instead of throwing, and every
 * write first creates the folder the file goes in, through CreateParent. Reads and deletes check
 * File.Exists first, so the target file never has to exist beforehand.
 */
using System.IO;
using System.Text;

/// <summary>
/// 文件读写工具,写入时自动创建所在目录
/// </summary>
public static class FileTool
{
    public static bool IsExistFile(string path)
    {
        return File.Exists(path);
    }

    public static bool IsExistDirectory(string path)
    {
        return Directory.Exists(path);
    }

    /// <summary>
    /// Size in bytes, 0 when the file is missing.
    /// </summary>
    public static long GetFileSize(string path)
    {
        return File.Exists(path) ? new FileInfo(path).Length : 0;
    }

    /// <summary>
    /// null when the file is missing.
    /// </summary>
    public static string ReadAllText(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    public static void WriteAllText(string path, string text, Encoding encoding = null, bool append = false)
    {
        CreateParent(path);
        // A null encoding becomes UTF-8 without a byte order mark, so the written file starts
        // straight with the text.
        encoding = encoding ?? new UTF8Encoding(false);
        if (append)
            File.AppendAllText(path, text, encoding);
        else
            File.WriteAllText(path, text, encoding);
    }

    public static void WriteBytesToFile(string path, byte[] bytes, bool append)
    {
        CreateParent(path);
        // Append adds to the end of an existing file or makes a new one, while Create cuts an
        // existing file to zero length before writing.
        using (FileStream fs = new FileStream(path, append ? FileMode.Append : FileMode.Create))
        {
            fs.Write(bytes, 0, bytes.Length);
        }
    }

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
            File.Delete(path);
    }

    /// <summary>
    /// true when the folder is gone afterwards.
    /// </summary>
    public static bool DeleteDirectory(string path, bool recursive)
    {
        if (Directory.Exists(path))
            Directory.Delete(path, recursive);
        // This checks again after deleting, so a path that never existed also gives true.
        return !Directory.Exists(path);
    }

    static void CreateParent(string path)
    {
        string dir = Path.GetDirectoryName(path);
        // A bare file name such as "a.txt" has an empty directory name and needs no folder, and a
        // root path gives null.
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
    }
}
