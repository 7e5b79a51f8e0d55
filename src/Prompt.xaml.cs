/*
 * Builds this window's content in code once it loads. The content is a bold, clickable line whose
 * click passes the same text to Process.Start and, when a duration is stored in application
 * settings, a smaller line describing it. The duration sentence uses the largest unit above zero
 * among weeks, days and hours, plus the next unit down. Seconds, and minutes on their own, never
 * produce a line. Escape or a mouse-up on the close button closes the window.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Roboreader
{
    public sealed partial class Prompt : Window
    {
        public Prompt()
        {
            InitializeComponent();
        }

        private void CloseButton_MouseUp(object obj, MouseButtonEventArgs e)
        {
            Close();
        }

        private void DragArea_MouseDown(object obj, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void Window_Loaded(object obj, RoutedEventArgs e)
        {
            StackPanel panel = new StackPanel();
            ContentGrid.Children.Add(panel);
            TextBlock linkText = new TextBlock();
            linkText.FontWeight = FontWeights.Bold;
            linkText.TextAlignment = TextAlignment.Center;
            linkText.FontSize = 16.0;
            linkText.Text = string.Empty;
            linkText.Margin = new Thickness(0.0, 48.0, 0.0, 12.0);
            linkText.Foreground = Brushes.White;
            linkText.HorizontalAlignment = HorizontalAlignment.Center;
            // The leading LineBreak puts the visible link text one line below the 48-unit top
            // margin.
            linkText.Inlines.Add(new LineBreak());
            linkText.Inlines.Add(new Run(ResourceStrings.ap(1216874045)));
            // Clicking anywhere in the block runs Link_MouseUp, and ForceCursor keeps the hand
            // cursor shown over all of it.
            linkText.MouseUp += new MouseButtonEventHandler(Link_MouseUp);
            linkText.ForceCursor = true;
            linkText.Cursor = Cursors.Hand;
            panel.Children.Add(linkText);
            double seconds = Roboreader.Properties.Settings.Default.seconds;
            double minutes = Roboreader.Properties.Settings.Default.minutes;
            double hours = Roboreader.Properties.Settings.Default.hours;
            double days = Roboreader.Properties.Settings.Default.days;
            double weeks = Roboreader.Properties.Settings.Default.weeks;
            string text = string.Empty;
            // Only the first unit above zero is used, checked from weeks down to hours. Example:
            // weeks 0, days 2, hours 5 takes the days branch and gives the opening string, "2",
            // the day string, the string added for counts over 1, a joiner, "5", the hour string
            // and that suffix, then the day branch's closing string.
            if (weeks > 0.0)
            {
                text = ResourceStrings.ap(1216886641) + Convert.ToString(weeks) + ResourceStrings.ap(1216886619) + ((weeks > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                // The next smaller unit is added only when it is greater than 1, so a value of
                // exactly 1 or a fraction is left out.
                if (days > 1.0)
                {
                    // string.Concat and Convert.ToString both format the double with the current
                    // culture, so 1.5 can appear as 1,5.
                    text = string.Concat(text, ResourceStrings.ap(1216886567), days, ResourceStrings.ap(1216886579), (days > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                }
                text += ResourceStrings.ap(1216886590);
            }
            else if (days > 0.0)
            {
                text = ResourceStrings.ap(1216886641) + Convert.ToString(days) + ResourceStrings.ap(1216886579) + ((days > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                if (hours > 1.0)
                {
                    text = string.Concat(text, ResourceStrings.ap(1216886567), hours, ResourceStrings.ap(1216886536), (hours > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                }
                text += ResourceStrings.ap(1216875830);
            }
            else if (hours > 0.0)
            {
                text = ResourceStrings.ap(1216886641) + Convert.ToString(hours) + ResourceStrings.ap(1216886536) + ((hours > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                if (minutes > 1.0)
                {
                    text = string.Concat(text, ResourceStrings.ap(1216886567), minutes, ResourceStrings.ap(1216886548), (minutes > 1.0) ? ResourceStrings.ap(1216878538) : string.Empty);
                }
                text += ResourceStrings.ap(1216886754);
            }
            // With weeks, days and hours all at zero or below, text stays empty and no duration
            // line is added.
            if (text != string.Empty)
            {
                TextBlock durationText = new TextBlock();
                durationText.FontSize = 12.0;
                durationText.Text = string.Empty;
                durationText.Foreground = Brushes.White;
                durationText.TextAlignment = TextAlignment.Center;
                durationText.HorizontalAlignment = HorizontalAlignment.Center;
                durationText.Inlines.Add(new Run(text));
                durationText.Inlines.Add(new LineBreak());
                panel.Children.Add(durationText);
            }
        }

        private void Window_KeyDown(object obj, KeyEventArgs e)
        {
            if (e != null && e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void Link_MouseUp(object obj, MouseButtonEventArgs e)
        {
            // Any exception from Process.Start is discarded, so a failed launch shows nothing and
            // leaves the window open.
            try
            {
                Process.Start(ResourceStrings.ap(1216874045));
            }
            catch (Exception)
            {
            }
        }
    }
}
