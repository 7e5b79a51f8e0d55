/*
 * Manages the reader window's bookmarks, its keyword filter menus, its status menu item, and the
 * wiring of named markup elements to fields and event handlers. Bookmarks are kept both in the
 * bookmarks list and as items under bookmarksMenu. Adding or removing one updates both, then
 * SaveBookmarks writes the whole list to application settings and messageTextBox reports the
 * result. Opening the filter submenu runs OnBookRevisionChanged: when the entries revision has
 * moved, it reloads Entries under fileLock, stops the scan and worker threads and starts a new
 * scan. RebuildKeywordMenus fills the three keyword menus from keywords and
 * distinctKeywordIndexes, reopens the current entry and collapses the status item that
 * ShowStatusPanel shows.
 */
namespace Roboreader
{
    public sealed partial class Window1 : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Writes every bookmark as one delimited string into a StringCollection and stores that
        /// collection as the whole "scolBookmarks" setting, replacing what was saved before. It
        /// returns true when the settings were assigned and saved, and false if either step threw.
        /// An empty bookmarks list saves an empty collection, which clears the stored bookmarks.
        /// </summary>
        public bool SaveBookmarks()
        {
            System.Collections.Specialized.StringCollection stringCollection = new System.Collections.Specialized.StringCollection();
            foreach (Bookmark bookmark in this.bookmarks)
            {
                // The same resource key supplies both separators, so each line has three fields in
                // a fixed order. For example, a bookmark for "a.cbz" with entry index 3 on page 12
                // becomes "a.cbz", separator, "3", separator, "12". Code that reads these lines
                // back has to split on that separator and expect this order.
                stringCollection.Add(bookmark.GetFileName() + ResourceStrings.Get(1216874904) + bookmark.GetEntryIndex() + ResourceStrings.Get(1216874904) + bookmark.GetPage());
            }
            // Only the settings assignment and Save are guarded here. An exception thrown while
            // building the strings above escapes to the caller instead of becoming a false return.
            try
            {
                Roboreader.Properties.Settings.Default["scolBookmarks"] = stringCollection;
                Roboreader.Properties.Settings.Default.Save();
            }
            catch (System.Exception)
            {
                // Every exception is reported as a plain false, and the callers turn that into a
                // failure message. The in-memory list and the menu are not rolled back.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Jumps to a bookmarked position. The Bookmark object is carried in the clicked MenuItem's
        /// Tag, presumably set when CreateBookmarkMenuItem builds the item.
        /// </summary>
        private void OnBookmarkMenuItemClick(object sender, System.Windows.RoutedEventArgs args)
        {
            // Ignores clicks from anything other than a MenuItem whose Tag holds a Bookmark, so a
            // stray or untagged item does nothing.
            if (!(sender is System.Windows.Controls.MenuItem) || (sender as System.Windows.Controls.MenuItem).Tag == null || !((sender as System.Windows.Controls.MenuItem).Tag is Bookmark))
                return;
            Bookmark bookmark = (sender as System.Windows.Controls.MenuItem).Tag as Bookmark;
            // GoToPage is called only when the page actually differs, which avoids a redundant
            // page change when the reader is already on the bookmarked page.
            if (this.GetCurrentPage() != bookmark.GetPage())
                this.GoToPage(bookmark.GetPage());
            // The page is set before the file is opened at the stored entry index.
            this.OpenFileAtEntry(bookmark.GetFileName(), bookmark.GetEntryIndex());
        }
        
        /// <summary>
        /// Deletes a bookmark. The Button's Tag carries the Bookmark to remove, and non-Button
        /// senders and untagged buttons are ignored.
        /// </summary>
        private void OnRemoveBookmarkClick(object sender, System.Windows.RoutedEventArgs args) {
            if (!(sender is System.Windows.Controls.Button) || (sender as System.Windows.Controls.Button).Tag == null || !((sender as System.Windows.Controls.Button).Tag is Bookmark))
                return;
            Bookmark bookmark = (sender as System.Windows.Controls.Button).Tag as Bookmark;
            // The bookmark's own MenuItem is removed from the menu, then the object is removed
            // from the list. Both removals are needed so the menu and the saved list stay matched.
            this.bookmarksMenu.Items.Remove(bookmark.MenuItem);
            this.bookmarks.Remove(bookmark);
            // The whole remaining list is rewritten to settings, not just the removed entry. The
            // success and failure messages use different resource keys, and the failure key is
            // shared with the add handler.
            if (this.SaveBookmarks())
            {
                // Setting Text to empty first means the property really changes even when the new
                // message equals the one already shown.
                this.messageTextBox.Text = string.Empty;
                this.messageTextBox.Text = ResourceStrings.Get(1216874592);
            }
            else
            {
                this.messageTextBox.Text = string.Empty;
                this.messageTextBox.Text = ResourceStrings.Get(1216874606);
            }
        }

        /// <summary>
        /// Creates a bookmark at the current file, entry and page. It shows it in the menu, adds it
        /// to the list, and then persists the full list.
        /// </summary>
        private void OnAddBookmarkClick(object sender, System.Windows.RoutedEventArgs args)
        {
            // The entry index is recorded only for archives; plain files always store 0. The
            // current page comes from GetCurrentPage. This line assumes currentEntryIndex is a
            // valid index into Entries.
            Bookmark bookmark = new Bookmark(this.Entries[this.currentEntryIndex].GetFileName(), !this.Entries[this.currentEntryIndex].IsArchive() ? 0 : this.Entries[this.currentEntryIndex].EntryIndex, this.GetCurrentPage());
            // The menu item is added before the save is attempted. If saving fails, the bookmark
            // still shows in the menu and stays in memory until the next successful save or
            // restart.
            this.bookmarksMenu.Items.Add(this.CreateBookmarkMenuItem(bookmark));
            this.bookmarks.Add(bookmark);
            // On success the method returns early, so the failure message below only runs when
            // SaveBookmarks returned false.
            if (this.SaveBookmarks())
            {
                this.messageTextBox.Text = string.Empty;
                this.messageTextBox.Text = ResourceStrings.Get(1216874619);
                return;
            }
            // The failure message uses the same resource key as the removal handler's failure
            // message.
            this.messageTextBox.Text = string.Empty;
            this.messageTextBox.Text = ResourceStrings.Get(1216874606);
        }

        /// <summary>
        /// Runs when the filter submenu opens, as wired in Connect. It does nothing unless the
        /// entries revision differs from the revision the keyword menus were last built for.
        /// </summary>
        private void OnBookRevisionChanged(object sender, System.Windows.RoutedEventArgs args)
        {
            System.Collections.Generic.List<Book> list = null;
            // The revisions differ only after Entries has changed since the last rebuild.
            // Reopening the submenu without such a change skips all the work below.
            if (this.entriesRevision != this.keywordMenuRevision)
            {
                // The revision is recorded at the start, so a second open during the reload does
                // not trigger another reload.
                this.keywordMenuRevision = this.entriesRevision;
                // The three keyword menus are emptied here. A later rebuild repopulates them once
                // the new scan has gathered keywords.
                if (this.keywordMenu2.Items.Count > 0)
                    this.keywordMenu2.Items.Clear();
                if (this.keywordMenu.Items.Count > 0)
                    this.keywordMenu.Items.Clear();
                if (this.keywordMenu3.Items.Count > 0)
                    this.keywordMenu3.Items.Clear();
                // Takes the writer side of fileLock with no timeout (-1 waits forever). Readers
                // holding the lock are therefore excluded for the whole reload and thread restart,
                // and the lock is released in the finally below.
                this.fileLock.AcquireWriterLock(-1);
                try
                {
                    bool lockTaken = false;
                    try
                    {
                        // The old list is kept in a local because this.Entries is replaced inside
                        // the locked region. Monitor.Exit must release the same object that
                        // Monitor.Enter locked, not the new list.
                        System.Collections.Generic.List<Book> entries = this.Entries;
                        list = entries;
                        // Locking the old list makes code that synchronizes on Entries wait until
                        // the replacement has been assigned.
                        System.Threading.Monitor.Enter(entries, ref lockTaken);
                        this.Entries = this.LoadEntries();
                    }
                    finally
                    {
                        // lockTaken is true only if Enter succeeded, so Exit is never called for a
                        // lock that was not acquired.
                        if (lockTaken)
                            System.Threading.Monitor.Exit(list);
                    }
                    // Setting stopWorkers asks the running threads to finish. Each thread then
                    // gets up to 3000 ms to exit on its own before it is aborted.
                    this.stopWorkers = true;
                    bool scanStopped = true;
                    // Join returns false if the thread is still running after 3000 ms. A null
                    // thread counts as already stopped.
                    if (this.scanThread != null)
                        scanStopped = this.scanThread.Join(3000);
                    if (!scanStopped)
                        this.scanThread.Abort();
                    bool workerStopped = true;
                    if (this.workerThread != null)
                        workerStopped = this.workerThread.Join(3000);
                    if (!workerStopped)
                        this.workerThread.Abort();
                    // The log stream and writer are closed and cleared only after both threads
                    // have been stopped or aborted, so neither thread is still writing to them.
                    if (this.logStream != null)
                        this.logStream.Close();
                    if (this.logWriter != null)
                        this.logWriter.Close();
                    this.logStream = null;
                    this.logWriter = null;
                    // stopWorkers is reset before the new scan thread starts. Otherwise the new
                    // thread would see the stop request and end at once.
                    this.stopWorkers = false;
                    // Only a new scan thread is started here. The worker thread stopped above is
                    // not restarted by this method.
                    this.scanThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ScanEntries));
                    this.scanThread.Start();
                }
                finally
                {
                    // The writer lock is released even if loading entries or stopping the threads
                    // throws.
                    this.fileLock.ReleaseWriterLock();
                }
            }
        }

