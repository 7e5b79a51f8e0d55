/*
 * Help window whose text block is filled in code when the window loads. It closes on a mouse-up
 * over the close button or on Escape, and pressing a mouse button on the drag area moves the
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Roboreader
{
    public sealed partial class Help : Window
    {
        public Help()
        {
            InitializeComponent();
        }

        private void CloseButton_MouseUp(object obj, MouseButtonEventArgs e)
        {
            Close();
        }

        private void DragArea_MouseDown(object obj, MouseButtonEventArgs e)
        {
            // WPF's DragMove throws InvalidOperationException unless the left button is down, and
            // this handler runs for any button's MouseDown.
            DragMove();
        }

        private void Window_Loaded(object obj, RoutedEventArgs e)
        {
            // Five runs are appended with two LineBreaks between each pair, giving a blank line
            // between paragraphs; every call appends, so the inlines are never cleared first.
            HelpText.Inlines.Add(new Run(ResourceStrings.ap(1216874239)));
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new Run(ResourceStrings.ap(1216873764)));
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new Run(ResourceStrings.ap(1216873753)));
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new Run(ResourceStrings.ap(1216873504)));
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new LineBreak());
            HelpText.Inlines.Add(new Run(ResourceStrings.ap(1216873659)));
        }

        private void Window_KeyDown(object obj, KeyEventArgs e)
        {
            // The null check lets the handler be called without event args.
            if (e != null && e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
