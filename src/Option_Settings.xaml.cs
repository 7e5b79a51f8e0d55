#pragma warning disable 1591

namespace Roboreader {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public sealed class Settings : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Read once in Window_Loaded, so it must be set before the window is shown.
        /// </summary>
        public bool SelectLastTab;
        private bool previewChecked;
        /// <summary>
        /// False during construction and LoadSettings. Every change-notification path checks it.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Invoked for user changes only after loading. Senders vary by source: the clicked
        /// control, a ComboBoxItem, or the slide-delay box with its digits in Tag.
        /// </summary>
        public ChangeHandler SettingChanged;
        internal System.Windows.Shapes.Line BorderLineTop;
        internal System.Windows.Shapes.Line BorderLineRight;
        internal System.Windows.Shapes.Line BorderLineBottom;
        internal System.Windows.Shapes.Line BorderLineLeft;
        internal System.Windows.Controls.TextBox FolderPathBox;
        internal System.Windows.Controls.TabControl SettingsTabs;
        internal System.Windows.Controls.TabItem GeneralTab;
        internal System.Windows.Controls.RadioButton BicubicRadio;
        internal System.Windows.Controls.RadioButton BicubicHybridRadio;
        internal System.Windows.Controls.RadioButton BilinearRadio;
        internal System.Windows.Controls.RadioButton FantRadio;
        internal System.Windows.Controls.RadioButton NearestNeighborRadio;
        internal System.Windows.Controls.RadioButton FitRadio;
        internal System.Windows.Controls.RadioButton FitZoomRadio;
        internal System.Windows.Controls.RadioButton ZoomRadio;
        internal System.Windows.Controls.RadioButton FullsizeRadio;
        internal System.Windows.Controls.TextBlock OptionDescription;
        internal System.Windows.Controls.TabItem DisplayTab;
        internal System.Windows.Controls.CheckBox CustomChromeCheck;
        internal System.Windows.Controls.CheckBox BrowseZipCheck;
        internal System.Windows.Controls.CheckBox SnapToSetCheck;
        internal System.Windows.Controls.CheckBox TopCenterCheck;
        internal System.Windows.Controls.CheckBox AutoCenterCheck;
        internal System.Windows.Controls.CheckBox ShowPreviewCheck;
        internal System.Windows.Controls.RadioButton DualPageRadio;
        internal System.Windows.Controls.RadioButton SinglePageRadio;
        internal System.Windows.Controls.ComboBox BackgroundColorBox;
        internal System.Windows.Controls.TextBlock ColorDescription;
        internal System.Windows.Controls.RadioButton NaturalSortRadio;
        internal System.Windows.Controls.RadioButton OrdinalSortRadio;
        internal System.Windows.Controls.CheckBox FilterTipsCheck;
        internal System.Windows.Controls.TabItem SortTab;
        internal System.Windows.Controls.TextBox SlideDelayBox;
        internal System.Windows.Controls.TabItem AboutTab;
        internal System.Windows.Controls.Grid MainGrid;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// Target for the About-tab hash check, compared as text with the ComputeMd5Hex output.
        /// </summary>
        private string aboutHash = ResourceStrings.ap(1216878410);

        /// <summary>
        /// Static, so it is shared across all windows and filled on the first Option_MouseEnter.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> optionIndexes;

