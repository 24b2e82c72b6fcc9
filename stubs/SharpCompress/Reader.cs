// Library stand-in: the old SharpCompress reader names (SharpCompress.Reader, ExtractOptions, Options), handing on to the SharpCompress package.
using System;
using System.IO;
using SharpCompress.Common;

namespace SharpCompress.Common
{
    [Flags]
    public enum ExtractOptions
    {
        ExtractFullPath = 1,
        Overwrite = 2
    }

    [Flags]
    public enum Options
    {
        KeepStreamsOpen = 1
    }

    public class CompressedBytesReadEventArgs : EventArgs
    {
        /// <summary>
        /// Nothing sets either count in this stub, so both always read 0, unlike SharpCompress,
        /// whose reader fills them in.
        /// </summary>
        public long CompressedBytesRead { get; }
        public long CurrentFilePartCompressedBytesRead { get; }
    }
}

namespace SharpCompress.Reader
{
    public static class ReaderFactory
    {
        // The package detects the format (RAR, ZIP, TAR, 7z, ...) from the stream.
        public static IReader Open(Stream stream, Options options)
        {
            var readerOptions = new Readers.ReaderOptions { LeaveStreamOpen = (options & Options.KeepStreamsOpen) != 0 };
            return new PackageReader(Readers.ReaderFactory.Open(stream, readerOptions));
        }
    }

    public interface IReader
    {
        ReaderEntry Entry { get; }
        bool MoveToNextEntry();
        void WriteEntryToDirectory(string destinationDirectory, ExtractOptions options);
    }

    internal class PackageReader : IReader
    {
        private readonly Readers.IReader reader;

        internal PackageReader(Readers.IReader reader)
        {
            this.reader = reader;
        }

        public ReaderEntry Entry
        {
            get { return new ReaderEntry(reader.Entry); }
        }

        public bool MoveToNextEntry()
        {
            return reader.MoveToNextEntry();
        }

        public void WriteEntryToDirectory(string destinationDirectory, ExtractOptions options)
        {
            // The old reader made the folder it extracts into; the package wants it to exist.
            Directory.CreateDirectory(destinationDirectory);
            Readers.IReaderExtensions.WriteEntryToDirectory(reader, destinationDirectory, new ExtractionOptions
            {
                ExtractFullPath = (options & ExtractOptions.ExtractFullPath) != 0,
                Overwrite = (options & ExtractOptions.Overwrite) != 0
            });
        }
    }

    public class ReaderEntry
    {
        private readonly IEntry entry;

        internal ReaderEntry(IEntry entry)
        {
            this.entry = entry;
        }

        public long CompressedSize { get { return entry.CompressedSize; } }
        public bool IsDirectory { get { return entry.IsDirectory; } }
        public string FilePath { get { return entry.Key; } }
    }
}
