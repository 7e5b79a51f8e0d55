/*
 * Keeps the reader's user-scoped settings. Each property reads and writes the
 * ApplicationSettingsBase indexer under its own name and casts the stored object back to its
 * declared type, so a property's key string must match its name. One synchronized instance is
 * shared through Default. The window's handlers set properties and then call Save, which persists
 * them for the current user. Usage time is kept in five double fields that AddUsageTime holds in
 * carried form; the other fields hold the scaling, view, page, window, sort, filter-tip,
 * background and slideshow choices and the saved bookmarks.
 */
namespace Roboreader.Properties
{
    /// <summary>
    /// The user-scoped settings that the windows read and save, one property per setting.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that access to it is serialized across
        /// threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Adds seconds to the usage time, carrying 60 seconds, 60 minutes, 24 hours and 7 days up.</summary>
        public void AddUsageTime(double added)
        {
            // The new seconds are added first. Each following pair then moves whole units up with
            // Floor and keeps the remainder with %, lower unit before higher, so one call can
            // ripple a carry all the way to weeks. Example: with 50 s, 59 min, 23 h and 6 days,
            // adding 15 gives 65 s. Then 1 min is carried (5 s left), 60 min becomes 1 h (0 min),
            // 24 h becomes 1 day (0 h), and 7 days becomes 1 week (0 days).
            seconds += added;
            // Only whole minutes are carried, so a fraction stays in seconds: 61.5 s becomes 1 min
            // and 1.5 s.
            minutes += System.Math.Floor(seconds / 60);
            seconds %= 60;
            hours += System.Math.Floor(minutes / 60);
            minutes %= 60;
            days += System.Math.Floor(hours / 24);
            hours %= 24;
            // Weeks has no higher unit, so it is never wrapped and keeps growing.
            weeks += System.Math.Floor(days / 7);
            days %= 7;
        }

        /// <summary>
        /// Seconds part of the usage time, below 60 after each AddUsageTime; this part and the
        /// other four usage parts start at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double seconds
        {
            get { return (double)this["seconds"]; }
            set { this["seconds"] = value; }
        }

        /// <summary>
        /// Minutes part of the usage time, below 60 after each carry.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double minutes
        {
            get { return (double)this["minutes"]; }
            set { this["minutes"] = value; }
        }

        /// <summary>
        /// Hours part of the usage time, below 24 after each carry.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double hours
        {
            get { return (double)this["hours"]; }
            set { this["hours"] = value; }
        }

        /// <summary>
        /// Days part of the usage time, below 7 after each carry.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double days
        {
            get { return (double)this["days"]; }
            set { this["days"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double weeks
        {
            get { return (double)this["weeks"]; }
            set { this["weeks"] = value; }
        }

        /// <summary>
        /// Seconds between slideshow pages, default 5; the Settings window's handler stores only
        /// whole numbers of at least 1.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int iSlideDelay
        {
            get { return (int)this["iSlideDelay"]; }
            set { this["iSlideDelay"] = value; }
        }

        /// <summary>
        /// Mirrors the snap-to menu item's check. It is written together with the two centering
        /// flags whenever any of those three items changes, and the startup layout is then applied
        /// again.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bSnapToSet
        {
            get { return (bool)this["bSnapToSet"]; }
            set { this["bSnapToSet"] = value; }
        }

        /// <summary>
        /// True when the system window frame is used. It is stored as the inverse of the
        /// custom-chrome menu item's check, so ticking custom chrome saves False.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool bSystemChrome
        {
            get { return (bool)this["bSystemChrome"]; }
            set { this["bSystemChrome"] = value; }
        }

        /// <summary>
        /// True when the dual-page item is chosen; single page is its complement and has no field
        /// of its own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bDPVLR
        {
            get { return (bool)this["bDPVLR"]; }
            set { this["bDPVLR"] = value; }
        }

        /// <summary>
        /// Set from the auto-center item's check, together with bSnapToSet and bTopCenter.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bAutoCenter
        {
            get { return (bool)this["bAutoCenter"]; }
            set { this["bAutoCenter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bTopCenter
        {
            get { return (bool)this["bTopCenter"]; }
            set { this["bTopCenter"] = value; }
        }

        /// <summary>
        /// Follows the browse-zip menu item's check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bBrowseZip
        {
            get { return (bool)this["bBrowseZip"]; }
            set { this["bBrowseZip"] = value; }
        }

        /// <summary>
        /// The Settings window stores this as the complement of bNaturalSort; TitleComparer reads
        /// only bNaturalSort.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bOrdinalSort
        {
            get { return (bool)this["bOrdinalSort"]; }
            set { this["bOrdinalSort"] = value; }
        }

        /// <summary>
        /// Read on every TitleComparer.Compare call, so a change applies from the next comparison;
        /// False gives plain ordinal order.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool bNaturalSort
        {
            get { return (bool)this["bNaturalSort"]; }
            set { this["bNaturalSort"] = value; }
        }

        /// <summary>
        /// Changing this from the Settings window also shows or collapses the four filter-tip menu
        /// items.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool bFilterTips
        {
            get { return (bool)this["bFilterTips"]; }
            set { this["bFilterTips"] = value; }
        }

        /// <summary>
        /// The five scaling flags are rewritten together whenever one scaling item is chosen, so
        /// afterwards exactly one is True. Both the bicubic flag and the bicubic-hybrid flag turn
        /// on the window's bicubic mode.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool bBicubicSet
        {
            get { return (bool)this["bBicubicSet"]; }
            set { this["bBicubicSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bBicubicHybSet
        {
            get { return (bool)this["bBicubicHybSet"]; }
            set { this["bBicubicHybSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bFantSet
        {
            get { return (bool)this["bFantSet"]; }
            set { this["bFantSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bBilinearSet
        {
            get { return (bool)this["bBilinearSet"]; }
            set { this["bBilinearSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bNearestNeighborSet
        {
            get { return (bool)this["bNearestNeighborSet"]; }
            set { this["bNearestNeighborSet"] = value; }
        }

        /// <summary>
        /// One of the view flags, with bFitSet and bZoomSet. Fit sets only bFitSet, fit-and-zoom
        /// sets both bFitSet and bZoomSet, zoom sets only bZoomSet, and full size sets only this
        /// flag.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bFullsizeSet
        {
            get { return (bool)this["bFullsizeSet"]; }
            set { this["bFullsizeSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool bFitSet
        {
            get { return (bool)this["bFitSet"]; }
            set { this["bFitSet"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bZoomSet
        {
            get { return (bool)this["bZoomSet"]; }
            set { this["bZoomSet"] = value; }
        }

        /// <summary>
        /// A colour that ColorConverter can parse, taken from the Name of the chosen background
        /// list item; a value that fails to parse leaves the background as it was.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Black")]
        public string strBGColor
        {
            get { return (string)this["strBGColor"]; }
            set { this["strBGColor"] = value; }
        }

        /// <summary>
        /// The only setting declared without a default value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection scolBookmarks
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["scolBookmarks"]; }
            set { this["scolBookmarks"] = value; }
        }
    }
}
