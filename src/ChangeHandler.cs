namespace Roboreader
{
    /// <summary>Called by the Settings window with the control whose setting changed.</summary>
    public delegate void ChangeHandler(object sender, System.Windows.RoutedEventArgs args);
}
