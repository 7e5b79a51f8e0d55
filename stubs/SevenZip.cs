// Stand-in for the parts of the SevenZipSharp library that the reader calls, which is not served as a
// package here. It hands on to SharpCompress, which reads zip, rar, 7z and tar archives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpCompress.Archives;

namespace SevenZip
{
    /// <summary>One entry of an archive, as listed by SevenZipExtractor.ArchiveFileData.</summary>
    public struct ArchiveFileInfo
    {
        public string FileName { get; set; }
    }

    /// <summary>Opens an archive file and lists or extracts its entries by index.</summary>
    public sealed class SevenZipExtractor : IDisposable
    {
        private readonly IArchive archive;
        private readonly List<IArchiveEntry> entries;

        public SevenZipExtractor(string archiveFullName)
        {
            archive = ArchiveFactory.Open(archiveFullName);
            entries = archive.Entries.ToList();
        }

        /// <summary>Every entry in archive order; an entry's index here is its index for ExtractFile.</summary>
        public IList<ArchiveFileInfo> ArchiveFileData
        {
            get { return entries.Select(e => new ArchiveFileInfo { FileName = e.Key }).ToList(); }
        }

        /// <summary>Writes the entry at index into stream and moves the stream back to where the entry begins.</summary>
        public void ExtractFile(int index, Stream stream)
        {
            long start = stream.Position;
            using (Stream entryStream = entries[index].OpenEntryStream())
            {
                entryStream.CopyTo(stream);
            }
            stream.Position = start;
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
