/*
 * GZip compression at maximum level over files, byte arrays or a mix of both, built on
 * SharpZipLib: every public overload opens the right streams and hands them to one of two private
 * methods that copy data in 4096-byte chunks through a GZip stream.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

public class GZIPHelper {

    public const int BufferSize = 4096;
    public const int CompressionLevel = 9;


    /// <summary>
    /// Returns the uncompressed length so the caller can keep it for later decompression into a
    /// buffer of known size.
    /// </summary>
    public static long Compress(string inpath, string outpath)
    {
        long sourceLen = 0;
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            sourceLen = inputFS.Length;
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                Compress(inputFS, outputFS);
            }
        }
        return sourceLen;
    }

    public static void DeCompress(string inpath, string outpath)
    {
        using (FileStream inputFS = new FileStream(inpath,FileMode.Open))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(inputFS, outputFS);
            }
        }
    }

    /// <summary>
    /// 压缩源文件
    /// </summary>
    /// <param name="inputFS">源文件</param>
    /// <param name="outputFS">目标文件</param>
    private static void Compress(Stream inputFS, Stream outputFS)
    {
        // Disposing the GZip stream writes the gzip trailer, so the output is complete only after
        // this block ends.
        using (GZipOutputStream zipStream = new GZipOutputStream(outputFS))
        {
            zipStream.SetLevel(CompressionLevel);
            int size = BufferSize;
            byte[] writeData = new byte[size];
            while ((size = inputFS.Read(writeData, 0, size)) > 0)
            {
                zipStream.Write(writeData, 0, size);
            }
            zipStream.Flush();
        }
    }

    /// <summary>
    /// 解压缩zip包源文件
    /// </summary>
    /// <param name="inputFS">zip包</param>
    /// <param name="outputFS">解压后的文件</param>
    private static void DeCompress(Stream inputFS, Stream outputFS)
    {
        using (GZipInputStream zipStream = new GZipInputStream(inputFS))
        {
            int size = BufferSize;
            byte[] readData = new byte[size];
            while ((size = zipStream.Read(readData, 0, size)) > 0)
            {
                outputFS.Write(readData, 0, size);
            }
            outputFS.Flush();
        }
    }

    #region 内存操作

    public static byte[] Compress(byte[] inData)
    {
        byte[] bs = null;
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (MemoryStream outputFS = new MemoryStream())
            {
                Compress(inputFS, outputFS);
                // ToArray runs after the private Compress returns, so the bytes include the
                // finished gzip trailer.
                bs = outputFS.ToArray();
            }
        }
        return bs;
    }

    public static byte[] DeCompress(byte[] inData, int sourcesSize)
    {
        // The output stream wraps this fixed array and cannot grow, so sourcesSize must be at
        // least the decompressed length; any extra bytes stay zero.
        byte[] bs = new byte[sourcesSize];
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (MemoryStream outputFS = new MemoryStream(bs))
            {
                DeCompress(inputFS, outputFS);
            }
        }
        return bs;
    }

    public static byte[] Compress(string inpath) {
        byte[] bs = null;
        using (FileStream inputFS = new FileStream(inpath, FileMode.Open))
        {
            // The memory stream starts at 1 KiB and grows as compressed data arrives.
            using (MemoryStream outputFS = new MemoryStream(1024))
            {
                Compress(inputFS, outputFS);
                bs = outputFS.ToArray();
            }
        }
        return bs;
        
    }

    public static void DeCompress(byte[] inData, string outpath) {
        using (MemoryStream inputFS = new MemoryStream(inData))
        {
            using (FileStream outputFS = new FileStream(outpath, FileMode.Create))
            {
                DeCompress(inputFS, outputFS);
            }
        }
    }

    #endregion
}
