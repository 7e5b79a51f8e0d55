/*
 * Checks Book on fixed names and paths: which names count as archives, in any letter case, and how
 * a page number maps through the list given to SetPageIndex.
 */
using System.Collections.Generic;
using Roboreader;
using Xunit;

namespace Roboreader.Tests
{
    public class BookTests
    {
        [Fact]
        public void ArchiveKindsAreArchivesInAnyCase()
        {
            foreach (string name in new[] { "a.cbz", "a.cbr", "a.cb7", "a.cbt", "a.zip", "a.rar", "a.7z", "a.tar", "A.CBZ" })
            {
                Assert.True(new Book(name, false, "/books/" + name).IsArchive(), name);
            }
            Assert.False(new Book("a.jpg", false, "/books/a.jpg").IsArchive());
            // Neither a bare name equal to an extension nor an archive extension in the folder
            // path makes the entry an archive.
            Assert.False(new Book("zip", false, "/books.zip/zip").IsArchive());
        }

        [Fact]
        public void PageNumberMapsThroughThePageIndex()
        {
            Book book = new Book("a.cbz", false, "/books/a.cbz");
            book.SetPageIndex(new List<int> { 2, 0, 1 });
            Assert.Equal(3, book.iPageCount);
            // Page numbers start at 1: page 1 takes the list's first value, 2, and page 3 its
            // last, 1.
            book.iPage = 1;
            Assert.Equal(2, book.EntryIndex);
            book.iPage = 3;
            Assert.Equal(1, book.EntryIndex);
        }
    }
}
