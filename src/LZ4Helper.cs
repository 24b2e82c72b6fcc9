/*
 * Thin LZ4Sharp wrappers for files and byte arrays, where a known decompressed size selects the
 * fixed-buffer decompressor.
 */
using System.IO;
public class LZ4Helper
{

    /// <summary>
    /// Returns the original length, which can later be passed back as deSize.
    /// </summary>
    public static int Compress(string inpath, string outpath)
    {
        byte[] bs_file = File.ReadAllBytes(inpath);
        byte[] bs_com = LZ4Sharp.LZ4.Compress(bs_file);
        File.WriteAllBytes(outpath, bs_com);
        return bs_file.Length;
    }

    public static void DeCompress(string inpath, string outpath,int deSize=0)
    {
        byte[] bs_file = File.ReadAllBytes(inpath);
        byte[] bs_decom = null;
        // A size of 0 means unknown, so the self-sizing decompressor is used; any other value
        // fills a buffer of exactly that size.
        if (deSize == 0)
        {
            bs_decom = LZ4Sharp.LZ4.Decompress(bs_file);
        }
        else
        {
            bs_decom = new byte[deSize];
            LZ4Sharp.LZ4.DecompressKnownSize(bs_file,bs_decom,deSize);
        }
        File.WriteAllBytes(outpath,bs_decom);
    }

    #region 内存操作

    public static byte[] Compress(byte[] bs)
    {
        return LZ4Sharp.LZ4.Compress(bs);
    }

    public static byte[] DeCompress(byte[] bs, int decompressedSize)
    { 
        byte[] buf = null;
        if (decompressedSize == 0)
        {
             buf = LZ4Sharp.LZ4.Decompress(bs);
        }
        else
        {
            buf = new byte[decompressedSize];
            LZ4Sharp.LZ4.DecompressKnownSize(bs, buf, decompressedSize);
        }
        return buf;
    }

    /// <summary>
    /// Matches the callback shape of PackFolder.Unpack, which passes its reused buffer here.
    /// </summary>
    public static void DeCompress(byte[] bs, int decompressedSize, byte[] decompressedBuffer)
    {
        LZ4Sharp.LZ4.DecompressKnownSize(bs, decompressedBuffer, decompressedSize);
    }

    #endregion
}
