using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Roboreader
{
    public sealed partial class Window1
    {
        private static readonly byte[] DataFileKey = { 0x5A, 0xA5, 0x3C, 0xC3, 0x96, 0x69, 0x0F, 0xF0, 0x33, 0xCC };

        private string logFolder;
        private StreamWriter logWriter;
        private Stream logStream;
        private List<string> keywords = new List<string>();
        private List<int> distinctKeywordIndexes = new List<int>();
        private List<Bookmark> bookmarks = new List<Bookmark>();
        private int entriesRevision;
        private int keywordMenuRevision;
        private Thread scanThread;
        private Thread workerThread;
        private volatile bool stopWorkers;
        private int retryCount;
        private int keyPosition;
        private readonly object libraryLock = new object();

        /// <summary>
        /// Writes the library to the data file: the books (path, stamp, date added, keyword
        /// indexes), then the keywords the indexes point into; XorDataFile then encodes it.
        /// </summary>
        private void SaveLibrary()
        {
            lock (libraryLock)
            {
                try
                {
                    using (BinaryWriter writer = new BinaryWriter(File.Create(logFolder + ResourceStrings.Get(1216876429)), System.Text.Encoding.UTF8))
                    {
                        List<Book> entries = Entries.ToList();
                        writer.Write(entries.Count);
                        foreach (Book book in entries)
                        {
                            List<int> tags = book.alKeywords ?? new List<int>();
                            writer.Write(book.sFilePath);
                            writer.Write(book.iStamp);
                            writer.Write(book.dtAdded.ToBinary());
                            writer.Write(tags.Count);
                            foreach (int tag in tags) writer.Write(tag);
                        }
                        List<string> words = keywords.ToList();
                        writer.Write(words.Count);
                        foreach (string word in words) writer.Write(word);
                    }
                    XorDataFile();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Reads the library back from the data file and the keywords with it; a book that is
        /// open keeps its object. Every book is marked for the next keyword scan. A missing or
        /// unreadable file gives an empty list.
        /// </summary>
        private List<Book> LoadEntries()
        {
            List<Book> list = new List<Book>();
            lock (libraryLock)
            {
                if (!File.Exists(logFolder + ResourceStrings.Get(1216876429))) return list;
                XorDataFile();
                try
                {
                    List<string> words = new List<string>();
                    using (BinaryReader reader = new BinaryReader(File.OpenRead(logFolder + ResourceStrings.Get(1216876429)), System.Text.Encoding.UTF8))
                    {
                        for (int count = reader.ReadInt32(); count > 0; count--)
                        {
                            string path = reader.ReadString();
                            Book book = Entries.Find(b => b.sFilePath == path) ?? new Book(Path.GetFileName(path), false, path);
                            book.iStamp = reader.ReadInt64();
                            book.dtAdded = DateTime.FromBinary(reader.ReadInt64());
                            book.alKeywords = new List<int>();
                            for (int tags = reader.ReadInt32(); tags > 0; tags--) book.alKeywords.Add(reader.ReadInt32());
                            book.bDone = false;
                            list.Add(book);
                        }
                        for (int count = reader.ReadInt32(); count > 0; count--) words.Add(reader.ReadString());
                    }
                    keywords.Clear();
                    keywords.AddRange(words);
                }
                catch (Exception)
                {
                    list.Clear();
                }
                finally
                {
                    XorDataFile();
                }
            }
            return list;
        }

        /// <summary>The next byte of the data file's repeating key; restart begins the sequence again.</summary>
        private byte GetKeyByte(bool restart)
        {
            if (restart)
            {
                keyPosition = 0;
                return 0;
            }
            byte key = DataFileKey[keyPosition];
            keyPosition = (keyPosition + 1) % DataFileKey.Length;
            return key;
        }

        private bool IsFileLocked(FileInfo file)
        {
            try
            {
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        private void ScanEntries()
        {
            if (stopWorkers) return;
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ShowStatusPanel));
            if (stopWorkers)
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(HideStatusPanel));
                return;
            }
            IndexKeywords();
        }

        private static List<string> GetTickedKeywords(MenuItem menu)
        {
            return menu.Items.OfType<MenuItem>().Where(item => item.IsChecked).Select(item => Convert.ToString(item.Header)).ToList();
        }

        /// <summary>
        /// True when the book at path has every keyword ticked in keywordMenu, one of those ticked
        /// in keywordMenu2 and none of those ticked in keywordMenu3; a book outside the library has
        /// no keywords.
        /// </summary>
        private bool PassesFilter(string path)
        {
            Book book = Entries.Find(b => string.Equals(b.sFilePath, path, StringComparison.OrdinalIgnoreCase));
            List<string> words = book == null || book.alKeywords == null ? new List<string>()
                : book.alKeywords.Where(i => i >= 0 && i < keywords.Count).Select(i => System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keywords[i])).ToList();
            List<string> any = GetTickedKeywords(keywordMenu2);
            return GetTickedKeywords(keywordMenu).All(words.Contains)
                && (any.Count == 0 || any.Any(words.Contains))
                && !GetTickedKeywords(keywordMenu3).Any(words.Contains);
        }

        private void OnKeywordMenuClick(object sender, RoutedEventArgs args)
        {
            // The item's click would reach the keyword menu too; once is enough.
            args.Handled = true;
            OnFilterCommand1Click(sender, args);
        }

        private void OnKeywordMenu2Click(object sender, RoutedEventArgs args)
        {
            OnKeywordMenuClick(sender, args);
        }

        private void OnKeywordMenu3Click(object sender, RoutedEventArgs args)
        {
            OnKeywordMenuClick(sender, args);
        }

        private void OnKeywordMenuMouseEnter(object sender, MouseEventArgs args)
        {
            OnFilterCommand1Click(sender, null);
        }

        /// <summary>A keyword ticked in the file details is ticked in the all-of menu as well.</summary>
        private void OnKeywordClick(object sender, RoutedEventArgs args)
        {
            MenuItem keywordItem = (MenuItem)sender;
            foreach (MenuItem item in keywordMenu.Items.OfType<MenuItem>())
            {
                if (Convert.ToString(item.Header) == Convert.ToString(keywordItem.Header)) item.IsChecked = keywordItem.IsChecked;
            }
            OnFilterCommand1Click(sender, args);
        }

        /// <summary>Shows the filter in the status item: the ticked keywords and how many library books pass.</summary>
        private void OnFilterCommand1Click(object sender, RoutedEventArgs args)
        {
            string ticked = string.Join(", ", GetTickedKeywords(keywordMenu).Concat(GetTickedKeywords(keywordMenu2)).Concat(GetTickedKeywords(keywordMenu3)));
            int passing = Entries.Count(book => PassesFilter(book.sFilePath));
            statusMenuItem.Header = ticked + " (" + passing + "/" + Entries.Count + ")";
            statusMenuItem.Visibility = Visibility.Visible;
        }

        private void OnFilterCommand2Click(object sender, RoutedEventArgs args)
        {
            OnClearFilterClick(sender, args);
        }

        /// <summary>Unticks every keyword, so all books show again.</summary>
        private void OnClearFilterClick(object sender, RoutedEventArgs args)
        {
            foreach (MenuItem menu in new[] { keywordMenu, keywordMenu2, keywordMenu3 })
            {
                foreach (MenuItem item in menu.Items.OfType<MenuItem>()) item.IsChecked = false;
            }
            OnFilterCommand1Click(sender, args);
        }

        private void OnStatusTextMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The text is a label here, not a place to select or type.
            e.Handled = true;
        }

        /// <summary>A click on the status text while no page is shown opens a file.</summary>
        private void OnStatusTextMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isPlaceholder) OnCommandMenuItemClick(sender, e);
        }

        private MenuItem CreateBookmarkMenuItem(Bookmark bookmark)
        {
            MenuItem item = new MenuItem();
            item.Header = Path.GetFileName(bookmark.GetFileName()) + " (" + bookmark.GetPage() + ")";
            item.Tag = bookmark;
            item.Click += new RoutedEventHandler(OnBookmarkMenuItemClick);
            Button remove = new Button();
            remove.Content = "x";
            remove.Tag = bookmark;
            remove.Click += new RoutedEventHandler(OnRemoveBookmarkClick);
            item.Icon = remove;
            bookmark.MenuItem = item;
            return item;
        }

        /// <summary>Opens the file at the page that shows that archive entry (the first page when none does).</summary>
        private void OpenFileAtEntry(string path, int entryIndex)
        {
            Book book = GetBook(path);
            if (book.bArchive && !book.bIndexed && File.Exists(path))
            {
                book.SetPageIndex(BuildPageIndex(book));
                book.bIndexed = true;
            }
            OpenEntry(book, null, 0, Math.Max(1, book.alPages.IndexOf(entryIndex) + 1), false);
        }
    }
}
