/*
 * Loads, scales and shows pictures and archive pages in the main window, and builds the keyword
 * index that the keyword menus use. OnWindowLoaded shows a placeholder, then either opens a file
 * named on the command line through OpenEntry or shows the welcome screen. OpenEntry fills the
 * file details menu and queues the display work on the dispatcher. LoadImageFile and ShowEntry
 * fill a stream, CombineSpreads joins two page streams side by side, and DisplayStream makes a
 * stream the source of displayImage; imageWidth, imageHeight, displayScale and currentStream are
 * the state they share. IndexKeywords reads keyword metadata from each unindexed library entry
 * while holding a lock on Entries, and appends the results to RRIndex.dat.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Roboreader
{
    public sealed partial class Window1 : Window
    {
        /// <summary>
        /// Indexes keyword metadata for every library entry not yet marked bDone, turning each
        /// keyword into its position in the shared keywords list and logging the results. It ends
        /// in one of three ways: an error while opening or decoding a picture calls
        /// CollapseStatusPanel, any other error calls CollapseStatusPanelDeferred, and a full pass
        /// calls RebuildKeywordMenus. Each way closes the log and calls SaveLibrary first.
        /// Dispatcher.Invoke is synchronous, so the chosen UI step has finished when this returns.
        /// </summary>
        private void IndexKeywords()
        {
            SaveLibrary();
            // The index file is opened in append mode, so each run adds lines after those of
            // earlier runs; a writer left by an earlier call is closed and replaced rather than
            // reused.
            if (logWriter == null) logWriter = new StreamWriter(logFolder + @"\RRIndex.dat", true);
            else
            {
                logWriter.Close();
                logWriter = new StreamWriter(logFolder + @"\RRIndex.dat", true);
            }
            try
            {
                bool lockTaken = false;
                List<Book> entries = Entries;
                try
                {
                    // Monitor.Enter with the lockTaken flag lets the finally block release the
                    // lock only if it was acquired; other code locking the same list waits until
                    // the whole pass ends.
                    System.Threading.Monitor.Enter(entries, ref lockTaken);
                    for (int i = 0; i < Entries.Count; i++)
                    {
                        // An entry is marked done before its file is read, so an entry whose file
                        // throws stays marked, and a later call starts past it instead of failing
                        // on it again.
                        if (Entries[i].bDone) continue;
                        Entries[i].bDone = true;
                        // Only pictures carry keyword metadata, so archives are passed over. The
                        // patterns match anywhere in sPath, not only at the end, so any path
                        // containing "rar", "zip", "7z" or "tar" is passed over, including a
                        // folder name with those letters.
                        if (!(System.Text.RegularExpressions.Regex.IsMatch(Entries[i].sPath, ".*(cbr|rar).*", System.Text.RegularExpressions.RegexOptions.IgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(Entries[i].sPath, ".*(cbz|zip).*", System.Text.RegularExpressions.RegexOptions.IgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(Entries[i].sPath, ".*(cb7|7z).*", System.Text.RegularExpressions.RegexOptions.IgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(Entries[i].sPath, ".*(cbt|tar).*", System.Text.RegularExpressions.RegexOptions.IgnoreCase)))
                        {
                            // Old keyword ids are dropped so the list is rebuilt from the file's
                            // current metadata rather than added to.
                            if (Entries[i].alKeywords != null && Entries[i].alKeywords.Count > 0) Entries[i].alKeywords.Clear();
                            try
                            {
                                using (Stream stream = System.IO.File.Open(Entries[i].sFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    try
                                    {
                                        // With BitmapCacheOption.None the metadata is read from
                                        // the open stream, so it must be read inside this using
                                        // block. A decode failure or a missing first frame throws
                                        // into the catch below, which ends the whole pass.
                                        BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.None);
                                        if (decoder.Frames[0] != null && decoder.Frames[0].Metadata != null)
                                        {
                                            if (Entries[i].alKeywords == null) Entries[i].alKeywords = new List<int>();
                                            BitmapMetadata metadata = decoder.Frames[0].Metadata as BitmapMetadata;
                                            if (metadata != null && metadata.Keywords != null)
                                                foreach (string keyword in metadata.Keywords)
                                                    if (keyword != null && keyword.Length > 0)
                                                    {
                                                        // Keywords are stored in title case under the
                                                        // current culture, so "black cat" and "Black Cat"
                                                        // both become "Black Cat". Each new keyword is
                                                        // appended to keywords and logged once, and its
                                                        // position in that list is the id stored on the
                                                        // entry.
                                                        if (!keywords.Contains(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword)))
                                                        {
                                                            keywords.Add(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword));
                                                            logWriter.WriteLine(ResourceStrings.Get(1216876124) + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword));
                                                        }
                                                        // An id is added only once per entry, so a keyword
                                                        // that appears twice in one file's metadata yields a
                                                        // single id.
                                                        if (keywords.Contains(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword)) && !Entries[i].alKeywords.Contains(keywords.IndexOf(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword))) && (keywords.IndexOf(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword)) >= 0))
                                                            Entries[i].alKeywords.Add(keywords.IndexOf(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(keyword)));
                                                    }
                                            if (Entries[i].alKeywords.Count == 0)
                                            {
                                                Entries[i].alKeywords.Clear();
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (stream != null)
                                            stream.Dispose();
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Returning here still runs the outer finally, so the lock on
                                // entries is released; the log is closed and the library saved
                                // before the status panel is collapsed.
                                logWriter.Close();
                                SaveLibrary();
                                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(CollapseStatusPanel));
                                return;
                            }
                        }
                        // This also runs for archives: their alKeywords were not cleared above, so
                        // any ids they already hold are written again.
                        string tags = string.Empty;

                        if (Entries[i].alKeywords != null && Entries[i].alKeywords.Count > 0)
                        {
                            // Each id is written as its decimal text followed by character 1, and
                            // distinctKeywordIndexes gathers every id in use across entries. For
                            // ids 3 and 5, tags becomes "3", char 1, "5", char 1.
                            foreach (int tag in Entries[i].alKeywords)
                            {
                                if (!distinctKeywordIndexes.Contains(tag)) distinctKeywordIndexes.Add(tag);
                                tags += Convert.ToString(tag) + (char)1;
                            }
                            // The line is the entry's sPath directly followed by its iStamp, then
                            // character 1, then the tags; an entry with no ids writes no line.
                            if (Entries[i].alKeywords.Count > 0)
                                logWriter.WriteLine(Entries[i].sPath + Convert.ToString(Entries[i].iStamp) + (char)1 + tags);
                        }
                    }
                }
                finally
                {
                    if (lockTaken) System.Threading.Monitor.Exit(entries);
                }
            }
            catch (Exception)
            {
                // Any other failure in the pass, such as one from taking the lock or writing the
                // log, ends it the same way but collapses the panel through
                // CollapseStatusPanelDeferred.
                logWriter.Close();
                SaveLibrary();
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(CollapseStatusPanelDeferred));
                return;
            }
            // On a full pass the log is closed and the library saved before RebuildKeywordMenus
            // runs on the UI thread, after every entry has been processed.
            logWriter.Close();
            SaveLibrary();
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(RebuildKeywordMenus));
        }

        /// <summary>
        /// Invoke blocks until DisplayWelcomeScreen has run on the UI thread at Input priority.
        /// </summary>
        private void ShowWelcome()
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(DisplayWelcomeScreen));
        }

        /// <summary>
        /// Sets the chrome for the window's transparency mode, shows the placeholder image and
        /// applies the startup layout. It then opens the file named by the first startup argument
        /// only if that path exists and passes IsSupportedFile; every other case clears
        /// isAwaitingFile and ends in ShowWelcome.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            lastActivity = DateTime.Now;
            if (backdropRectangle.Visibility != Visibility.Collapsed) backdropRectangle.Visibility = System.Windows.Visibility.Collapsed;
            // Without transparency both custom grids are hidden, and the title box and the
            // maximize and restore menu items follow the current window state. With transparency
            // the transparent grid is shown and the window is moved to the top-left corner of the
            // screen.
            if (!AllowsTransparency)
            {
                standardChromeGrid.Visibility = System.Windows.Visibility.Collapsed;
                transparentGrid.Visibility = System.Windows.Visibility.Collapsed;
                isLoadedView = true;
                titleTextBox.Visibility = System.Windows.Visibility.Visible;
                statusText.Visibility = System.Windows.Visibility.Hidden;
                maximizedMenuItem.IsChecked = WindowState == System.Windows.WindowState.Maximized;
                restoreSizeMenuItem.IsEnabled = WindowState == System.Windows.WindowState.Maximized;
            }
            else
            {
                isLoadedView = true;
                standardChromeGrid.Visibility = System.Windows.Visibility.Collapsed;
                transparentGrid.Visibility = System.Windows.Visibility.Visible;
                Top = 0;
                Left = 0;
            }
            Topmost = true;
            statusText.Text = ResourceStrings.Get(1216876069);
            // GetPlaceholderStream replaces currentStream before it is displayed; if it cannot be
            // shown, the status text is replaced by a second message.
            currentStream = GetPlaceholderStream();
            bool bShown = DisplayStream(false, false, ref currentStream);
            if (!bShown)
            {
                statusText.Text = ResourceStrings.Get(1216872527);
            }
            UpdateImageLayout();
            UpdateNavigation();
            UpdateTitle();
            // Send is the highest dispatcher priority and Invoke waits, so ApplyStartupLayout has
            // finished before the startup arguments are read.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(ApplyStartupLayout));
            if (App.StartupArgs != null)
            {
                string[] cmdLine = App.StartupArgs;
                if (System.IO.File.Exists(cmdLine[0]))
                {
                    if (IsSupportedFile(System.IO.Path.GetFileName(cmdLine[0]), true))
                    {
                        // OpenEntry returns 0 at once while isReady is false, so it is set before
                        // the call.
                        isReady = true;
                        Book book = new Book(System.IO.Path.GetFileName(cmdLine[0]), false, cmdLine[0]);
                        OpenEntry(book, null, 0, 1, false);
                        UpdateImageLayout();
                        UpdateNavigation();
                        UpdateTitle();
                        this.UpdateLayout();
                        return;
                    }
                    isAwaitingFile = false;
                    ShowWelcome();
                    return;
                }
                isAwaitingFile = false;
                ShowWelcome();
                return;
            }
            isAwaitingFile = false;
            ShowWelcome();
        }

        /// <summary>
        /// Copies saved settings into the menu check marks and view flags, and rebuilds the
        /// bookmark menu. The outer catch swallows every error, so a failure partway leaves the
        /// remaining settings unapplied and shows no message.
        /// </summary>
        private void RestoreSettings()
        {
            try
            {
                customChromeMenuItem.IsChecked = !Roboreader.Properties.Settings.Default.bSystemChrome;
                dualPageMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bDPVLR;
                singlePageMenuItem.IsChecked = !Roboreader.Properties.Settings.Default.bDPVLR;

                if (!Roboreader.Properties.Settings.Default.bFilterTips)
                {
                    filterTipMenuItem1.Visibility = System.Windows.Visibility.Collapsed;
                    filterTipMenuItem2.Visibility = System.Windows.Visibility.Collapsed;
                    filterTipMenuItem3.Visibility = System.Windows.Visibility.Collapsed;
                    filterTipMenuItem4.Visibility = System.Windows.Visibility.Collapsed;
                }
                autoCenterMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bAutoCenter;
                topCenterMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bTopCenter;
                browseZipMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bBrowseZip;
                bicubicMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bBicubicSet;
                bicubicHybridMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bBicubicHybSet;
                // Bicubic mode is on when either the plain or the hybrid bicubic setting is saved.
                isBicubic = (Roboreader.Properties.Settings.Default.bBicubicSet | Roboreader.Properties.Settings.Default.bBicubicHybSet);
                fantMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bFantSet;
                bilinearMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bBilinearSet;
                nearestNeighborMenuItem.IsChecked = Roboreader.Properties.Settings.Default.bNearestNeighborSet;
                isSnapToSet = Roboreader.Properties.Settings.Default.bSnapToSet;
                isFitSet = Roboreader.Properties.Settings.Default.bFitSet;
                isFullSize = Roboreader.Properties.Settings.Default.bFullsizeSet;
                isZoom = Roboreader.Properties.Settings.Default.bZoomSet;

                // View Setting Menu
                snapToMenuItem.IsChecked = isSnapToSet;
                // The four view items are derived from three flags. For example, fit and zoom set
                // with full size clear checks fitZoomMenuItem alone, while all three flags set
                // checks none of them.
                fullSizeMenuItem.IsChecked = isFullSize & !isFitSet & !isZoom;
                fitMenuItem.IsChecked = !isFullSize & isFitSet & !isZoom;
                fitZoomMenuItem.IsChecked = !isFullSize & isFitSet & isZoom;
                zoomMenuItem.IsChecked = !isFullSize & !isFitSet & isZoom;
                slideDelaySeconds = Roboreader.Properties.Settings.Default.iSlideDelay;

                // A throwaway MenuItem is passed as the sender to ApplyScalingMode with no event
                // arguments; when none of the three scaling items is checked, ApplyScalingMode is
                // not called.
                MenuItem scalingItem = new MenuItem();
                if (fantMenuItem.IsChecked)
                {
                    scalingItem.Name = "miFantSet";
                    ApplyScalingMode(scalingItem, null);
                }
                else if (bilinearMenuItem.IsChecked)
                {
                    scalingItem.Name = "miFantSet";
                    ApplyScalingMode(scalingItem, null);
                }
                else if (nearestNeighborMenuItem.IsChecked)
                {
                    scalingItem.Name = "miFantSet";
                    ApplyScalingMode(scalingItem, null);
                }

                // Bookmark List Setting Menu
                StringCollection savedBookmarks = Roboreader.Properties.Settings.Default.scolBookmarks;
                if (savedBookmarks != null)
                    foreach (string line in savedBookmarks)
                    {
                        if (line != null)
                        {
                            // A saved bookmark is three fields split by the separator that
                            // SaveBookmarks writes: file name, entry index and page. A line that
                            // fails to parse is skipped, and the other bookmarks still load.
                            string[] fields = line.Split(new string[] { ResourceStrings.Get(1216874904) }, StringSplitOptions.None).ToArray();
                            try
                            {
                                Bookmark bookmark = new Bookmark(fields[0],
                                              Convert.ToInt32(fields[1]),
                                              Convert.ToInt32(fields[2]));
                                // The menu item is built and added before the bookmark joins the
                                // list; if building the menu item throws, neither is added.
                                bookmarksMenu.Items.Add(CreateBookmarkMenuItem(bookmark));
                                bookmarks.Add(bookmark);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads a picture file into a new MemoryStream that replaces the caller's stream and
        /// records its pixel size. For pictures large in pixels or bytes it also shows a reduced
        /// bitmap at once and sets displayScale. The writer lock on fileLock makes this exclusive
        /// with every other holder of the same lock.
        /// </summary>
        private void LoadImageFile(string sPath, ref Stream stream)
        {
            // A timeout of -1 waits without limit for the writer lock; the finally block releases
            // it on every return and on an exception.
            fileLock.AcquireWriterLock(-1);
            try
            {
                // The whole file is read before the old stream is disposed, so a read failure
                // leaves the caller's stream untouched.
                byte[] data = System.IO.File.ReadAllBytes(sPath);
                if (stream != null)
                {
                    stream.Dispose();
                }
                stream = new MemoryStream();
                stream.Write(data, 0, data.Length);
                stream.Position = 0;
                System.Drawing.Image image = null;
                try
                {
                    // System.Drawing is used here only to learn the size; the two false arguments
                    // skip embedded color management and full data validation. An unreadable
                    // picture is replaced in the caller's stream by the placeholder resource, and
                    // the placeholder's size is used instead.
                    image = System.Drawing.Image.FromStream(stream, false, false);
                }
                catch (Exception)
                {
                    stream = GetPlaceholderStream();
                    image = System.Drawing.Image.FromStream(stream, false, false);
                }
                imageHeight = image.Height;
                imageWidth = image.Width;
                long length = stream.Length;
                image.Dispose();
                stream.Position = 0;
                // Pictures under 750 pixels in both directions and under 512000 bytes return here
                // with the stream rewound and nothing shown by this method.
                if (imageHeight < 750 && imageWidth < 750 && length < 512000)
                {
                    return;
                }
                int iHeight = Convert.ToInt32(imageHeight);
                scaledBitmap = new BitmapImage();
                scaledBitmap.BeginInit();
                // Setting only one decode dimension keeps the aspect ratio, and the longer side is
                // limited to 400 pixels when it exceeds 400. A 1000 wide by 2000 high picture gets
                // DecodePixelHeight 400, and a 1000 by 1000 one gets DecodePixelWidth 400. A 350
                // by 350 file over 512000 bytes fails both tests and is decoded at its own height.
                if (imageHeight / imageWidth > 1 && imageHeight > 400)
                {
                    scaledBitmap.DecodePixelHeight = 400;
                }
                else if (imageWidth / imageHeight >= 1 && imageWidth > 400)
                {
                    scaledBitmap.DecodePixelWidth = 400;
                }
                else
                {
                    scaledBitmap.DecodePixelHeight = iHeight;
                }
                scaledBitmap.StreamSource = stream;
                scaledBitmap.EndInit();
                // Freezing makes the bitmap read-only, so threads other than the one that created
                // it can use it.
                if (scaledBitmap != null && !scaledBitmap.IsFrozen) scaledBitmap.Freeze();
                // With Stretch.Fill the image fills whatever size the layout gives displayImage,
                // so the reduced decode is drawn at the layout size rather than at its own pixel
                // size.
                displayImage.Stretch = Stretch.Fill;
                displayImage.Source = scaledBitmap;
                double dOverHeight = imageHeight - Convert.ToDouble(viewportGrid.ActualHeight);
                double dOverWidth = imageWidth - Convert.ToDouble(viewportGrid.ActualWidth);
                // displayScale stays 1 unless the picture overflows the viewport or zoom is on,
                // and full-size mode always keeps 1. Fit takes the smaller of the two
                // viewport-to-image ratios so the whole picture shows; the other mode takes the
                // larger ratio. For a 1000 by 600 viewport and a 2000 by 2000 picture the ratios
                // are 0.5 and 0.3, so fit gives 0.3 and the other mode 0.5.
                displayScale = 1;
                if (dOverHeight > 0 || dOverWidth > 0 || isZoom)
                {
                    if (!isFullSize)
                    {
                        if (isFitSet)
                        {
                            if (viewportGrid.ActualWidth / imageWidth > viewportGrid.ActualHeight / imageHeight)
                                displayScale = viewportGrid.ActualHeight / imageHeight;
                            else
                                displayScale = viewportGrid.ActualWidth / imageWidth;
                        }
                        else if (viewportGrid.ActualWidth / imageWidth < viewportGrid.ActualHeight / imageHeight)
                            displayScale = viewportGrid.ActualHeight / imageHeight;
                        else
                            displayScale = viewportGrid.ActualWidth / imageWidth;
                    }
                }
                UpdateImageLayout();
            }
            finally
            {
                fileLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Resets displayScale to 1, disposes currentStream and leaves it as an empty MemoryStream,
        /// sets isPlaceholder, and returns a new stream over the placeholder resource. Callers
        /// store the result, often back into currentStream, which replaces that empty stream.
        /// </summary>
        private Stream GetPlaceholderStream()
        {
            this.displayScale = 1;
            this.currentStream.Dispose();
            this.currentStream = new MemoryStream();
            this.isPlaceholder = true;
            return System.Windows.Application.GetResourceStream(new Uri(ResourceStrings.Get(1216876091))).Stream;
        }

        /// <summary>
        /// Decodes stream into currentBitmap and shows it in displayImage, then records its pixel
        /// size and sets displayScale with the same rule as LoadImageFile. It returns false for a
        /// null, unreadable or empty stream, for a decode failure, and for a stream that cannot
        /// seek after decoding, in which case the picture is already shown.
        /// </summary>
        private bool DisplayStream(bool bCheckSize, bool bSkipMeasure, ref Stream stream)
        {
            if (stream == null || !stream.CanRead || stream.Length == 0)
                return false;
            System.Drawing.Image image;
            // With bCheckSize, a picture whose pixel size differs from displayImage's current
            // rendered size returns true at once without being loaded; only a matching size goes
            // on to reload.
            if (bCheckSize)
            {
                if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
                image = System.Drawing.Image.FromStream(stream, false, false);
                if (displayImage.ActualHeight != image.Height || displayImage.ActualWidth != image.Width)
                {
                    image.Dispose();
                    return true;
                }
                image.Dispose();
            }
            if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
            try
            {
                currentBitmap = new BitmapImage();
                currentBitmap.BeginInit();
                currentBitmap.StreamSource = stream;
                // OnLoad decodes the whole picture during EndInit, so the bitmap no longer reads
                // from the stream afterwards.
                currentBitmap.CacheOption = BitmapCacheOption.OnLoad;
                currentBitmap.EndInit();
                displayImage.Stretch = Stretch.Fill;
                displayImage.Source = currentBitmap;
            }
            catch (Exception)
            {
                return false;
            }
            // With bSkipMeasure, imageWidth, imageHeight and displayScale keep their earlier
            // values.
            if (bSkipMeasure) return true;
            imageWidth = currentBitmap.PixelWidth;
            imageHeight = currentBitmap.PixelHeight;
            if (!stream.CanSeek) return false;
            stream.Seek(0, SeekOrigin.Begin);
            double dOverHeight = imageHeight - Convert.ToDouble(viewportGrid.ActualHeight);
            double dOverWidth = imageWidth - Convert.ToDouble(viewportGrid.ActualWidth);
            displayScale = 1;
            if (dOverHeight > 0 || dOverWidth > 0 || isZoom)
            {
                if (!isFullSize)
                {
                    if (isFitSet)
                    {
                        if (viewportGrid.ActualWidth / imageWidth > viewportGrid.ActualHeight / imageHeight)
                            displayScale = viewportGrid.ActualHeight / imageHeight;
                        else
                            displayScale = viewportGrid.ActualWidth / imageWidth;
                    }
                    else if (viewportGrid.ActualWidth / imageWidth < viewportGrid.ActualHeight / imageHeight)
                        displayScale = viewportGrid.ActualHeight / imageHeight;
                    else
                        displayScale = viewportGrid.ActualWidth / imageWidth;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills stream with the page of book reached after moving iStep pages, and returns whether
        /// a real page was produced. A plain file is read whole into a new MemoryStream unless
        /// bKeepStream keeps the current stream. An archive page is extracted and re-encoded in
        /// saveFormat. Failures put the placeholder in stream and return false.
        /// </summary>
        private bool ShowEntry(Book book, int iStep, ref Stream stream, bool bKeepName, bool bKeepStream)
        {
            bool bArchive = book.bArchive;
            if (bArchive)
            {
                // The page list is built once per book and remembered on it through bIndexed.
                if (!book.bIndexed)
                {
                    book.SetPageIndex(BuildPageIndex(book));
                    book.bIndexed = true;
                }
                // An archive with no pages returns false after stream gets the placeholder and
                // currentStream is passed to DisplayStream.
                if (book.iPageCount == 0)
                {
                    stream.Dispose();
                    stream = GetPlaceholderStream();
                    bool bShown = DisplayStream(false, false, ref currentStream);
                    if (!bShown)
                    {
                        statusText.Text = ResourceStrings.Get(1216872527);
                    }
                    return false;
                }
                // Pages are numbered from 1. On the first view a forward step counts from page 0
                // and a backward step from iPageCount + 1, so step 1 opens page 1 and step -1
                // opens the last page; a step of 0 keeps the stored iPage.
                if (book.bFirstView)
                {
                    if (iStep > 0) book.iPage = 0;
                    else if (iStep < 0) book.iPage = book.iPageCount + 1;
                    book.bFirstView = false;
                }
                book.iPage = book.iPage + iStep;
            }
            try
            {
                if (stream != null)
                {
                    // A plain file's stream is kept when bKeepStream is set and keep-in-memory is
                    // off; archives always get a new stream.
                    if (!bKeepStream || book.bArchive || keepInMemoryMenuItem.IsChecked)
                        stream.Dispose();
                }
                if (!bKeepStream || book.bArchive || keepInMemoryMenuItem.IsChecked)
                    stream = new MemoryStream();
                if (!bArchive)
                {
                    if (!bKeepStream || keepInMemoryMenuItem.IsChecked)
                    {
                        // The bytes are left with the position at the end; DisplayStream seeks to
                        // 0 before decoding.
                        byte[] data = System.IO.File.ReadAllBytes(book.sPath);
                        stream.Write(data, 0, data.Length);
                    }
                    isPlaceholder = false;
                    return true;
                }
                int iImage = 0;
                int iFile = 0;
                try
                {
                    using (SevenZip.SevenZipExtractor extractor = new SevenZip.SevenZipExtractor(book.sFilePath))
                    {
                        // alPages[iPage - 1] holds the page's ordinal among supported files, while
                        // ExtractFile needs its index among all archive entries, so both are
                        // counted. For entries readme.txt, a.jpg and b.jpg with only the pictures
                        // supported, an ordinal of 1 matches b.jpg at iImage 1, and file 2 is
                        // extracted.
                        foreach (SevenZip.ArchiveFileInfo info in extractor.ArchiveFileData)
                        {
                            if (IsSupportedFile(info.FileName, true))
                            {
                                if (iImage == book.alPages[book.iPage - 1])
                                {
                                    if (!bKeepName)
                                        book.sCurrentFile = System.IO.Path.GetFileName(info.FileName).ToString();
                                    Stream entryStream = new MemoryStream();
                                    extractor.ExtractFile(iFile, entryStream);
                                    // The entry is decoded with System.Drawing and saved again in
                                    // saveFormat, so stream holds the re-encoded page rather than
                                    // the archive's own bytes.
                                    System.Drawing.Image image = System.Drawing.Image.FromStream(entryStream);
                                    image.Save(stream, saveFormat);
                                    isPlaceholder = false;
                                    image.Dispose();
                                    entryStream.Close();
                                    return true;
                                }
                                iImage++;
                            }
                            iFile++;
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure while opening or extracting the archive also sets the current file
                    // name from a fixed resource string.
                    book.sCurrentFile = ResourceStrings.Get(1216876270);
                    stream.Dispose();
                    stream = GetPlaceholderStream();
                    return false;
                }
            }
            catch
            {
                stream.Dispose();
                stream = GetPlaceholderStream();
                return false;
            }
            // Reached when no supported entry has the wanted ordinal; stream is left as the new,
            // empty MemoryStream.
            return false;
        }

        /// <summary>
        /// Joins two page images side by side on one canvas as wide as both and as tall as the
        /// taller one, then replaces first with the result encoded in saveFormat; second is neither
        /// replaced nor disposed. For 800 by 1200 and 700 by 1000 pages the canvas is 1500 by 1200.
        /// Left to right puts first at x 0 and second at x 800; otherwise second sits at x 0 and
        /// first at x 700.
        /// </summary>
        private bool CombineSpreads(ref Stream first, int iFirstWidth, int iFirstHeight, ref Stream second, int iSecondWidth, int iSecondHeight, bool bLeftToRight)
        {
            if (first == null || !first.CanRead || first.Length == 0 || second == null || !second.CanRead || second.Length == 0)
                return false;
            int iHeight = 0;
            if (iFirstHeight > iSecondHeight) iHeight = iFirstHeight;
            else iHeight = iSecondHeight;
            System.Drawing.Bitmap combined = new System.Drawing.Bitmap(iFirstWidth + iSecondWidth, iHeight);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(combined);
            // These settings favour speed. Each picture is drawn into a rectangle of the size
            // passed in, so a size that differs from the picture's own stretches it.
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            // The finally block disposes the canvas and the graphics on every exit, including an
            // exception from Image.FromStream.
            try
            {
                if (bLeftToRight)
                {
                    System.Drawing.Rectangle firstRect = new System.Drawing.Rectangle(0, 0, iFirstWidth, iFirstHeight);
                    System.Drawing.Image firstImage = System.Drawing.Image.FromStream(first);
                    graphics.DrawImage(firstImage, firstRect);
                    firstImage.Dispose();
                    System.Drawing.Rectangle secondRect = new System.Drawing.Rectangle(iFirstWidth, 0, iSecondWidth, iSecondHeight);
                    System.Drawing.Image secondImage = System.Drawing.Image.FromStream(second);
                    graphics.DrawImage(secondImage, secondRect);
                    secondImage.Dispose();
                }
                else
                {
                    System.Drawing.Rectangle firstRect = new System.Drawing.Rectangle(iSecondWidth, 0, iFirstWidth, iFirstHeight);
                    System.Drawing.Image firstImage = System.Drawing.Image.FromStream(first);
                    graphics.DrawImage(firstImage, firstRect);
                    firstImage.Dispose();
                    System.Drawing.Rectangle secondRect = new System.Drawing.Rectangle(0, 0, iSecondWidth, iSecondHeight);
                    System.Drawing.Image secondImage = System.Drawing.Image.FromStream(second);
                    graphics.DrawImage(secondImage, secondRect);
                    secondImage.Dispose();
                }
                if (first != null) first.Dispose();
                first = new MemoryStream();
                combined.Save(first, saveFormat);
                isPlaceholder = false;
                return true;
            }
            finally
            {
                combined.Dispose();
                graphics.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the file details menu for book. Unless bDetailsOnly is set, it then stops the
        /// slideshow, empties bitmapCache and queues the loading of the picture or archive page on
        /// the dispatcher. It returns 0 at once when isReady is false or the book's file is
        /// missing, and shows the placeholder in the second case.
        /// </summary>
        private int OpenEntry(Book book, Book nextBook, int iStep, int iOffset, bool bDetailsOnly)
        {
            OpenEntryContext context = new OpenEntryContext();
            context.book = book;
            context.nextBook = nextBook;
            context.step = iStep;
            context.offset = iOffset;
            context.window = this;
            if (!isReady) return 0;
            isLoading = false;
            if (!System.IO.File.Exists(context.book.sFilePath))
            {
                if (currentStream != null) currentStream.Dispose();
                currentStream = GetPlaceholderStream();
                bool bShown = DisplayStream(false, false, ref currentStream);
                if (!bShown)
                {
                    statusText.Text = ResourceStrings.Get(1216872527);
                }
                return 0;
            }
            OpenEntryState state = new OpenEntryState();
            state.context = context;
            fileDetailsMenuItem.Items.Clear();

            MenuItem heading = new MenuItem();
            heading.Header = ResourceStrings.Get(1216876227);
            heading.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(ResourceStrings.Get(1216876238));
            heading.IsEnabled = false;
            heading.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
            heading.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(48, 48, 48));
            fileDetailsMenuItem.Items.Add(heading);

            // Age in whole days since dtAdded; Convert.ToInt32 rounds to the nearest integer with
            // halves going to the even one, so 2.6 days shows 3 and 2.5 shows 2.
            int iDays = Convert.ToInt32(DateTime.Now.Subtract(context.book.dtAdded).TotalDays);
            MenuItem age = new MenuItem();
            age.Header = ResourceStrings.Get(1216876249) + iDays.ToString() + ResourceStrings.Get(1216876202);
            age.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(ResourceStrings.Get(1216876214));
            age.IsEnabled = false;
            fileDetailsMenuItem.Items.Add(age);
            fileDetailsMenuItem.Items.Add(new Separator());

            if (context.book.alKeywords != null && context.book.alKeywords.Count > 0)
            {
                // Each id indexes keywords. An id outside that list throws; the filter is then
                // cleared, IndexKeywords rebuilds the index only while retryCount is below 1, and
                // no further keywords are listed.
                foreach (int tag in context.book.alKeywords)
                {
                    MenuItem keywordItem = new MenuItem();
                    ToolTip tip = new ToolTip();
                    try
                    {
                        keywordItem.Header = keywords[tag];
                        tip.Content = ResourceStrings.Get(1216876163) + keywords[tag] + ResourceStrings.Get(1216876183);
                    }
                    catch (Exception)
                    {
                        OnClearFilterClick(null, null);
                        if (retryCount < 1)
                        {
                            IndexKeywords();
                            retryCount++;
                        }
                        break;
                    }
                    keywordItem.Foreground = Brushes.Black;
                    keywordItem.ToolTip = tip;
                    keywordItem.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(ResourceStrings.Get(1216876214));
                    keywordItem.IsCheckable = true;
                    keywordItem.StaysOpenOnClick = true;
                    keywordItem.Click += new RoutedEventHandler(OnKeywordClick);
                    // The check mark copies that of the keyword menu item whose header has the
                    // same text.
                    for (int j = 0; j < keywordMenu.Items.Count; j++)
                    {
                        if (Convert.ToString(((MenuItem)keywordMenu.Items.GetItemAt(j)).Header) == keywords[tag])
                        {
                            keywordItem.IsChecked = ((MenuItem)keywordMenu.Items.GetItemAt(j)).IsChecked;
                            break;
                        }
                    }
                    // An item whose header is still null is not added to the menu.
                    if (keywordItem.Header != null)
                    {
                        fileDetailsMenuItem.Items.Add(keywordItem);
                    }
                    else
                    {
                        keywordItem.Header = ResourceStrings.Get(1216875847);
                        keywordItem.IsEnabled = false;
                    }
                }
            }
            else
            {
                MenuItem noKeywords = new MenuItem();
                noKeywords.Header = ResourceStrings.Get(1216875857);
                noKeywords.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(ResourceStrings.Get(1216876214));
                noKeywords.IsEnabled = false;
                fileDetailsMenuItem.Items.Add(noKeywords);
            }
            fileDetailsMenuItem.Header = context.book.sPath;
            // With bDetailsOnly only the menu is refreshed, and nothing is loaded or shown.
            if (bDetailsOnly) return 0;

            slideshowTimer.Stop();
            // Each cached bitmap's source stream is released before the cache is emptied, so no
            // stream from the previous book stays open.
            for (int k = 0; k < bitmapCache.Count; k++)
            {
                bitmapCache[k].StreamSource.Dispose();
                bitmapCache[k].StreamSource.Close();
            }
            bitmapCache.Clear();
            isLoading = true;
            UpdateStatus(null);
            // A plain file that is not kept in memory is read and scaled here on the calling
            // thread; archives are left to DisplayArchivePage. A plain file with keep-in-memory on
            // takes neither branch.
            if (!context.book.bArchive && !keepInMemoryMenuItem.IsChecked)
            {
                LoadImageFile(context.book.sFilePath, ref currentStream);
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(DisplayLoadedImage));
            }
            else if (context.book.bArchive)
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Action(DisplayArchivePage));
            }
            state.result = 0;
            // BeginInvoke only queues state.Run at Render priority, and the Send-priority calls
            // queued above are dispatched before it because Send outranks Render.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Render, new System.Action(state.Run));
            return state.result;
        }

        #region System Integration

        /// <summary>
        /// Win32 SystemParametersInfo from user32.dll; CharSet.Auto marshals pvParam as a Unicode
        /// string on Windows NT-based systems, and a nonzero result means success.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", CharSet = CharSet.Auto)]
        private static extern int SystemParametersInfo(int uiAction, int uiParam, string pvParam, int fWinIni);

        #endregion
    }
}
