/*
 * Builds one row for a diagnostic check in code: a coloured status dot, the check's name, its time
 * and a wrapping message. Each part binds by property name to whatever data context the row
 * receives. The dot spans both grid rows in the first column. The name and time share the top row,
 * and the message sits below them.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace LorroNex.Gui.Views.Pages
{
    /// <summary>System health diagnostics page.</summary>
    public partial class DiagnosticsPage : UserControl
    {
        /// <summary>Builds the row shown for a single diagnostic check.</summary>
        private Control BuildDiagnosticEntry()
        {
            // The Auto columns size to the dot and the time, and the star column gives the name
            // and message all remaining width.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
                RowDefinitions = new RowDefinitions("Auto,Auto"),
                Margin = new Thickness(4)
            };

            var statusDot = new Border
            {
                Width = 10,
                Height = 10,
                CornerRadius = new CornerRadius(5),
                Margin = new Thickness(0, 0, 8, 0)
            };
            Grid.SetRowSpan(statusDot, 2);
            Grid.SetColumn(statusDot, 0);
            // The converter is looked up once when the row is built, and the `as` cast yields null
            // if the resource is not an IValueConverter. The brushes below instead follow later
            // resource changes through their observables.
            statusDot.Bind(Border.BackgroundProperty, new Binding("IsHealthy")
            {
                Converter = this.FindResource("BoolToGreenRed") as IValueConverter
            });
            grid.Children.Add(statusDot);

            var nameText = new TextBlock
            {
                FontSize = 12,
                FontWeight = FontWeight.Medium
            };
            Grid.SetRow(nameText, 0);
            Grid.SetColumn(nameText, 1);
            nameText.Bind(TextBlock.TextProperty, new Binding("Name"));
            grid.Children.Add(nameText);

            var timeText = new TextBlock
            {
                FontSize = 10
            };
            Grid.SetRow(timeText, 0);
            Grid.SetColumn(timeText, 2);
            // The HH:mm:ss format uses a 24-hour clock, so a check at 2:05:09 pm shows as
            // 14:05:09.
            timeText.Bind(TextBlock.TextProperty, new Binding("Timestamp") { StringFormat = "{0:HH:mm:ss}" });
            timeText.Bind(TextBlock.ForegroundProperty, timeText.GetResourceObservable("MacTextTertiaryBrush"));
            grid.Children.Add(timeText);

            var messageText = new TextBlock
            {
                FontSize = 11,
                TextWrapping = TextWrapping.Wrap
            };
            Grid.SetRow(messageText, 1);
            Grid.SetColumn(messageText, 1);
            // Spanning columns 1 and 2 lets long messages run under the timestamp rather than
            // stopping at the name column.
            Grid.SetColumnSpan(messageText, 2);
            messageText.Bind(TextBlock.TextProperty, new Binding("Message"));
            messageText.Bind(TextBlock.ForegroundProperty, messageText.GetResourceObservable("MacTextSecondaryBrush"));
            grid.Children.Add(messageText);

            return grid;
        }
    }
}
