/*
 * Starts the WPF application by hand: Main creates the App, InitializeApp hooks the startup
 * handler and sets the relative start page, and Run then begins the message loop.
 */
using System;
using System.Windows;

namespace Roboreader
{
    public sealed class App : Application
    {
        public static string[] StartupArgs;

        private void App_Startup(object sender, StartupEventArgs e)
        {
            // StartupArgs is set only when at least one command-line argument is given; with none
            // it becomes null, not an empty array.
            if (e.Args.Length > 0)
            {
                StartupArgs = e.Args;
                return;
            }
            StartupArgs = null;
        }

        public void InitializeApp()
        {
            Startup += new StartupEventHandler(App_Startup);
            StartupUri = new Uri(ResourceStrings.ap(1216886730), UriKind.Relative);
        }

        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.InitializeApp();
            app.Run();
        }
    }
}
