// Library stand-in: LZ4Sharp.LZ4 (raw LZ4 blocks), handing on to K4os.Compression.LZ4.
using System;
using System.IO;
using K4os.Compression.LZ4;

namespace LZ4Sharp
{
    public static class LZ4
    {
        public static byte[] Compress(byte[] source)
        {
            byte[] target = new byte[LZ4Codec.MaximumOutputSize(source.Length)];
            int length = LZ4Codec.Encode(source, 0, source.Length, target, 0, target.Length, LZ4Level.L00_FAST);
            Array.Resize(ref target, length);
            return target;
        }

        // A raw block does not store its decoded length: the buffer grows until the block fits.
        // LZ4 expands a block at most 255 times.
        public static byte[] Decompress(byte[] source)
        {
            for (int size = source.Length * 4 + 16; ; size *= 2)
            {
                byte[] target = new byte[size];
                int length = LZ4Codec.Decode(source, 0, source.Length, target, 0, size);
                if (length >= 0)
                {
                    Array.Resize(ref target, length);
                    return target;
                }
                if (size > source.Length * 255L + 16)
                    throw new InvalidDataException("Not an LZ4 block");
            }
        }

        public static int DecompressKnownSize(byte[] source, byte[] target, int size)
        {
            return LZ4Codec.Decode(source, 0, source.Length, target, 0, size);
        }
    }
}