        /// <summary>
        /// The transparency check runs before InitializeComponent, so a Background set in the XAML
        /// replaces this black one.
        /// </summary>
        public Settings() {
            if ((this.AllowsTransparency == false)) {
                this.Background = System.Windows.Media.Brushes.Black;
            }
            this.InitializeComponent();
            this.FolderPathBox.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.DragWindow_MouseDown);
            // Every entry in SettingsTabs.Items must be a TabItem, or the foreach cast throws.
            // Only tabs present at construction get the highlight handlers.
            foreach (System.Windows.Controls.TabItem tab in this.SettingsTabs.Items) {
                tab.AddHandler(System.Windows.Controls.Primitives.Selector.SelectedEvent, new System.Windows.RoutedEventHandler(this.TabItem_Highlight));
                tab.AddHandler(System.Windows.Controls.Primitives.Selector.UnselectedEvent, new System.Windows.RoutedEventHandler(this.TabItem_Unhighlight));
            }
        }

        /// <summary>
        /// Drops notifications until Window_Loaded has finished LoadSettings, and when no handler
        /// is attached.
        /// </summary>
        private void RaiseSettingChanged(object sender, System.Windows.RoutedEventArgs args) {
            if (((this.SettingChanged != null) 
                        && this.isLoaded)) {
                this.SettingChanged(sender, args);
            }
        }

        /// <summary>
        /// Hashes text and returns the digest as one string, built from the 16 MD5 bytes in order.
        /// For a 16-byte digest the loop runs 16 times.
        /// </summary>
        private string ComputeMd5Hex(string text) {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Encoding.ASCII replaces every non-ASCII character with '?', so two texts that differ
            // only in such characters hash the same.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            bytes = md5.ComputeHash(bytes);
            md5.Dispose();
            string hex = string.Empty;
            int j = 0;
            for (; (j < bytes.Length); j = (j + 1)) {
                // Each byte is formatted with the format string from ResourceStrings and then
                // lowercased. aboutHash has to use the same per-byte width and case, or the
                // comparison never matches.
                hex = (hex + bytes[j].ToString(ResourceStrings.ap(1216878385)).ToLower());
            }
            return hex;
        }

        /// <summary>
        /// Builds the About content and then picks the starting tab. LoadSettings runs before
        /// isLoaded is set, so the control changes it makes raise no SettingChanged.
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs args) {
            this.LoadSettings();
            // From here on, RaiseSettingChanged, SelectionChanged and TextChanged reach
            // SettingChanged. Moving this line above LoadSettings would report every loaded value
            // as a user change.
            this.isLoaded = true;
            System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
            this.MainGrid.Children.Add(sp);
            System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
            tb.FontWeight = System.Windows.FontWeights.Bold;
            tb.TextAlignment = System.Windows.TextAlignment.Center;
            tb.FontSize = 18D;
            tb.Text = string.Empty;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878394)));
            tb.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHomePage);
            tb.ForceCursor = true;
            tb.Cursor = System.Windows.Input.Cursors.Hand;
            sp.Children.Add(tb);
            // Each count is turned into text with the current culture and joined with its label
            // below.
            string sec = System.Convert.ToString(global::Roboreader.Properties.Settings.Default.seconds);
            string min = System.Convert.ToString(global::Roboreader.Properties.Settings.Default.minutes);
            string hrs = System.Convert.ToString(global::Roboreader.Properties.Settings.Default.hours);
            string dys = System.Convert.ToString(global::Roboreader.Properties.Settings.Default.days);
            string wks = System.Convert.ToString(global::Roboreader.Properties.Settings.Default.weeks);
            System.Windows.Controls.TextBlock tb1 = new System.Windows.Controls.TextBlock();
            tb1.FontSize = 11D;
            tb1.Text = string.Empty;
            tb1.TextAlignment = System.Windows.TextAlignment.Center;
            tb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb1.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb1.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878353)));
            tb1.Inlines.Add(new System.Windows.Documents.LineBreak());
            // Order is weeks, days, hours, minutes, seconds, each followed by its label string.
            tb1.Inlines.Add(new System.Windows.Documents.Run(string.Concat(new string[] {
                        wks,
                        ResourceStrings.ap(1216878365),
                        dys,
                        ResourceStrings.ap(1216878569),
                        hrs,
                        ResourceStrings.ap(1216878580),
                        min,
                        ResourceStrings.ap(1216878591),
                        sec,
                        ResourceStrings.ap(1216878538)})));
            sp.Children.Add(tb1);
            System.Windows.Controls.TextBlock tb2 = new System.Windows.Controls.TextBlock();
            tb2.TextAlignment = System.Windows.TextAlignment.Center;
            tb2.FontSize = 11D;
            tb2.Text = string.Empty;
            tb2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb2.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb2.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878546)));
            tb2.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHomePage);
            sp.Children.Add(tb2);
            System.Windows.Controls.TextBlock tb3 = new System.Windows.Controls.TextBlock();
            tb3.FontWeight = System.Windows.FontWeights.Bold;
            tb3.TextAlignment = System.Windows.TextAlignment.Center;
            tb3.FontSize = 13D;
            tb3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb3.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
            tb3.Text = ResourceStrings.ap(1216878466);
            tb3.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHomePage);
            tb3.ForceCursor = true;
            tb3.Cursor = System.Windows.Input.Cursors.Hand;
            sp.Children.Add(tb3);
            System.Windows.Controls.TextBlock tb4 = new System.Windows.Controls.TextBlock();
            tb4.TextAlignment = System.Windows.TextAlignment.Center;
            tb4.FontSize = 10D;
            tb4.Text = string.Empty;
            tb4.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb4.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb4.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878194)));
            tb4.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb4.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878169)));
            sp.Children.Add(tb4);
            System.Windows.Controls.TextBlock tb5 = new System.Windows.Controls.TextBlock();
            tb5.FontSize = 10D;
            tb5.Text = string.Empty;
            tb5.TextAlignment = System.Windows.TextAlignment.Center;
            tb5.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb5.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb5.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb5.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb5.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878085)));
            tb5.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb5.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878304)));
            sp.Children.Add(tb5);
            // Set SelectLastTab before the window loads. This runs after the About content is
            // built, so the About tab opens filled.
            if ((this.SelectLastTab == true)) {
                this.SettingsTabs.SelectedItem = this.AboutTab;
            }
        }

        /// <summary>
        /// Copies the saved settings into the controls. Any exception ends the method quietly, and
        /// the remaining controls keep their XAML state. PopulateColors is among them, because it
        /// is the last step.
        /// </summary>
        private void LoadSettings() {
            try {
                // A throwaway Control whose Name is set to dictionary keys, so Option_MouseEnter
                // can fill the description blocks without a real mouse event.
                System.Windows.Controls.Control con = new System.Windows.Controls.Control();
                this.SlideDelayBox.Text = global::Roboreader.Properties.Settings.Default.iSlideDelay.ToString();
                con.Name = ResourceStrings.ap(1216878280);
                // Key with index 9, so this writes ColorDescription.
                this.Option_MouseEnter(con, null);
                this.SnapToSetCheck.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bSnapToSet);
                this.CustomChromeCheck.IsChecked = new System.Nullable<bool>((global::Roboreader.Properties.Settings.Default.bSystemChrome == false));
                this.DualPageRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bDPVLR);
                this.SinglePageRadio.IsChecked = new System.Nullable<bool>((global::Roboreader.Properties.Settings.Default.bDPVLR == false));
                // Owner must already be a Window1 when the window loads. A null or different owner
                // throws here, which skips everything below, colours included.
                this.ShowPreviewCheck.IsChecked = new System.Nullable<bool>(((Window1)(this.Owner)).IsPreviewShown());
                // Keeps the state that was shown, matching what Option_Click records later.
                this.previewChecked = this.ShowPreviewCheck.IsChecked.Value;
                this.AutoCenterCheck.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bAutoCenter);
                this.TopCenterCheck.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bTopCenter);
                this.BrowseZipCheck.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bBrowseZip);
                this.OrdinalSortRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bOrdinalSort);
                this.NaturalSortRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bNaturalSort);
                this.FilterTipsCheck.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bFilterTips);
                // Default description key, index 0. Each flag below that is true overwrites it, so
                // the last true one among hybrid, Fant, bilinear and nearest neighbour decides, in
                // that order.
                con.Name = ResourceStrings.ap(1216878301);
                this.BicubicRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bBicubicSet);
                this.BicubicHybridRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bBicubicHybSet);
                if ((global::Roboreader.Properties.Settings.Default.bBicubicHybSet == true)) {
                    con.Name = ResourceStrings.ap(1216878258);
                }
                this.FantRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bFantSet);
                if ((global::Roboreader.Properties.Settings.Default.bFantSet == true)) {
                    con.Name = ResourceStrings.ap(1216878221);
                }
                this.BilinearRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bBilinearSet);
                if ((global::Roboreader.Properties.Settings.Default.bBilinearSet == true)) {
                    con.Name = ResourceStrings.ap(1216878239);
                }
                this.NearestNeighborRadio.IsChecked = new System.Nullable<bool>(global::Roboreader.Properties.Settings.Default.bNearestNeighborSet);
                if ((global::Roboreader.Properties.Settings.Default.bNearestNeighborSet == true)) {
                    con.Name = ResourceStrings.ap(1216877941);
                }
                // Index 0 to 4, so this writes OptionDescription for the scaling mode chosen
                // above.
                this.Option_MouseEnter(con, null);
                // The four radios cover four of the eight combinations of bFullsizeSet, bFitSet
                // and bZoomSet. With fullsize=true, fit=false, zoom=false only Fullsize is
                // checked. With fit=true, zoom=true only FitZoom is checked. Combinations such as
                // all false, or fullsize and fit both true, check none of them.
                this.FullsizeRadio.IsChecked = new System.Nullable<bool>(((global::Roboreader.Properties.Settings.Default.bFullsizeSet 
                                && (global::Roboreader.Properties.Settings.Default.bFitSet 
                                == false)) 
                            && (global::Roboreader.Properties.Settings.Default.bZoomSet == false)));
                this.FitRadio.IsChecked = new System.Nullable<bool>((((global::Roboreader.Properties.Settings.Default.bFullsizeSet 
                                == false) 
                            && global::Roboreader.Properties.Settings.Default.bFitSet) 
                            && (global::Roboreader.Properties.Settings.Default.bZoomSet == false)));
                this.FitZoomRadio.IsChecked = new System.Nullable<bool>((((global::Roboreader.Properties.Settings.Default.bFullsizeSet 
                                == false) 
                            && global::Roboreader.Properties.Settings.Default.bFitSet) 
                            && global::Roboreader.Properties.Settings.Default.bZoomSet));
                this.ZoomRadio.IsChecked = new System.Nullable<bool>((((global::Roboreader.Properties.Settings.Default.bFullsizeSet 
                                == false) 
                            && (global::Roboreader.Properties.Settings.Default.bFitSet == false)) 
                            && global::Roboreader.Properties.Settings.Default.bZoomSet));
                // Sets the colour list and selection while isLoaded is still false, so the
                // SelectedItem set here does not reach SettingChanged.
                this.PopulateColors();
            }
            catch (System.Exception) {
                
            }
        }

        private void CloseButton_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs args) {
            this.Close();
        }

        /// <summary>
        /// Drag works only while the left button is down. DragMove is called only for a left press.
        /// </summary>
        private void DragWindow_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs args) {
            if ((args.LeftButton == System.Windows.Input.MouseButtonState.Pressed)) {
                this.DragMove();
            }
        }

        private void TabItem_Highlight(object sender, System.Windows.RoutedEventArgs args) {
            ((System.Windows.Controls.TabItem)(sender)).Foreground = System.Windows.Media.Brushes.White;
        }

        private void TabItem_Unhighlight(object sender, System.Windows.RoutedEventArgs args) {
            ((System.Windows.Controls.TabItem)(sender)).Foreground = System.Windows.Media.Brushes.Gray;
        }

        /// <summary>
        /// args is checked because the handler could be called directly. Escape closes the window
        /// without any extra save step here.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs args) {
            if (((args != null) 
                        && (args.Key == System.Windows.Input.Key.Escape))) {
                this.Close();
            }
        }

        /// <summary>
        /// Shows the description for the control under the mouse, looked up by its Name. args is
        /// never read, which is why LoadSettings can pass null.
        /// </summary>
        private void Option_MouseEnter(object sender, System.Windows.Input.MouseEventArgs args) {
            if (((sender is System.Windows.Controls.Control) 
                        && ((sender as System.Windows.Controls.Control).Name != null))) {
                string name = (sender as System.Windows.Controls.Control).Name;
                if ((name != null)) {
                    // Built once on first use and shared by every Settings instance. The 21 keys
                    // must be distinct, because Dictionary.Add throws on a duplicate.
                    if ((optionIndexes == null)) {
                        // The capacity matches the 21 entries added below.
                        System.Collections.Generic.Dictionary<string, int> indexes = new System.Collections.Generic.Dictionary<string, int>(21);
                        indexes.Add(ResourceStrings.ap(1216878301), 0);
                        indexes.Add(ResourceStrings.ap(1216878258), 1);
                        indexes.Add(ResourceStrings.ap(1216878239), 2);
                        indexes.Add(ResourceStrings.ap(1216878221), 3);
                        indexes.Add(ResourceStrings.ap(1216877941), 4);
                        indexes.Add(ResourceStrings.ap(1216877906), 5);
                        indexes.Add(ResourceStrings.ap(1216877859), 6);
                        indexes.Add(ResourceStrings.ap(1216877880), 7);
                        indexes.Add(ResourceStrings.ap(1216877834), 8);
                        indexes.Add(ResourceStrings.ap(1216878280), 9);
                        indexes.Add(ResourceStrings.ap(1216877854), 10);
                        indexes.Add(ResourceStrings.ap(1216878063), 11);
                        indexes.Add(ResourceStrings.ap(1216878017), 12);
                        indexes.Add(ResourceStrings.ap(1216878040), 13);
                        indexes.Add(ResourceStrings.ap(1216878000), 14);
                        indexes.Add(ResourceStrings.ap(1216877953), 15);
                        indexes.Add(ResourceStrings.ap(1216877972), 16);
                        indexes.Add(ResourceStrings.ap(1216877671), 17);
                        indexes.Add(ResourceStrings.ap(1216877692), 18);
                        indexes.Add(ResourceStrings.ap(1216877653), 19);
                        indexes.Add(ResourceStrings.ap(1216877614), 20);
                        optionIndexes = indexes;
                    }
                    int selected;
                    if ((optionIndexes.ContainsKey(name) == true)) {
                        selected = optionIndexes[name];
                    }
                    else {
                        // An unknown name or an empty Name maps to -1. No branch matches, so both
                        // description blocks keep their current text.
                        selected = -1;
                    }
                    // Indexes 0 to 8 write OptionDescription. Indexes 9 to 20 write
                    // ColorDescription. Renumbering an entry moves its text to the other block.
                    if ((selected == 0)) {
                        // Setting Text to empty drops the previous inlines, so the runs below
                        // replace the old description instead of adding to it.
                        this.OptionDescription.Text = string.Empty;
                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877574)));
                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877597)));
                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877814)));
                    }
                    else {
                        if ((selected == 1)) {
                            this.OptionDescription.Text = string.Empty;
                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877574)));
                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877716)));
                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877417)));
                        }
                        else {
                            if ((selected == 2)) {
                                this.OptionDescription.Text = string.Empty;
                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877574)));
                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877521)));
                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877472)));
                            }
                            else {
                                if ((selected == 3)) {
                                    this.OptionDescription.Text = string.Empty;
                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877574)));
                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877114)));
                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877061)));
                                }
                                else {
                                    if ((selected == 4)) {
                                        this.OptionDescription.Text = string.Empty;
                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877574)));
                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877270)));
                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216877229)));
                                    }
                                    else {
                                        if ((selected == 5)) {
                                            this.OptionDescription.Text = string.Empty;
                                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876836)));
                                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876859)));
                                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                            this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876816)));
                                        }
                                        else {
                                            if ((selected == 6)) {
                                                this.OptionDescription.Text = string.Empty;
                                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876836)));
                                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876974)));
                                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876929)));
                                            }
                                            else {
                                                if ((selected == 7)) {
                                                    this.OptionDescription.Text = string.Empty;
                                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876836)));
                                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876775)));
                                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                    this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876786)));
                                                }
                                                else {
                                                    if ((selected == 8)) {
                                                        this.OptionDescription.Text = string.Empty;
                                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216876836)));
                                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880497)));
                                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                        this.OptionDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880510)));
                                                    }
                                                    else {
                                                        // Index 9 adds a third line that depends on the
                                                        // machine. A major OS version below 6 gets one line.
                                                        // Otherwise a different line appears only with at
                                                        // most one screen and at least two processors, for
                                                        // example one screen and four cores. Two screens get
                                                        // no extra line.
                                                        if ((selected == 9)) {
                                                            this.ColorDescription.Text = string.Empty;
                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880444)));
                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880402)));
                                                            if ((System.Environment.OSVersion.Version.Major < 6)) {
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880186)));
                                                            }
                                                            else {
                                                                if (((System.Windows.Forms.Screen.AllScreens.Length <= 1) 
                                                                            && (System.Environment.ProcessorCount >= 2))) {
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880346)));
                                                                }
                                                            }
                                                        }
                                                        else {
                                                            if ((selected == 10)) {
                                                                this.ColorDescription.Text = string.Empty;
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880315)));
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880273)));
                                                            }
                                                            else {
                                                                if ((selected == 11)) {
                                                                    this.ColorDescription.Text = string.Empty;
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879912)));
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879932)));
                                                                }
                                                                else {
                                                                    if ((selected == 12)) {
                                                                        this.ColorDescription.Text = string.Empty;
                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880095)));
                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216880051)));
                                                                    }
                                                                    else {
                                                                        if ((selected == 13)) {
                                                                            this.ColorDescription.Text = string.Empty;
                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879843)));
                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879864)));
                                                                        }
                                                                        else {
                                                                            if ((selected == 14)) {
                                                                                this.ColorDescription.Text = string.Empty;
                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879433)));
                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879454)));
                                                                            }
                                                                            else {
                                                                                if ((selected == 15)) {
                                                                                    this.ColorDescription.Text = string.Empty;
                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879121)));
                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879334)));
                                                                                }
                                                                                else {
                                                                                    if ((selected == 16)) {
                                                                                        this.ColorDescription.Text = string.Empty;
                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879293)));
                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879250)));
                                                                                    }
                                                                                    else {
                                                                                        if ((selected == 17)) {
                                                                                            this.ColorDescription.Text = string.Empty;
                                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879076)));
                                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                            this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216879099)));
                                                                                        }
                                                                                        else {
                                                                                            if ((selected == 18)) {
                                                                                                this.ColorDescription.Text = string.Empty;
                                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878708)));
                                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878663)));
                                                                                            }
                                                                                            else {
                                                                                                if ((selected == 19)) {
                                                                                                    this.ColorDescription.Text = string.Empty;
                                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878785)));
                                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                    this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216878815)));
                                                                                                }
                                                                                                else {
                                                                                                    if ((selected == 20)) {
                                                                                                        this.ColorDescription.Text = string.Empty;
                                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216874484)));
                                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
                                                                                                        this.ColorDescription.Inlines.Add(new System.Windows.Documents.Run(ResourceStrings.ap(1216874438)));
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every option click is forwarded as SettingChanged once loading is done. The preview
        /// check is also pushed to the owner at once.
        /// </summary>
        private void Option_Click(object sender, System.Windows.RoutedEventArgs args) {
            if (((sender != null) 
                        && (sender == this.ShowPreviewCheck))) {
                ((Window1)(this.Owner)).SetPreviewShown(((bool)(sender as System.Windows.Controls.CheckBox).IsChecked));
                // The unboxing cast needs IsChecked to be true or false. A three-state check left
                // at null would throw here.
                this.previewChecked = ((bool)(sender as System.Windows.Controls.CheckBox).IsChecked);
            }
            this.RaiseSettingChanged(sender, args);
        }

        /// <summary>
        /// Adds one item for each public static property of Colors, each with a 12 by 12 swatch and
        /// the property name. The item's Name is the colour name, and that is what a SettingChanged
        /// handler receives through the item.
        /// </summary>
        private void PopulateColors() {
            try {
                System.Reflection.PropertyInfo[] colors = typeof(System.Windows.Media.Colors).GetProperties((System.Reflection.BindingFlags.Static 
                                | System.Reflection.BindingFlags.Public));
                int i = 0;
                for (; (i < colors.Length); i = (i + 1)) {
                    System.Reflection.PropertyInfo color = colors[i];
                    System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                    System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
                    panel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    System.Windows.Shapes.Rectangle swatch = new System.Windows.Shapes.Rectangle();
                    System.Windows.Controls.TextBlock label = new System.Windows.Controls.TextBlock();
                    label.Text = color.Name;
                    swatch.Width = 12D;
                    swatch.Height = 12D;
                    panel.Children.Add(swatch);
                    panel.Children.Add(label);
                    item.Content = panel;
                    item.Name = color.Name;
                    // A name that does not convert gives no item, so only convertible colours
                    // appear in the list.
                    object value = System.Windows.Media.ColorConverter.ConvertFromString(color.Name);
                    if ((value != null)) {
                        System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.Color)(value)));
                        swatch.Fill = brush;
                        this.BackgroundColorBox.Items.Add(item);
                        // The item whose name equals strBGColor becomes the selection. If no name
                        // matches, the box stays unselected.
                        if ((color.Name == global::Roboreader.Properties.Settings.Default.strBGColor)) {
                            // With bSystemChrome set, this window takes the saved colour as its
                            // own background, replacing the black set in the constructor.
                            if ((global::Roboreader.Properties.Settings.Default.bSystemChrome == true)) {
                                this.Background = brush;
                            }
                            this.BackgroundColorBox.SelectedItem = item;
                        }
                    }
                }
            }
            catch (System.Exception) {
                
            }
        }

        /// <summary>
        /// Before loading ends, the event is marked handled so it does not bubble on. After that,
        /// the selected ComboBoxItem goes out as sender with null args.
        /// </summary>
        private void BackgroundColorBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args) {
            if ((this.isLoaded == false)) {
                args.Handled = true;
                return;
            }
            // Handlers of SettingChanged must accept null args and a ComboBoxItem sender here.
            this.SettingChanged(((sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem), null);
        }

        /// <summary>
        /// Keeps only characters for which char.IsDigit is true, in order. "12a3" gives "123", and
        /// "abc" or empty text gives an empty string. Running it again on its own output changes
        /// nothing.
        /// </summary>
        private string DigitsOnly(string text) {
            string digits = string.Empty;
            for (int i = 0; (i < text.Length); i = (i + 1)) {
                char character = text[i];
                if (char.IsDigit(character)) {
                    digits = (digits + character);
                }
            }
            return digits;
        }

        private void SlideDelayBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs args) {
            if ((this.isLoaded == false)) {
                return;
            }
            // Writing Text back replaces the box content with the digits only. An empty result is
            // passed on as is.
            this.SlideDelayBox.Text = this.DigitsOnly(this.SlideDelayBox.Text);
            (sender as System.Windows.Controls.Control).Tag = this.SlideDelayBox.Text;
            // The filtered text travels in the box's Tag, and the args passed are null.
            this.SettingChanged(sender, null);
        }

        /// <summary>
        /// Checks that a block under MainGrid still hashes to aboutHash. If none does, it adds a
        /// clickable bold block that opens the home page.
        /// </summary>
        private void AboutTab_RequestBringIntoView(object sender, System.Windows.RequestBringIntoViewEventArgs args) {
            bool found = false;
            // Only TextBlocks that sit directly inside a StackPanel child of MainGrid are checked.
            // Blocks added straight to MainGrid, including the one appended below, are never
            // scanned.
            foreach (object child in this.MainGrid.Children) {
                if ((child is System.Windows.Controls.StackPanel)) {
                    foreach (object element in (child as System.Windows.Controls.StackPanel).Children) {
                        if ((element is System.Windows.Controls.TextBlock)) {
                            System.Windows.Controls.TextBlock tb = (element as System.Windows.Controls.TextBlock);
                            try {
                                // Exact, case-sensitive string equality against aboutHash. Any
                                // change to the text of a block under MainGrid, its inlines or
                                // line breaks included, can change whether a match is found.
                                if ((this.ComputeMd5Hex(System.Convert.ToString(tb.Text)) == this.aboutHash)) {
                                    found = true;
                                    // This break leaves only the inner loop. The outer loop keeps
                                    // walking the other panels, but found stays true.
                                    break;
                                }
                            }
                            catch (System.Exception) {
                                // A hashing failure stops scanning the current panel only. found
                                // stays false unless an earlier block matched.
                                break;
                            }
                        }
                    }
                }
            }
            // Runs on every RequestBringIntoView of the About tab, so each event without a match
            // adds another block to MainGrid.
            if ((found == false)) {
                System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                tb.FontWeight = System.Windows.FontWeights.Bold;
                tb.FontSize = 12D;
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.TextWrapping = System.Windows.TextWrapping.WrapWithOverflow;
                tb.Text = ResourceStrings.ap(1216878466);
                tb.ForceCursor = true;
                tb.Cursor = System.Windows.Input.Cursors.Hand;
                tb.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.OpenHomePage);
                this.MainGrid.Children.Add(tb);
            }
        }

        private void OpenHomePage(object sender, System.Windows.Input.MouseButtonEventArgs args) {
            try {
                // Failures to launch the target are ignored, so a click that cannot open anything
                // does nothing.
                System.Diagnostics.Process.Start(ResourceStrings.ap(1216874045));
            }
            catch (System.Exception) {
                
            }
        }

        /// <summary>
        /// Reads the preview state from the owner each time the Display tab comes into view, so the
        /// check follows changes the owner made while this window was open.
        /// </summary>
        private void DisplayTab_RequestBringIntoView(object sender, System.Windows.RequestBringIntoViewEventArgs args) {
            this.ShowPreviewCheck.IsChecked = new System.Nullable<bool>(((Window1)(this.Owner)).IsPreviewShown());
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(ResourceStrings.ap(1216874013), System.UriKind.Relative);
            
            #line 1 "..\..\..\Option_Settings.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// connectionId values must follow the order of the elements in Option_Settings.xaml. A
        /// shifted id casts the wrong object and throws InvalidCastException.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            // Id 1 is the window itself, which gets the Escape handler and the Loaded handler.
            case 1:
            this.KeyDown += new System.Windows.Input.KeyEventHandler(this.Window_KeyDown);
            this.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            break;
            case 2:
            
            #line 27 "..\..\..\Option_Settings.xaml"
            ((System.Windows.Shapes.Rectangle)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.CloseButton_MouseUp);
            
            #line default
            #line hidden
            break;
            case 3:
            this.BorderLineTop = ((System.Windows.Shapes.Line)(target));
            break;
            case 4:
            this.BorderLineRight = ((System.Windows.Shapes.Line)(target));
            break;
            case 5:
            this.BorderLineBottom = ((System.Windows.Shapes.Line)(target));
            break;
            case 6:
            this.BorderLineLeft = ((System.Windows.Shapes.Line)(target));
            break;
            case 7:
            this.FolderPathBox = ((System.Windows.Controls.TextBox)(target));
            break;
            case 8:
            this.SettingsTabs = ((System.Windows.Controls.TabControl)(target));
            break;
            case 9:
            this.GeneralTab = ((System.Windows.Controls.TabItem)(target));
            break;
            case 10:
            this.BicubicRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 76 "..\..\..\Option_Settings.xaml"
            this.BicubicRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 76 "..\..\..\Option_Settings.xaml"
            this.BicubicRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 11:
            this.BicubicHybridRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 77 "..\..\..\Option_Settings.xaml"
            this.BicubicHybridRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 77 "..\..\..\Option_Settings.xaml"
            this.BicubicHybridRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 12:
            this.BilinearRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 78 "..\..\..\Option_Settings.xaml"
            this.BilinearRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 78 "..\..\..\Option_Settings.xaml"
            this.BilinearRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 13:
            this.FantRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 79 "..\..\..\Option_Settings.xaml"
            this.FantRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 79 "..\..\..\Option_Settings.xaml"
            this.FantRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 14:
            this.NearestNeighborRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 80 "..\..\..\Option_Settings.xaml"
            this.NearestNeighborRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 80 "..\..\..\Option_Settings.xaml"
            this.NearestNeighborRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 15:
            this.FitRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 88 "..\..\..\Option_Settings.xaml"
            this.FitRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 88 "..\..\..\Option_Settings.xaml"
            this.FitRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 16:
            this.FitZoomRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 89 "..\..\..\Option_Settings.xaml"
            this.FitZoomRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 89 "..\..\..\Option_Settings.xaml"
            this.FitZoomRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 17:
            this.ZoomRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 90 "..\..\..\Option_Settings.xaml"
            this.ZoomRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 90 "..\..\..\Option_Settings.xaml"
            this.ZoomRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 18:
            this.FullsizeRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 91 "..\..\..\Option_Settings.xaml"
            this.FullsizeRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 91 "..\..\..\Option_Settings.xaml"
            this.FullsizeRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 19:
            this.OptionDescription = ((System.Windows.Controls.TextBlock)(target));
            break;
            case 20:
            this.DisplayTab = ((System.Windows.Controls.TabItem)(target));
            
            #line 98 "..\..\..\Option_Settings.xaml"
            this.DisplayTab.RequestBringIntoView += new System.Windows.RequestBringIntoViewEventHandler(this.DisplayTab_RequestBringIntoView);
            
            #line default
            #line hidden
            break;
            case 21:
            this.CustomChromeCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 163 "..\..\..\Option_Settings.xaml"
            this.CustomChromeCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 163 "..\..\..\Option_Settings.xaml"
            this.CustomChromeCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 22:
            this.BrowseZipCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 166 "..\..\..\Option_Settings.xaml"
            this.BrowseZipCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 166 "..\..\..\Option_Settings.xaml"
            this.BrowseZipCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 23:
            this.SnapToSetCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 172 "..\..\..\Option_Settings.xaml"
            this.SnapToSetCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 172 "..\..\..\Option_Settings.xaml"
            this.SnapToSetCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 24:
            this.TopCenterCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 174 "..\..\..\Option_Settings.xaml"
            this.TopCenterCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 174 "..\..\..\Option_Settings.xaml"
            this.TopCenterCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 25:
            this.AutoCenterCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 176 "..\..\..\Option_Settings.xaml"
            this.AutoCenterCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 176 "..\..\..\Option_Settings.xaml"
            this.AutoCenterCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 26:
            this.ShowPreviewCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 180 "..\..\..\Option_Settings.xaml"
            this.ShowPreviewCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 180 "..\..\..\Option_Settings.xaml"
            this.ShowPreviewCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 27:
            this.DualPageRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 184 "..\..\..\Option_Settings.xaml"
            this.DualPageRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 184 "..\..\..\Option_Settings.xaml"
            this.DualPageRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 28:
            this.SinglePageRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 185 "..\..\..\Option_Settings.xaml"
            this.SinglePageRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 185 "..\..\..\Option_Settings.xaml"
            this.SinglePageRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            // This Label is not kept in a field. Only its MouseEnter is wired, so its XAML Name
            // decides which description, if any, it shows.
            case 29:
            
            #line 188 "..\..\..\Option_Settings.xaml"
            ((System.Windows.Controls.Label)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            break;
            case 30:
            this.BackgroundColorBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 189 "..\..\..\Option_Settings.xaml"
            this.BackgroundColorBox.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 189 "..\..\..\Option_Settings.xaml"
            this.BackgroundColorBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.BackgroundColorBox_SelectionChanged);
            
            #line default
            #line hidden
            break;
            case 31:
            this.ColorDescription = ((System.Windows.Controls.TextBlock)(target));
            break;
            case 32:
            this.NaturalSortRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 191 "..\..\..\Option_Settings.xaml"
            this.NaturalSortRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 191 "..\..\..\Option_Settings.xaml"
            this.NaturalSortRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 33:
            this.OrdinalSortRadio = ((System.Windows.Controls.RadioButton)(target));
            
            #line 192 "..\..\..\Option_Settings.xaml"
            this.OrdinalSortRadio.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 192 "..\..\..\Option_Settings.xaml"
            this.OrdinalSortRadio.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 34:
            this.FilterTipsCheck = ((System.Windows.Controls.CheckBox)(target));
            
            #line 193 "..\..\..\Option_Settings.xaml"
            this.FilterTipsCheck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Option_MouseEnter);
            
            #line default
            #line hidden
            
            #line 193 "..\..\..\Option_Settings.xaml"
            this.FilterTipsCheck.Click += new System.Windows.RoutedEventHandler(this.Option_Click);
            
            #line default
            #line hidden
            break;
            case 35:
            this.SortTab = ((System.Windows.Controls.TabItem)(target));
            break;
            case 36:
            this.SlideDelayBox = ((System.Windows.Controls.TextBox)(target));
            
            #line 205 "..\..\..\Option_Settings.xaml"
            this.SlideDelayBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.SlideDelayBox_TextChanged);
            
            #line default
            #line hidden
            break;
            case 37:
            this.AboutTab = ((System.Windows.Controls.TabItem)(target));
            
            #line 212 "..\..\..\Option_Settings.xaml"
            this.AboutTab.RequestBringIntoView += new System.Windows.RequestBringIntoViewEventHandler(this.AboutTab_RequestBringIntoView);
            
            #line default
            #line hidden
            break;
            case 38:
            this.MainGrid = ((System.Windows.Controls.Grid)(target));
            break;
            // An unknown id only marks the content as loaded.
            default:
            this._contentLoaded = true;
            break;
            }
        }
    }
}

#pragma warning restore 1591
