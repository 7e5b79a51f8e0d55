using System.Windows.Controls;

namespace Roboreader
{
    /// <summary>A saved place: a file, the archive entry shown and the page.</summary>
    public sealed class Bookmark
    {
        private readonly string fileName;
        private readonly int entryIndex;
        private readonly int page;

        public Bookmark(string fileName, int entryIndex, int page)
        {
            this.fileName = fileName;
            this.entryIndex = entryIndex;
            this.page = page;
        }

        /// <summary>The bookmark's item in the bookmarks menu.</summary>
        public MenuItem MenuItem { get; set; }

        public string GetFileName()
        {
            return fileName;
        }

        public int GetEntryIndex()
        {
            return entryIndex;
        }

        public int GetPage()
        {
            return page;
        }
    }
}
