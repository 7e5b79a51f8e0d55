using System;
using System.Collections.Generic;
using System.IO;

namespace Roboreader
{
    /// <summary>
    /// A picture file or an archive of pictures that the reader opened, with its place in the
    /// library: page index, current page and keyword indexes.
    /// </summary>
    public sealed class Book
    {
        /// <summary>The archive kinds that are read page by page.</summary>
        internal static readonly string[] ArchiveExtensions = { ".cbz", ".cbr", ".cb7", ".cbt", ".zip", ".rar", ".7z", ".tar" };

        public string sName;
        public string sPath;
        public string sFilePath;
        public string sCurrentFile;
        public bool bDone;
        public bool bArchive;
        public bool bFirstView;
        public bool bIndexed;
        public DateTime dtAdded;
        public long iStamp;
        public int iPage;
        public int iPageCount;
        /// <summary>Page n (1-based) is alPages[n - 1], an index among the supported entries.</summary>
        public List<int> alPages = new List<int>();
        /// <summary>Indexes into the window's keyword list.</summary>
        public List<int> alKeywords;

        public Book(string name, bool bDone, string path)
        {
            sName = name;
            this.bDone = bDone;
            sPath = path;
            sFilePath = path;
            sCurrentFile = name;
            bArchive = IsArchive();
            bFirstView = true;
            dtAdded = DateTime.Now;
            if (File.Exists(path)) iStamp = File.GetLastWriteTime(path).Ticks;
        }

        /// <summary>The current page's index among the archive's supported entries.</summary>
        public int EntryIndex
        {
            get { return iPage >= 1 && iPage <= alPages.Count ? alPages[iPage - 1] : 0; }
        }

        public string GetFileName()
        {
            return sFilePath;
        }

        public bool IsArchive()
        {
            return IsArchiveName(sFilePath);
        }

        /// <summary>True when the name ends in one of the archive extensions, in any case.</summary>
        internal static bool IsArchiveName(string name)
        {
            return Array.IndexOf(ArchiveExtensions, GetExtension(name)) >= 0;
        }

        /// <summary>The lower-case extension with its dot, or an empty string; never throws on odd names.</summary>
        internal static string GetExtension(string name)
        {
            int dot = name.LastIndexOf('.');
            return dot < 0 || name.IndexOfAny(new[] { '/', '\\' }, dot) >= 0 ? string.Empty : name.Substring(dot).ToLowerInvariant();
        }

        public void SetPageIndex(List<int> pages)
        {
            alPages = pages;
            iPageCount = pages.Count;
        }
    }
}
