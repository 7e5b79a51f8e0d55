using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Roboreader
{
    public sealed partial class Window1
    {
        private static readonly string[] PictureExtensions = { ".jpg", ".jpeg", ".jpe", ".png", ".gif", ".bmp", ".tif", ".tiff", ".ico", ".wdp", ".jxr" };

        private List<Book> Entries { get; set; }
        private int currentEntryIndex;
        private Stream currentStream = new MemoryStream();
        private BitmapImage currentBitmap;
        private BitmapImage scaledBitmap;
        private List<BitmapImage> bitmapCache = new List<BitmapImage>();
        private System.Drawing.Imaging.ImageFormat saveFormat;
        private double displayScale = 1;
        private double imageWidth;
        private double imageHeight;
        private bool isFitSet;
        private bool isFullSize;
        private bool isZoom;
        private bool isSnapToSet;
        private bool isBicubic;
        private bool isPlaceholder;
        private bool isReady;
        private bool isLoading;
        private bool isLoadedView;
        private bool isAwaitingFile;
        private bool showPreview = true;
        private int slideDelaySeconds;
        private DispatcherTimer slideshowTimer;
        private DispatcherTimer usageTimer;
        private DateTime lastActivity = DateTime.Now;
        private ReaderWriterLock fileLock;

        public Window1()
        {
            InitializeComponent();
            Entries = new List<Book>();
            fileLock = new ReaderWriterLock();
            saveFormat = System.Drawing.Imaging.ImageFormat.Bmp;
            logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roboreader");
            Directory.CreateDirectory(logFolder);
            slideshowTimer = new DispatcherTimer();
            slideshowTimer.Tick += new EventHandler(OnSlideshowTick);
            usageTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            usageTimer.Tick += new EventHandler(OnUsageTimerTick);
            usageTimer.Start();
            // The window's style can only change before it shows: custom chrome needs a transparent,
            // borderless window.
            AllowsTransparency = !Roboreader.Properties.Settings.Default.bSystemChrome;
            if (AllowsTransparency) WindowStyle = WindowStyle.None;
            RestoreSettings();
            ApplyBackground();
            Entries = LoadEntries();
            // The loaded library counts as a change, so the first opening of the filter menu scans it.
            entriesRevision++;
        }

        private sealed class OpenEntryContext
        {
            public Book book;
            public Book nextBook;
            public int step;
            public int offset;
            public Window1 window;
        }

        private sealed class OpenEntryState
        {
            public OpenEntryContext context;
            public int result;

            /// <summary>
            /// Shows the page of context.book moved by context.step, or page context.offset when the
            /// step is 0; with dual page on, the next page is joined to it left to right.
            /// </summary>
            public void Run()
            {
                Window1 window = context.window;
                Book book = context.book;
                window.SetCurrentBook(book);
                if (context.step == 0 && context.offset > 0) book.iPage = context.offset;
                bool bPage = window.ShowEntry(book, context.step, ref window.currentStream, false, true);
                if (bPage && book.bArchive && window.dualPageMenuItem.IsChecked && book.iPage < book.iPageCount)
                {
                    Stream second = new MemoryStream();
                    if (window.ShowEntry(book, 1, ref second, true, false))
                    {
                        System.Drawing.Size first = MeasureStream(window.currentStream);
                        System.Drawing.Size next = MeasureStream(second);
                        window.CombineSpreads(ref window.currentStream, first.Width, first.Height, ref second, next.Width, next.Height, true);
                    }
                    // The spread is named by its first page, so turns go on from there.
                    book.iPage--;
                    second.Dispose();
                }
                bool bShown = window.DisplayStream(false, false, ref window.currentStream);
                if (!bShown)
                {
                    window.statusText.Text = ResourceStrings.Get(1216872527);
                }
                else if (bPage)
                {
                    window.statusText.Visibility = Visibility.Hidden;
                }
                window.isLoading = false;
                window.overlayRectangle.Visibility = Visibility.Collapsed;
                window.UpdateImageLayout();
                window.UpdateNavigation();
                window.UpdateTitle();
                window.UpdateStatus(null);
                result = bShown ? 1 : 0;
            }

            private static System.Drawing.Size MeasureStream(Stream stream)
            {
                stream.Position = 0;
                System.Drawing.Size size;
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream, false, false))
                {
                    size = image.Size;
                }
                stream.Position = 0;
                return size;
            }
        }

        /// <summary>
        /// Makes book the current one: a book not in Entries yet is added; one that stands there
        /// under the same path takes its place and keeps its library data.
        /// </summary>
        private void SetCurrentBook(Book book)
        {
            int index = Entries.FindIndex(b => string.Equals(b.sFilePath, book.sFilePath, StringComparison.OrdinalIgnoreCase));
            if (index >= 0 && Entries[index] == book)
            {
                currentEntryIndex = index;
                return;
            }
            if (index < 0)
            {
                Entries.Add(book);
                index = Entries.Count - 1;
            }
            else
            {
                book.dtAdded = Entries[index].dtAdded;
                book.alKeywords = Entries[index].alKeywords;
                book.bDone = Entries[index].bDone && Entries[index].iStamp == book.iStamp;
                Entries[index] = book;
            }
            currentEntryIndex = index;
            entriesRevision++;
            SaveLibrary();
        }

        /// <summary>The library's book for path, made ready for a new view, or a new book.</summary>
        private Book GetBook(string path)
        {
            Book book = Entries.Find(b => string.Equals(b.sFilePath, path, StringComparison.OrdinalIgnoreCase));
            if (book == null) return new Book(Path.GetFileName(path), false, path);
            book.bFirstView = true;
            return book;
        }

        private static bool IsSupportedFile(string name, bool bArchives)
        {
            return Array.IndexOf(PictureExtensions, Book.GetExtension(name)) >= 0 || (bArchives && Book.IsArchiveName(name));
        }

        /// <summary>The supported entries of the archive, as indexes among them, sorted by name.</summary>
        private List<int> BuildPageIndex(Book book)
        {
            List<string> names = new List<string>();
            try
            {
                using (SevenZip.SevenZipExtractor extractor = new SevenZip.SevenZipExtractor(book.sFilePath))
                {
                    foreach (SevenZip.ArchiveFileInfo info in extractor.ArchiveFileData)
                    {
                        if (IsSupportedFile(info.FileName, true)) names.Add(info.FileName);
                    }
                }
            }
            catch (Exception)
            {
                // An archive that cannot be read has no pages.
                names.Clear();
            }
            TitleComparer comparer = new TitleComparer();
            List<int> pages = Enumerable.Range(0, names.Count).ToList();
            pages.Sort((a, b) => comparer.Compare(names[a], names[b]));
            return pages;
        }

        private int GetCurrentPage()
        {
            if (Entries.Count == 0) return 0;
            return Entries[currentEntryIndex].bArchive ? Entries[currentEntryIndex].iPage : 1;
        }

        /// <summary>Shows that page of the current archive; a number that is not one of its pages is ignored.</summary>
        private void GoToPage(int page)
        {
            if (Entries.Count == 0) return;
            Book book = Entries[currentEntryIndex];
            if (!book.bArchive || page < 1 || page > book.iPageCount) return;
            OpenEntry(book, null, 0, page, false);
        }

        /// <summary>
        /// Turns one page (a spread in dual page) forward or back; past the first or last page of
        /// an archive, and for a single picture, it turns to the next or previous book instead.
        /// </summary>
        private bool TurnPage(int direction)
        {
            if (Entries.Count == 0) return false;
            Book book = Entries[currentEntryIndex];
            if (book.bArchive && !isPlaceholder)
            {
                int step = dualPageMenuItem.IsChecked ? 2 * direction : direction;
                int target = Math.Max(1, Math.Min(book.iPageCount, book.iPage + step));
                if (target != book.iPage)
                {
                    OpenEntry(book, null, target - book.iPage, 0, false);
                    return true;
                }
                if (!browseZipMenuItem.IsChecked) return false;
            }
            return TurnBook(direction, book.bArchive);
        }

        /// <summary>Opens the next or previous book of the current book's folder that the keyword filter lets through.</summary>
        private bool TurnBook(int direction, bool bArchivesOnly)
        {
            if (Entries.Count == 0) return false;
            string path = Entries[currentEntryIndex].sFilePath;
            List<string> files;
            try
            {
                files = Directory.GetFiles(Path.GetDirectoryName(path)).Where(f => IsSupportedFile(Path.GetFileName(f), true)).ToList();
            }
            catch (Exception)
            {
                return false;
            }
            TitleComparer comparer = new TitleComparer();
            files.Sort((a, b) => comparer.Compare(Path.GetFileName(a), Path.GetFileName(b)));
            int index = files.FindIndex(f => string.Equals(f, path, StringComparison.OrdinalIgnoreCase));
            for (index += direction; index >= 0 && index < files.Count; index += direction)
            {
                if ((!bArchivesOnly || Book.IsArchiveName(files[index])) && PassesFilter(files[index]))
                {
                    OpenEntry(GetBook(files[index]), null, direction, 0, false);
                    return true;
                }
            }
            return false;
        }

        private void OpenFile(string path)
        {
            OpenEntry(GetBook(path), null, 0, 1, false);
        }

        /// <summary>With the preview off, the small preview that LoadImageFile put up gives way to the picture shown before.</summary>
        private void DisplayLoadedImage()
        {
            if (!showPreview) displayImage.Source = currentBitmap;
        }

        /// <summary>Dims the page on screen while the next archive page is extracted.</summary>
        private void DisplayArchivePage()
        {
            overlayRectangle.Fill = new SolidColorBrush(Color.FromArgb(96, 0, 0, 0));
            overlayRectangle.Visibility = Visibility.Visible;
        }

        /// <summary>The view with no file: the welcome text, which opens a file when clicked, as the context menu does.</summary>
        private void DisplayWelcomeScreen()
        {
            isReady = true;
            statusText.Text = ResourceStrings.Get(1216876069);
            statusText.Visibility = Visibility.Visible;
            UpdateNavigation();
        }

        private void ApplyStartupLayout()
        {
            SizeToContent = isSnapToSet ? SizeToContent.WidthAndHeight : SizeToContent.Manual;
            if (autoCenterMenuItem.IsChecked || topCenterMenuItem.IsChecked) CenterWindow();
        }

        private void CenterWindow()
        {
            Rect area = SystemParameters.WorkArea;
            Left = area.Left + (area.Width - ActualWidth) / 2;
            Top = topCenterMenuItem.IsChecked ? area.Top : area.Top + (area.Height - ActualHeight) / 2;
        }

        private void UpdateImageLayout()
        {
            displayImage.Width = imageWidth * displayScale;
            displayImage.Height = imageHeight * displayScale;
            ApplyScalingMode(null, null);
        }

        private void UpdateNavigation()
        {
            bool bBook = Entries.Count > 0;
            bool bPages = bBook && !isPlaceholder && Entries[currentEntryIndex].bArchive;
            contextMenuItem1.IsEnabled = bBook && !isPlaceholder;
            contextMenuItem1.IsChecked = slideshowTimer.IsEnabled;
            contextMenuItem2.IsEnabled = bBook;
            contextMenuItem3.IsEnabled = bBook;
            contextMenuItem4.IsEnabled = bPages;
            contextMenuItem5.IsEnabled = bPages;
            contextMenuItem6.IsEnabled = bPages;
            contextMenuItem7.IsEnabled = bBook;
            contextMenuItem8.IsEnabled = bBook;
            addBookmarkMenuItem.IsEnabled = bBook && !isPlaceholder;
        }

        /// <summary>Shows the busy cursor while a page loads, and the text when one is given.</summary>
        private void UpdateStatus(string text)
        {
            Mouse.OverrideCursor = isLoading ? Cursors.Wait : null;
            if (text != null) statusText.Text = text;
        }

        private void UpdateTitle()
        {
            if (Entries.Count == 0 || isPlaceholder) return;
            Book book = Entries[currentEntryIndex];
            string title = book.sName;
            if (book.bArchive) title += " - " + book.sCurrentFile + " (" + book.iPage + "/" + book.iPageCount + ")";
            Title = title;
            titleTextBox.Text = title;
            contextMenuTitle.Text = title;
        }

        private void ApplyScalingMode(object sender, RoutedEventArgs e)
        {
            // WPF has no bicubic mode: both bicubic items take its highest quality, and the hybrid
            // one the linear mode when it enlarges.
            BitmapScalingMode mode = BitmapScalingMode.HighQuality;
            if (fantMenuItem.IsChecked) mode = BitmapScalingMode.Fant;
            else if (bilinearMenuItem.IsChecked || (bicubicHybridMenuItem.IsChecked && displayScale > 1)) mode = BitmapScalingMode.Linear;
            else if (nearestNeighborMenuItem.IsChecked) mode = BitmapScalingMode.NearestNeighbor;
            RenderOptions.SetBitmapScalingMode(displayImage, mode);
        }

        private void ToggleSlideshow()
        {
            if (slideshowTimer.IsEnabled)
            {
                slideshowTimer.Stop();
            }
            else
            {
                slideshowTimer.Interval = TimeSpan.FromSeconds(Math.Max(1, slideDelaySeconds));
                slideshowTimer.Start();
            }
            UpdateNavigation();
        }

        private void OnSlideshowTick(object sender, EventArgs e)
        {
            // OpenEntry stops the timer on every turn, so it is started again after each one.
            if (TurnPage(1)) slideshowTimer.Start();
            else slideshowTimer.Stop();
            UpdateNavigation();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed into the popups' text boxes reach the window too; they are not page turns.
            if (e.OriginalSource is System.Windows.Controls.TextBox) return;
            if (e.Key == Key.Right || e.Key == Key.Down || e.Key == Key.PageDown) TurnPage(1);
            else if (e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.PageUp) TurnPage(-1);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.TextBox) return;
            if (e.Key == Key.Space) TurnPage(1);
            else if (e.Key == Key.Home) GoToPage(1);
            else if (e.Key == Key.End && Entries.Count > 0) GoToPage(Entries[currentEntryIndex].iPageCount);
        }

        private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            TurnPage(e.Delta > 0 ? -1 : 1);
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            string file = files == null ? null : files.FirstOrDefault(f => File.Exists(f) && IsSupportedFile(Path.GetFileName(f), true));
            if (file != null) OpenFile(file);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Showing the picture again measures it against the new viewport.
            if (DisplayStream(false, false, ref currentStream)) UpdateImageLayout();
        }

        private void OnPopup2TextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;
            int page;
            if (int.TryParse(popup2TextBox.Text, out page)) GoToPage(page);
            popup2.IsOpen = false;
        }
    }
}