        /// <summary>
        /// Loads the window's markup once. The _contentLoaded flag makes any later call a no-op.
        /// LoadComponent parses the relative resource given by the resource string and calls
        /// Connect for each named or event-bearing element.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
                return;
            this._contentLoaded = true;
            System.Uri resourceLocator = new System.Uri(ResourceStrings.Get(1216874568), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        /// <summary>
        /// Called once per connected element while the markup loads. connectionId selects which
        /// field receives the element and which handlers are attached to it, so the numbering has
        /// to match the markup. An id outside 1 to 124 only sets _contentLoaded.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
                // Id 1 is the window itself. All window-level input, drag-drop, state, size and
                // closing events are attached here.
                case 1:
                    ((Window1)target).Loaded += new System.Windows.RoutedEventHandler(this.OnWindowLoaded);
                    ((Window1)target).MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.Window_MouseWheel);
                    ((Window1)target).MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.Window_MouseDoubleClick);
                    ((Window1)target).KeyDown += new System.Windows.Input.KeyEventHandler(this.Window_KeyDown);
                    ((Window1)target).KeyUp += new System.Windows.Input.KeyEventHandler(this.Window_KeyUp);
                    ((Window1)target).Drop += new System.Windows.DragEventHandler(this.Window_Drop);
                    ((Window1)target).StateChanged += new System.EventHandler(this.Window_StateChanged);
                    ((Window1)target).SizeChanged += new System.Windows.SizeChangedEventHandler(this.Window_SizeChanged);
                    ((Window1)target).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                    break;
                case 2:
                    this.viewportGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 3:
                    this.contentGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 4:
                    this.imageGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 5:
                    this.backgroundRectangle = (System.Windows.Shapes.Rectangle)target;
                    break;
                case 6:
                    this.imageCanvas = (System.Windows.Controls.Canvas)target;
                    break;
                case 7:
                    this.statusGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 8:
                    this.messageTextBox = (System.Windows.Controls.TextBox)target;
                    break;
                case 9:
                    this.statusRectangle = (System.Windows.Shapes.Rectangle)target;
                    break;
                case 10:
                    this.statusText = (System.Windows.Controls.TextBox)target;
                    // statusText handles mouse down and up separately, so a press and release on
                    // it can be treated as one action.
                    this.statusText.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnStatusTextMouseDown);
                    this.statusText.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnStatusTextMouseUp);
                    break;
                case 11:
                    this.transparentGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 12:
                    this.customChromeButton1 = (System.Windows.Shapes.Rectangle)target;
                    // The custom and standard chrome buttons share handlers: button 1 of each
                    // style uses OnChromeButton1MouseUp and button 2 uses OnChromeButton2MouseUp.
                    // Both chrome styles therefore behave the same.
                    this.customChromeButton1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButtonMouseDown);
                    this.customChromeButton1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButton1MouseUp);
                    break;
                case 13:
                    this.customChromeButton2 = (System.Windows.Shapes.Rectangle)target;
                    this.customChromeButton2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButtonMouseDown);
                    this.customChromeButton2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButton2MouseUp);
                    break;
                case 14:
                    this.customChromeIcon1 = (System.Windows.Controls.Canvas)target;
                    break;
                case 15:
                    this.customChromeIcon1Line1 = (System.Windows.Shapes.Line)target;
                    break;
                case 16:
                    this.customChromeIcon1Line2 = (System.Windows.Shapes.Line)target;
                    break;
                case 17:
                    this.customChromeIcon1Line3 = (System.Windows.Shapes.Line)target;
                    break;
                case 18:
                    this.customChromeIcon1Line4 = (System.Windows.Shapes.Line)target;
                    break;
                case 19:
                    this.customChromeIcon2 = (System.Windows.Controls.Canvas)target;
                    break;
                case 20:
                    this.customChromeIcon2Line1 = (System.Windows.Shapes.Line)target;
                    break;
                case 21:
                    this.customChromeIcon2Line2 = (System.Windows.Shapes.Line)target;
                    break;
                case 22:
                    this.customChromeIcon2Line3 = (System.Windows.Shapes.Line)target;
                    break;
                case 23:
                    this.customChromeIcon2Line4 = (System.Windows.Shapes.Line)target;
                    break;
                case 24:
                    this.customChromeIcon2Line5 = (System.Windows.Shapes.Line)target;
                    break;
                case 25:
                    this.customChromeIcon2Line6 = (System.Windows.Shapes.Line)target;
                    break;
                case 26:
                    this.customChromeIcon2Line7 = (System.Windows.Shapes.Line)target;
                    break;
                case 27:
                    this.customChromeIcon2Line8 = (System.Windows.Shapes.Line)target;
                    break;
                case 28:
                    this.displayImage = (System.Windows.Controls.Image)target;
                    break;
                case 29:
                    this.overlayRectangle = (System.Windows.Shapes.Rectangle)target;
                    break;
                case 30:
                    this.backdropRectangle = (System.Windows.Shapes.Rectangle)target;
                    // backdropRectangle is the only element here that reacts to visibility changes
                    // rather than input.
                    this.backdropRectangle.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(this.OnBackdropVisibleChanged);
                    break;
                case 31:
                    this.standardChromeGrid = (System.Windows.Controls.Grid)target;
                    break;
                case 32:
                    this.standardChromeButton1 = (System.Windows.Shapes.Rectangle)target;
                    this.standardChromeButton1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButtonMouseDown);
                    this.standardChromeButton1.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButton1MouseUp);
                    break;
                case 33:
                    this.standardChromeButton2 = (System.Windows.Shapes.Rectangle)target;
                    this.standardChromeButton2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButtonMouseDown);
                    this.standardChromeButton2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnChromeButton2MouseUp);
                    break;
                case 34:
                    this.standardChromeIcon1 = (System.Windows.Controls.Canvas)target;
                    break;
                case 35:
                    this.standardChromeIcon1Line1 = (System.Windows.Shapes.Line)target;
                    break;
                case 36:
                    this.standardChromeIcon1Line2 = (System.Windows.Shapes.Line)target;
                    break;
                case 37:
                    this.standardChromeIcon1Line3 = (System.Windows.Shapes.Line)target;
                    break;
                case 38:
                    this.standardChromeIcon1Line4 = (System.Windows.Shapes.Line)target;
                    break;
                case 39:
                    this.standardChromeIcon2 = (System.Windows.Controls.Canvas)target;
                    break;
                case 40:
                    this.standardChromeIcon2Line1 = (System.Windows.Shapes.Line)target;
                    break;
                case 41:
                    this.standardChromeIcon2Line2 = (System.Windows.Shapes.Line)target;
                    break;
                case 42:
                    this.standardChromeIcon2Line3 = (System.Windows.Shapes.Line)target;
                    break;
                case 43:
                    this.standardChromeIcon2Line4 = (System.Windows.Shapes.Line)target;
                    break;
                case 44:
                    this.standardChromeIcon2Line5 = (System.Windows.Shapes.Line)target;
                    break;
                case 45:
                    this.standardChromeIcon2Line6 = (System.Windows.Shapes.Line)target;
                    break;
                case 46:
                    this.standardChromeIcon2Line7 = (System.Windows.Shapes.Line)target;
                    break;
                case 47:
                    this.standardChromeIcon2Line8 = (System.Windows.Shapes.Line)target;
                    break;
                case 48:
                    this.titleRectangle = (System.Windows.Shapes.Rectangle)target;
                    break;
                case 49:
                    this.titleTextBox = (System.Windows.Controls.TextBox)target;
                    break;
                case 50:
                    this.popup1 = (System.Windows.Controls.Primitives.Popup)target;
                    break;
                // Cases 51, 53, 56 and 58 are unnamed background rectangles of the popups. Each
                // sends both mouse down and up to one handler and is not stored in a field.
                case 51:
                    ((System.Windows.Shapes.Rectangle)target).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    ((System.Windows.Shapes.Rectangle)target).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    break;
                case 52:
                    this.popup2 = (System.Windows.Controls.Primitives.Popup)target;
                    break;
                case 53:
                    ((System.Windows.Shapes.Rectangle)target).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    ((System.Windows.Shapes.Rectangle)target).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    break;
                case 54:
                    this.popup2TextBox = (System.Windows.Controls.TextBox)target;
                    // popup2TextBox and inputTextBox react on KeyUp, so the handlers see the text
                    // after the key has been applied.
                    this.popup2TextBox.KeyUp += new System.Windows.Input.KeyEventHandler(this.OnPopup2TextBoxKeyUp);
                    break;
                case 55:
                    this.popup3 = (System.Windows.Controls.Primitives.Popup)target;
                    break;
                case 56:
                    ((System.Windows.Shapes.Rectangle)target).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    ((System.Windows.Shapes.Rectangle)target).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    break;
                case 57:
                    this.popup4 = (System.Windows.Controls.Primitives.Popup)target;
                    // popup4 handles move, left-down and left-up, the three events needed to
                    // follow a drag across it.
                    this.popup4.MouseMove += new System.Windows.Input.MouseEventHandler(this.OnPopup4MouseMove);
                    this.popup4.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPopup4MouseLeftButtonDown);
                    this.popup4.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPopup4MouseLeftButtonUp);
                    break;
                case 58:
                    ((System.Windows.Shapes.Rectangle)target).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    ((System.Windows.Shapes.Rectangle)target).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OnPopupBackgroundMouseButton);
                    break;
                case 59:
                    this.infoTextBox = (System.Windows.Controls.TextBox)target;
                    break;
                case 60:
                    this.inputTextBox = (System.Windows.Controls.TextBox)target;
                    this.inputTextBox.KeyUp += new System.Windows.Input.KeyEventHandler(this.OnInputTextBoxKeyUp);
                    break;
                case 61:
                    this.detailsTextBox = (System.Windows.Controls.TextBox)target;
                    break;
                case 62:
                    this.mainContextMenu = (System.Windows.Controls.ContextMenu)target;
                    // mainContextMenu's Opened, Closed and KeyDown handlers let the window act on
                    // the menu's lifetime and on keys pressed while it is open.
                    this.mainContextMenu.Opened += new System.Windows.RoutedEventHandler(this.OnContextMenuOpened);
                    this.mainContextMenu.Closed += new System.Windows.RoutedEventHandler(this.OnContextMenuClosed);
                    this.mainContextMenu.KeyDown += new System.Windows.Input.KeyEventHandler(this.OnContextMenuKeyDown);
                    break;
                case 63:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(this.OnCommandMenuItemClick);
                    break;
                case 64:
                    this.contextMenuTitle = (System.Windows.Controls.TextBlock)target;
                    break;
                case 65:
                    this.contextMenuItem1 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem1.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 66:
                    this.bookmarksMenu = (System.Windows.Controls.MenuItem)target;
                    break;
                case 67:
                    this.addBookmarkMenuItem = (System.Windows.Controls.MenuItem)target;
                    // The add-bookmark item is wired to OnAddBookmarkClick. Items for individual
                    // bookmarks are not declared in the markup; they are added at run time under
                    // bookmarksMenu.
                    this.addBookmarkMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnAddBookmarkClick);
                    break;
                case 68:
                    this.contextMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem2.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 69:
                    this.contextMenuItem3 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem3.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 70:
                    this.contextMenuItem4 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem4.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 71:
                    this.contextMenuItem5 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem5.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 72:
                    this.contextMenuItem6 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem6.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 73:
                    this.contextMenuItem7 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem7.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 74:
                    this.contextMenuItem8 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem8.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 75:
                    this.bicubicMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.bicubicMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 76:
                    this.bicubicHybridMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.bicubicHybridMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 77:
                    this.bilinearMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.bilinearMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 78:
                    this.fantMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.fantMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 79:
                    this.nearestNeighborMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.nearestNeighborMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 80:
                    this.fitMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.fitMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 81:
                    this.fitZoomMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.fitZoomMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 82:
                    this.zoomMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.zoomMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 83:
                    this.fullSizeMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.fullSizeMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 84:
                    this.customChromeMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.customChromeMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 85:
                    this.browseZipMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.browseZipMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 86:
                    this.snapToMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.snapToMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 87:
                    this.topCenterMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.topCenterMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 88:
                    this.autoCenterMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.autoCenterMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 89:
                    this.submenu1 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 90:
                    this.keepInMemoryMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.keepInMemoryMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 91:
                    this.dualPageMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.dualPageMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 92:
                    this.singlePageMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.singlePageMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 93:
                    this.filterMenu = (System.Windows.Controls.MenuItem)target;
                    // Opening the filter submenu, not clicking it, triggers OnBookRevisionChanged.
                    // Keyword menus are therefore refreshed lazily, at the moment the user is
                    // about to see them.
                    this.filterMenu.SubmenuOpened += new System.Windows.RoutedEventHandler(this.OnBookRevisionChanged);
                    break;
                case 94:
                    this.fileDetailsMenuItem = (System.Windows.Controls.MenuItem)target;
                    break;
                case 95:
                    this.submenu2 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 96:
                    this.contextMenuItem9 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem9.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 97:
                    this.contextMenuItem10 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem10.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 98:
                    this.contextMenuItem11 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem11.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 99:
                    this.contextMenuItem12 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem12.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 100:
                    this.contextMenuItem13 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem13.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 101:
                    this.contextMenuItem14 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem14.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 102:
                    this.contextMenuItem15 = (System.Windows.Controls.MenuItem)target;
                    this.contextMenuItem15.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 103:
                    this.statusMenuItem = (System.Windows.Controls.MenuItem)target;
                    break;
                case 104:
                    this.filterTipMenuItem1 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 105:
                    this.keywordMenu = (System.Windows.Controls.MenuItem)target;
                    // Each keyword menu has its own Click handler but shares
                    // OnKeywordMenuMouseEnter. Those same Click handlers are attached to the
                    // matching child items created in RebuildKeywordMenus.
                    this.keywordMenu.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenuClick);
                    this.keywordMenu.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnKeywordMenuMouseEnter);
                    break;
                case 106:
                    this.filterTipMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 107:
                    this.keywordMenu2 = (System.Windows.Controls.MenuItem)target;
                    this.keywordMenu2.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenu2Click);
                    this.keywordMenu2.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnKeywordMenuMouseEnter);
                    break;
                case 108:
                    this.filterTipMenuItem3 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 109:
                    this.keywordMenu3 = (System.Windows.Controls.MenuItem)target;
                    this.keywordMenu3.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenu3Click);
                    this.keywordMenu3.MouseEnter += new System.Windows.Input.MouseEventHandler(this.OnKeywordMenuMouseEnter);
                    break;
                case 110:
                    this.filterTipMenuItem4 = (System.Windows.Controls.MenuItem)target;
                    break;
                case 111:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(this.OnFilterCommand1Click);
                    break;
                case 112:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(this.OnFilterCommand2Click);
                    break;
                case 113:
                    this.windowMenuItem1 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem1.Click += new System.Windows.RoutedEventHandler(this.OnCommandMenuItemClick);
                    break;
                case 114:
                    this.windowMenuItem2 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem2.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 115:
                    this.windowMenuItem3 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem3.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 116:
                    this.windowMenuItem4 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem4.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 117:
                    this.maximizedMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.maximizedMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 118:
                    this.windowMenuItem5 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem5.Click += new System.Windows.RoutedEventHandler(this.OnCommandMenuItemClick);
                    break;
                case 119:
                    this.windowMenuItem6 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem6.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 120:
                    this.windowMenuItem7 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem7.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 121:
                    this.restoreSizeMenuItem = (System.Windows.Controls.MenuItem)target;
                    this.restoreSizeMenuItem.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 122:
                    this.windowMenuItem8 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem8.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 123:
                    this.windowMenuItem9 = (System.Windows.Controls.MenuItem)target;
                    this.windowMenuItem9.Click += new System.Windows.RoutedEventHandler(this.OnMenuItemClick);
                    break;
                case 124:
                    ((System.Windows.Controls.MenuItem)target).Click += new System.Windows.RoutedEventHandler(this.OnExtraMenuItemClick);
                    break;
                // An unknown id marks the content as loaded instead of throwing.
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        /// <summary>
        /// Rewrites the data file in the log folder with every byte XORed against a sequence from
        /// GetKeyByte. The result goes to a temporary file, which then replaces the original. If
        /// the data file does not exist, the method returns without doing anything, and any
        /// exception is swallowed.
        /// </summary>
        private void XorDataFile()
        {
            // Both paths are built by plain string concatenation with logFolder, so logFolder must
            // already end with a path separator for these to land inside it.
            string tempPath = this.logFolder + ResourceStrings.Get(1216874537);
            string dataPath = this.logFolder + ResourceStrings.Get(1216876429);
            // A missing data file is a normal case, and the method returns before any temporary
            // file is created.
            if (!System.IO.File.Exists(dataPath))
                return;
            try
            {
                // FileMode.Create truncates any temporary file left behind by an earlier run that
                // could not complete the swap.
                using (System.IO.FileStream tempStream = new System.IO.FileStream(tempPath, System.IO.FileMode.Create))
                {
                    using (System.IO.FileStream dataStream = new System.IO.FileStream(dataPath, System.IO.FileMode.Open))
                    {
                        using (System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(tempStream, System.Text.Encoding.UTF8))
                        {
                            using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(dataStream, System.Text.Encoding.UTF8))
                            {
                                // GetKeyByte is called once with true before any data is read and
                                // then with false for each byte. XOR with the same key byte twice
                                // gives back the original, so running the pass again with the same
                                // key sequence restores the file.
                                this.GetKeyByte(true);
                                // The loop reads exactly Length bytes one at a time. An empty file
                                // produces an empty temporary file.
                                while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                                {
                                    byte num = binaryReader.ReadByte();
                                    // XOR of two bytes always fits in 0 to 255, so ToByte cannot
                                    // overflow. For example, 200 XOR 55 = 255.
                                    num = System.Convert.ToByte(num ^ this.GetKeyByte(false));
                                    binaryWriter.Write(num);
                                }
                                binaryReader.Close();
                            }
                            // BinaryWriter.Close flushes and closes tempStream, and the earlier
                            // BinaryReader.Close did the same for dataStream. Both files are
                            // closed here, before the delete and move below.
                            binaryWriter.Close();
                            // The original is deleted only if IsFileLocked reports it free.
                            // Otherwise it stays in place and the check below stops the swap.
                            if (System.IO.File.Exists(dataPath) && !this.IsFileLocked(new System.IO.FileInfo(dataPath)))
                                System.IO.File.Delete(dataPath);
                            // The swap needs the original gone and the temporary file present. In
                            // any other state the temporary file is left as it is.
                            if (System.IO.File.Exists(dataPath) || !System.IO.File.Exists(tempPath))
                                return;
                            // The processed bytes take over the original file name.
                            System.IO.File.Move(tempPath, dataPath);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Shows the status item in the menu and runs the first filter command. RebuildKeywordMenus
        /// collapses the item again when it finishes.
        /// </summary>
        private void ShowStatusPanel()
        {
            // The handler is invoked with null sender and null args, so OnFilterCommand1Click must
            // not depend on either.
            this.OnFilterCommand1Click(null, null);
            this.statusMenuItem.Visibility = System.Windows.Visibility.Visible;
            // File details stay disabled while the status panel shows. RebuildKeywordMenus
            // enables them again when it finishes.
            this.fileDetailsMenuItem.IsEnabled = false;
        }

        /// <summary>
        /// Hidden keeps the item's layout space in the menu, unlike the Collapsed state used below.
        /// </summary>
        private void HideStatusPanel()
        {
            this.statusMenuItem.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Collapsed removes the item from the menu layout entirely.
        /// </summary>
        private void CollapseStatusPanel()
        {
            this.statusMenuItem.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the same Collapsed state as CollapseStatusPanel.
        /// </summary>
        private void CollapseStatusPanelDeferred()
        {
            this.statusMenuItem.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the three keyword menus from keywords and distinctKeywordIndexes, then reopens
        /// the current entry. It ends by enabling file details and collapsing the status item.
        /// </summary>
        private void RebuildKeywordMenus()
        {
            // Old children are removed first, so each rebuild starts from empty menus.
            if (this.keywordMenu2.Items.Count > 0)
                this.keywordMenu2.Items.Clear();
            if (this.keywordMenu.Items.Count > 0)
                this.keywordMenu.Items.Clear();
            if (this.keywordMenu3.Items.Count > 0)
                this.keywordMenu3.Items.Clear();
            // The menus are enabled when there is at least one distinct keyword index. If the
            // guard below rejects the data, the menus can end up enabled but with no items.
            if (this.distinctKeywordIndexes.Count > 0)
            {
                this.keywordMenu2.IsEnabled = true;
                this.keywordMenu.IsEnabled = true;
                this.keywordMenu3.IsEnabled = true;
            }
            else
            {
                this.keywordMenu2.IsEnabled = false;
                this.keywordMenu.IsEnabled = false;
                this.keywordMenu3.IsEnabled = false;
            }
            System.Collections.Generic.List<string> stringList = new System.Collections.Generic.List<string>();
            // Titles are built only when there are keywords and no more distinct indexes than
            // keywords. Indexes past the end of keywords are skipped one by one.
            if (this.keywords != null && this.distinctKeywordIndexes != null && (this.keywords.Count > 0 && this.distinctKeywordIndexes.Count <= this.keywords.Count))
            {
                foreach (int index in this.distinctKeywordIndexes)
                {
                    if (index < this.keywords.Count)
                    {
                        // Title-casing merges keywords that differ only in case. For example,
                        // "space opera" and "Space opera" both become "Space Opera", and the
                        // Contains check keeps only one.
                        string title = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(this.keywords[index]);
                        if (!stringList.Contains(title))
                            stringList.Add(title);
                    }
                }
            }
            // TitleComparer sets the order, and the three menus share it because they are filled
            // from this one list.
            stringList.Sort(new TitleComparer());
            foreach (string str in stringList)
            {
                // Three separate MenuItem objects are created per title, because a WPF element can
                // have only one parent and each menu needs its own copy.
                System.Windows.Controls.MenuItem menuItem1 = new System.Windows.Controls.MenuItem();
                System.Windows.Controls.MenuItem menuItem2 = new System.Windows.Controls.MenuItem();
                System.Windows.Controls.MenuItem menuItem3 = new System.Windows.Controls.MenuItem();
                menuItem1.Header = str;
                menuItem2.Header = str;
                menuItem3.Header = str;
                menuItem1.IsCheckable = true;
                menuItem2.IsCheckable = true;
                menuItem3.IsCheckable = true;
                // StaysOpenOnClick keeps the menu open, so several keywords can be checked in one
                // visit.
                menuItem1.StaysOpenOnClick = true;
                menuItem3.StaysOpenOnClick = true;
                menuItem2.StaysOpenOnClick = true;
                // Each child gets the same Click handler as its parent menu in Connect: the
                // keywordMenu2 children use OnKeywordMenu2Click, and so on.
                menuItem1.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenu2Click);
                menuItem2.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenuClick);
                menuItem3.Click += new System.Windows.RoutedEventHandler(this.OnKeywordMenu3Click);
                this.keywordMenu2.Items.Add(menuItem1);
                this.keywordMenu.Items.Add(menuItem2);
                this.keywordMenu3.Items.Add(menuItem3);
            }
            // The current entry is reopened only when Entries has items, presumably so the display
            // reflects the new keyword menus. The true flag is passed on to OpenEntry.
            if (this.Entries != null && this.Entries.Count > 0)
                this.OpenEntry(this.Entries[this.currentEntryIndex], null, 0, 0, true);
            // This completes the pairing with ShowStatusPanel: file details are enabled again, and
            // the status item is collapsed rather than hidden, so it takes no space.
            this.fileDetailsMenuItem.IsEnabled = true;
            this.statusMenuItem.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
