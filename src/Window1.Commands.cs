/*
 * Handles the main window's commands. Menu clicks are dispatched by sender to page, book and
 * window actions, and option items go to ApplyOption, which keeps each choice group's checks
 * consistent, copies them into the stored settings and saves. The Settings window reports changes
 * through OnSettingChanged, which maps each control's name to the matching menu item and reuses
 * ApplyOption, or writes the setting directly when no item matches. The rest drives the popups,
 * the custom chrome buttons, the wallpaper command and usage-time accounting, and ends with the
 * order of steps on closing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Roboreader
{
    public sealed partial class Window1
    {
        /// <summary>
        /// Arguments for the SystemParametersInfo call in SetWallpaper: the set-desktop-wallpaper
        /// action, and flags that write the change to the user profile and broadcast it.
        /// </summary>
        private const int SPI_SETDESKWALLPAPER = 20;
        private const int SPIF_UPDATEINIFILE_SENDCHANGE = 3;

        /// <summary>
        /// Last mouse position, in window coordinates, while popup4 is dragged; each move shifts
        /// the popup by the change since this point.
        /// </summary>
        private Point popupDragStart;
        /// <summary>
        /// Set by a drag of popup4 and cleared by the next background release, which then skips
        /// closing the popup.
        /// </summary>
        private bool popupMoved;

        /// <summary>Whether loading a picture shows its small preview first.</summary>
        public bool IsPreviewShown()
        {
            return showPreview;
        }

        public void SetPreviewShown(bool bShow)
        {
            showPreview = bShow;
        }

        /// <summary>
        /// Each command is chosen by comparing the sender with a known menu item. Any sender not
        /// listed goes to ApplyOption, so it must be a MenuItem.
        /// </summary>
        private void OnMenuItemClick(object sender, RoutedEventArgs args)
        {
            if (sender == contextMenuItem1) ToggleSlideshow();
            else if (sender == contextMenuItem2) TurnPage(1);
            else if (sender == contextMenuItem3) TurnPage(-1);
            else if (sender == contextMenuItem4) GoToPage(1);
            else if (sender == contextMenuItem5) GoToPage(Entries[currentEntryIndex].iPageCount);
            else if (sender == contextMenuItem6)
            {
                // Go-to-page opens popup2 filled with the current page and focuses its box.
                popup2TextBox.Text = Convert.ToString(GetCurrentPage());
                popup2.IsOpen = true;
                popup2TextBox.Focus();
            }
            else if (sender == contextMenuItem7) TurnBook(1, false);
            else if (sender == contextMenuItem8) TurnBook(-1, false);
            else if (sender == contextMenuItem9) ShowFileInfo();
            else if (sender == contextMenuItem10 || sender == windowMenuItem8) SetWallpaper();
            else if (sender == contextMenuItem11) OnClearFilterClick(sender, args);
            else if (sender == contextMenuItem12)
            {
                // The revision counter is raised before OnBookRevisionChanged is called.
                entriesRevision++;
                OnBookRevisionChanged(sender, args);
            }
            else if (sender == contextMenuItem13 || sender == windowMenuItem6) new Help { Owner = this }.Show();
            else if (sender == contextMenuItem14 || sender == windowMenuItem7) new Prompt { Owner = this }.Show();
            else if (sender == contextMenuItem15) CloseBook();
            else if (sender == windowMenuItem2) WindowState = WindowState.Minimized;
            else if (sender == windowMenuItem3) Topmost = windowMenuItem3.IsChecked;
            else if (sender == windowMenuItem4) CenterWindow();
            else if (sender == maximizedMenuItem) WindowState = maximizedMenuItem.IsChecked ? WindowState.Maximized : WindowState.Normal;
            else if (sender == restoreSizeMenuItem) WindowState = WindowState.Normal;
            else if (sender == windowMenuItem9) Close();
            else ApplyOption((MenuItem)sender);
        }

        /// <summary>
        /// Applies the option whose menu item was clicked or set: the scaling, view and page
        /// choices check one item of their group; the rest follow their item's check. The choice is
        /// stored in the settings and saved.
        /// </summary>
        private void ApplyOption(MenuItem item)
        {
            Roboreader.Properties.Settings settings = Roboreader.Properties.Settings.Default;
            MenuItem[] scaling = { bicubicMenuItem, bicubicHybridMenuItem, bilinearMenuItem, fantMenuItem, nearestNeighborMenuItem };
            MenuItem[] views = { fitMenuItem, fitZoomMenuItem, zoomMenuItem, fullSizeMenuItem };
            if (scaling.Contains(item))
            {
                // Only the clicked item stays checked, whatever its previous state, so the group
                // always ends with exactly one choice.
                foreach (MenuItem choice in scaling) choice.IsChecked = choice == item;
                settings.bBicubicSet = bicubicMenuItem.IsChecked;
                settings.bBicubicHybSet = bicubicHybridMenuItem.IsChecked;
                settings.bBilinearSet = bilinearMenuItem.IsChecked;
                settings.bFantSet = fantMenuItem.IsChecked;
                settings.bNearestNeighborSet = nearestNeighborMenuItem.IsChecked;
                // Either bicubic variant turns on the bicubic flag.
                isBicubic = settings.bBicubicSet | settings.bBicubicHybSet;
                ApplyScalingMode(item, null);
            }
            else if (views.Contains(item))
            {
                foreach (MenuItem choice in views) choice.IsChecked = choice == item;
                // Fit-and-zoom sets both isFitSet and isZoom. Fit sets only isFitSet, zoom only
                // isZoom, and full size only isFullSize.
                isFitSet = item == fitMenuItem || item == fitZoomMenuItem;
                isZoom = item == fitZoomMenuItem || item == zoomMenuItem;
                isFullSize = item == fullSizeMenuItem;
                settings.bFitSet = isFitSet;
                settings.bZoomSet = isZoom;
                settings.bFullsizeSet = isFullSize;
                // The size handler is run directly so the picture is laid out again under the new
                // view.
                Window_SizeChanged(item, null);
            }
            else if (item == dualPageMenuItem || item == singlePageMenuItem)
            {
                dualPageMenuItem.IsChecked = item == dualPageMenuItem;
                singlePageMenuItem.IsChecked = item == singlePageMenuItem;
                settings.bDPVLR = dualPageMenuItem.IsChecked;
                // The current page is shown again only when an archive is open and a real page is
                // displayed, so the new single or dual layout takes effect; a single picture needs
                // nothing.
                if (Entries.Count > 0 && !isPlaceholder && Entries[currentEntryIndex].bArchive) GoToPage(GetCurrentPage());
            }
            else if (item == customChromeMenuItem) settings.bSystemChrome = !item.IsChecked;
            else if (item == browseZipMenuItem) settings.bBrowseZip = item.IsChecked;
            else if (item == snapToMenuItem || item == topCenterMenuItem || item == autoCenterMenuItem)
            {
                isSnapToSet = snapToMenuItem.IsChecked;
                settings.bSnapToSet = isSnapToSet;
                settings.bTopCenter = topCenterMenuItem.IsChecked;
                settings.bAutoCenter = autoCenterMenuItem.IsChecked;
                // The startup layout is reapplied from the three flags just stored.
                ApplyStartupLayout();
            }
            // Save runs for every item, including items that match no branch above.
            settings.Save();
        }

        /// <summary>
        /// The Settings window's change: the control named by the sender sets the same option as
        /// its context-menu item; the sort, filter tip, colour and slide delay settings have none.
        /// </summary>
        private void OnSettingChanged(object sender, RoutedEventArgs args)
        {
            Roboreader.Properties.Settings settings = Roboreader.Properties.Settings.Default;
            FrameworkElement control = sender as FrameworkElement;
            // Senders that aren't FrameworkElements are ignored, since the setting is identified
            // only by the control's Name.
            if (control == null) return;
            // A non-toggle control, or a toggle whose IsChecked is false or null, counts as
            // unchecked.
            bool bChecked = control is ToggleButton && ((ToggleButton)control).IsChecked == true;
            MenuItem item = null;
            switch (control.Name)
            {
                case nameof(Settings.BicubicRadio): item = bicubicMenuItem; break;
                case nameof(Settings.BicubicHybridRadio): item = bicubicHybridMenuItem; break;
                case nameof(Settings.BilinearRadio): item = bilinearMenuItem; break;
                case nameof(Settings.FantRadio): item = fantMenuItem; break;
                case nameof(Settings.NearestNeighborRadio): item = nearestNeighborMenuItem; break;
                case nameof(Settings.FitRadio): item = fitMenuItem; break;
                case nameof(Settings.FitZoomRadio): item = fitZoomMenuItem; break;
                case nameof(Settings.ZoomRadio): item = zoomMenuItem; break;
                case nameof(Settings.FullsizeRadio): item = fullSizeMenuItem; break;
                case nameof(Settings.DualPageRadio): item = dualPageMenuItem; break;
                case nameof(Settings.SinglePageRadio): item = singlePageMenuItem; break;
                case nameof(Settings.CustomChromeCheck): item = customChromeMenuItem; break;
                case nameof(Settings.BrowseZipCheck): item = browseZipMenuItem; break;
                case nameof(Settings.SnapToSetCheck): item = snapToMenuItem; break;
                case nameof(Settings.TopCenterCheck): item = topCenterMenuItem; break;
                case nameof(Settings.AutoCenterCheck): item = autoCenterMenuItem; break;
                case nameof(Settings.NaturalSortRadio):
                case nameof(Settings.OrdinalSortRadio):
                    // The two sort radios always store opposite values, whichever one sent the
                    // change.
                    settings.bNaturalSort = control.Name == nameof(Settings.NaturalSortRadio);
                    settings.bOrdinalSort = !settings.bNaturalSort;
                    break;
                case nameof(Settings.FilterTipsCheck):
                    settings.bFilterTips = bChecked;
                    foreach (MenuItem tip in new[] { filterTipMenuItem1, filterTipMenuItem2, filterTipMenuItem3, filterTipMenuItem4 })
                        tip.Visibility = bChecked ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case nameof(Settings.SlideDelayBox):
                    int seconds;
                    // The delay comes from the control's Tag, not its text. A value that isn't a
                    // whole number, or is below 1 such as "0", returns before anything is stored
                    // or saved; "3" sets a 3-second delay.
                    if (!int.TryParse(Convert.ToString(control.Tag), out seconds) || seconds < 1) return;
                    slideDelaySeconds = seconds;
                    settings.iSlideDelay = seconds;
                    break;
                default:
                    // A colour of the background list is named after the colour.
                    if (!(control is ComboBoxItem)) return;
                    // The item's Name is stored as the colour and applied at once. Any other
                    // unmatched control returns without saving.
                    settings.strBGColor = control.Name;
                    ApplyBackground();
                    break;
            }
            // Changes with no menu item are saved here; changes with one are saved by ApplyOption.
            if (item == null)
            {
                settings.Save();
                return;
            }
            // The item takes the control's check, and ApplyOption then runs as it does for a menu
            // click, so both paths store the same values.
            item.IsChecked = bChecked;
            ApplyOption(item);
        }

        private void ApplyBackground()
        {
            // A colour that ColorConverter can't parse throws, and the catch leaves the current
            // background in place.
            try
            {
                Brush brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Roboreader.Properties.Settings.Default.strBGColor));
                // The window and backgroundRectangle share one brush, so both show the same
                // colour.
                Background = brush;
                backgroundRectangle.Fill = brush;
            }
            catch (Exception)
            {
            }
        }

        private void OnCommandMenuItemClick(object sender, RoutedEventArgs args)
        {
            // These two items open the Settings window modally with OnSettingChanged as its change
            // callback; the second item also opens it on its last tab.
            if (sender == windowMenuItem1 || sender == windowMenuItem5)
            {
                Settings settings = new Settings { Owner = this, SettingChanged = new ChangeHandler(OnSettingChanged) };
                settings.SelectLastTab = sender == windowMenuItem5;
                settings.ShowDialog();
                return;
            }
            // Every other sender opens a file, including the status text while no page is shown.
            // The filter joins "*" and each picture and archive extension with semicolons; its
            // archive part reads "*.cbz;*.cbr;…".
            string patterns = string.Join(";", PictureExtensions.Concat(Book.ArchiveExtensions).Select(extension => "*" + extension));
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            // The description half and the pattern half of the filter are the same string, so the
            // dialog's list shows the patterns themselves.
            dialog.Filter = patterns + "|" + patterns;
            // ShowDialog returns a nullable bool; only an explicit true opens the file.
            if (dialog.ShowDialog(this) == true) OpenFile(dialog.FileName);
        }

        private void OnExtraMenuItemClick(object sender, RoutedEventArgs args)
        {
            // Ends the whole application, not just this window.
            Application.Current.Shutdown();
        }

        private void CloseBook()
        {
            // The slideshow is stopped before the placeholder replaces the page.
            slideshowTimer.Stop();
            currentStream = GetPlaceholderStream();
            // The placeholder stream is displayed and laid out before the welcome screen appears.
            DisplayStream(false, false, ref currentStream);
            UpdateImageLayout();
            DisplayWelcomeScreen();
        }

        private void OnContextMenuOpened(object sender, RoutedEventArgs args)
        {
            // The navigation items are refreshed each time so they match the current book and
            // page.
            UpdateNavigation();
            // The backdrop is visible only while the context menu is open.
            backdropRectangle.Visibility = Visibility.Visible;
        }

        private void OnContextMenuClosed(object sender, RoutedEventArgs args)
        {
            backdropRectangle.Visibility = Visibility.Collapsed;
        }

        /// <summary>Page Up and Page Down still turn pages while the menu is open.</summary>
        private void OnContextMenuKeyDown(object sender, KeyEventArgs e)
        {
            // Only these two keys are forwarded; the menu keeps all others.
            if (e.Key == Key.PageDown || e.Key == Key.PageUp) Window_KeyDown(sender, e);
        }

        /// <summary>When the backdrop goes with the menu, the keys turn pages in the window again.</summary>
        private void OnBackdropVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focus returns to the window so its key handler receives page keys again.
            if (!backdropRectangle.IsVisible) Focus();
        }

        /// <summary>A click on a popup's background closes the popup, unless it dragged popup4.</summary>
        private void OnPopupBackgroundMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Only the release acts, so a press alone never closes a popup.
            if (e.ButtonState != MouseButtonState.Released) return;
            // The flag is read and cleared together: a release that ends a drag keeps the popup
            // open, and the next click closes it as usual.
            bool bMoved = popupMoved;
            popupMoved = false;
            if (bMoved) return;
            DependencyObject parent = (DependencyObject)sender;
            while (parent != null && !(parent is Popup)) parent = LogicalTreeHelper.GetParent(parent);
            if (parent != null) ((Popup)parent).IsOpen = false;
        }

        private void OnPopup4MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popupDragStart = e.GetPosition(this);
            popupMoved = false;
            // Capturing the subtree keeps move and release events coming if the pointer leaves the
            // popup during a fast drag.
            Mouse.Capture(popup4.Child, CaptureMode.SubTree);
        }

        private void OnPopup4MouseMove(object sender, MouseEventArgs e)
        {
            // Moves count only while the left button is held and the capture taken on the press is
            // still in place.
            if (e.LeftButton != MouseButtonState.Pressed || !popup4.Child.IsMouseCaptured) return;
            Point position = e.GetPosition(this);
            // The offsets change by the distance since the last event: moving from (100, 100) to
            // (110, 95) shifts the popup 10 right and 5 up.
            popup4.HorizontalOffset += position.X - popupDragStart.X;
            popup4.VerticalOffset += position.Y - popupDragStart.Y;
            // Any real movement marks a drag; a press and release at the same spot leaves the flag
            // false.
            popupMoved |= position != popupDragStart;
            popupDragStart = position;
        }

        private void OnPopup4MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing capture ends the drag; popupMoved stays set for the background handler.
            popup4.Child.ReleaseMouseCapture();
        }

        private void OnInputTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Escape in the input box closes the details popup; ShowFileInfo focuses that box for
            // this reason.
            if (e.Key == Key.Escape) popup4.IsOpen = false;
        }

        /// <summary>popup4: the file, its size and the picture's size, then the page and keywords.</summary>
        private void ShowFileInfo()
        {
            // With no books there is nothing to describe, and the popup stays closed.
            if (Entries.Count == 0) return;
            Book book = Entries[currentEntryIndex];
            FileInfo file = new FileInfo(book.sFilePath);
            // A missing file shows a size of 0 instead of throwing.
            infoTextBox.Text = book.sFilePath + Environment.NewLine + (file.Exists ? file.Length : 0) + Environment.NewLine + imageWidth + " x " + imageHeight;
            // The page count shown is at least 1. A null keyword list counts as empty, and indexes
            // outside the keyword list are skipped.
            detailsTextBox.Text = book.sCurrentFile + Environment.NewLine + GetCurrentPage() + "/" + Math.Max(1, book.iPageCount) + Environment.NewLine + book.dtAdded
                + Environment.NewLine + string.Join(", ", (book.alKeywords ?? new System.Collections.Generic.List<int>()).Where(i => i >= 0 && i < keywords.Count).Select(i => keywords[i]));
            popup4.IsOpen = true;
            inputTextBox.Focus();
        }

        private void SetWallpaper()
        {
            try
            {
                // The shown picture is written as a BMP into logFolder, replacing the file left by
                // the previous use, and that path is passed to the system.
                string path = Path.Combine(logFolder, "wallpaper.bmp");
                // The stream is rewound so the image is read from its start, whatever its current
                // position.
                currentStream.Position = 0;
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(currentStream))
                {
                    image.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
                }
                // A zero return means failure and is turned into a Win32Exception, so it reaches
                // the same message as any other error.
                if (SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, path, SPIF_UPDATEINIFILE_SENDCHANGE) == 0) throw new Win32Exception();
            }
            catch (Exception e)
            {
                // Any failure, whether from saving the BMP or from the system call, is only shown
                // to the user.
                MessageBox.Show(this, e.Message);
            }
        }

        /// <summary>
        /// Capturing the mouse sends the release to this button even if the pointer has left it,
        /// and Handled stops the press from going further.
        /// </summary>
        private void OnChromeButtonMouseDown(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).CaptureMouse();
            e.Handled = true;
        }

        private void OnChromeButton1MouseUp(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).ReleaseMouseCapture();
            // The window minimizes only if the button is released over it, so dragging off the
            // button cancels.
            if (((UIElement)sender).IsMouseOver) WindowState = WindowState.Minimized;
        }

        private void OnChromeButton2MouseUp(object sender, MouseButtonEventArgs e)
        {
            ((UIElement)sender).ReleaseMouseCapture();
            // The same rule applies to closing.
            if (((UIElement)sender).IsMouseOver) Close();
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Keeps the maximized item's check and the restore item's state in step with the
            // window state, however it changed.
            maximizedMenuItem.IsChecked = WindowState == WindowState.Maximized;
            restoreSizeMenuItem.IsEnabled = WindowState == WindowState.Maximized;
        }

        private void Window_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles maximizing: any state other than maximized, minimized
            // included, goes to maximized.
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }

        private void OnUsageTimerTick(object sender, EventArgs e)
        {
            // Only whole seconds are counted, and lastActivity moves by exactly that amount, so
            // the fraction carries into the next tick: 12.7 s adds 12 and leaves 0.7 s.
            double seconds = Math.Floor((DateTime.Now - lastActivity).TotalSeconds);
            lastActivity = lastActivity.AddSeconds(seconds);
            Roboreader.Properties.Settings.Default.AddUsageTime(seconds);
            // The usage time is saved on every tick.
            Roboreader.Properties.Settings.Default.Save();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Both timers stop first so no tick runs during shutdown; the direct tick call then
            // records the time since the last tick.
            slideshowTimer.Stop();
            usageTimer.Stop();
            OnUsageTimerTick(sender, e);
            // The scan thread gets up to 3000 ms to see stopWorkers and finish before it is
            // aborted.
            stopWorkers = true;
            if (scanThread != null && !scanThread.Join(3000)) scanThread.Abort();
            // The library is saved last, after the scan thread has stopped.
            SaveLibrary();
        }
    }
}
