/*
 * Builds, in code, one row of a diagnostics list as a Grid whose controls bind to the row's data
 * context: Title, Subtitle, Detail, IsUnavailable, UptimeMs and ErrorCount. Build_2 lays the title
 * and subtitle out on the left and the detail, status badge and uptime in row 0 to their right,
 * with the error count under the uptime in row 1. Colours come from resource lookups, and the
 * status badge's converters come from FindConverter.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Views.Pages;

public partial class DiagnosticsPage : UserControl
{
    private partial class XamlClosure_8
    {
        /// <summary>
        /// Each call returns a fresh, unparented Grid, so every list item gets its own control
        /// tree.
        /// </summary>
        public static object Build_2(IServiceProvider serviceProvider)
        {
            // The first column is star-sized and the rest are Auto, so the title column takes
            // whatever width the detail, badge and uptime columns leave and is the one that
            // shrinks.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto,Auto,Auto"),
                Margin = new Thickness(6, 4, 6, 4),
                RowDefinitions = new RowDefinitions("Auto,Auto")
            };

            var titlePanel = new StackPanel { Spacing = 1 };
            grid.Children.Add(titlePanel);
            Grid.SetRow(titlePanel, 0);
            Grid.SetColumn(titlePanel, 0);

            var title = new TextBlock
            {
                FontSize = 12,
                FontWeight = FontWeight.Medium
            };
            titlePanel.Children.Add(title);
            // These bindings set no Source, so they resolve against the DataContext the grid
            // inherits from its list item.
            title.Bind(TextBlock.TextProperty, new Binding("Title"));

            var subtitle = new TextBlock
            {
                FontSize = 10,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            titlePanel.Children.Add(subtitle);
            subtitle.Bind(TextBlock.TextProperty, new Binding("Subtitle"));
            // A resource observable rather than a fixed brush keeps the colour in step if the
            // resource is replaced later, such as on a theme change.
            subtitle.Bind(TextBlock.ForegroundProperty, subtitle.GetResourceObservable("MacTextTertiaryBrush"));

            var detail = new TextBlock
            {
                FontSize = 11,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(12, 0, 0, 0)
            };
            grid.Children.Add(detail);
            Grid.SetRow(detail, 0);
            Grid.SetColumn(detail, 1);
            detail.Bind(TextBlock.TextProperty, new Binding("Detail"));
            detail.Bind(TextBlock.ForegroundProperty, detail.GetResourceObservable("MacTextSecondaryBrush"));

            var badge = new Border
            {
                CornerRadius = new CornerRadius(3),
                Padding = new Thickness(6, 1, 6, 1),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(12, 0, 0, 0)
            };
            grid.Children.Add(badge);
            Grid.SetRow(badge, 0);
            Grid.SetColumn(badge, 2);
            // The badge colour and its text both come from the negation of IsUnavailable, each
            // through its own application-level converter.
            badge.Bind(Border.BackgroundProperty, new Binding("!IsUnavailable")
            {
                Converter = FindConverter("BoolToGreenRed")
            });

            var badgeText = new TextBlock
            {
                FontSize = 10,
                FontWeight = FontWeight.SemiBold,
                Foreground = Brushes.White
            };
            badge.Child = badgeText;
            badgeText.Bind(TextBlock.TextProperty, new Binding("!IsUnavailable")
            {
                Converter = FindConverter("BoolToOnOff")
            });

            var uptime = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(12, 0, 0, 0),
                FontSize = 12,
                FontWeight = FontWeight.SemiBold
            };
            grid.Children.Add(uptime);
            Grid.SetRow(uptime, 0);
            Grid.SetColumn(uptime, 3);

            var uptimeValue = new Run();
            // F1 keeps one decimal place, so an uptime of 1234.567 shows as 1234.6.
            uptimeValue.Bind(Run.TextProperty, new Binding("UptimeMs") { StringFormat = "{0:F1}" });
            uptime.Inlines!.Add(uptimeValue);
            uptime.Inlines.Add(" ");

            // The unit is a separate Run so it can use a smaller font and the secondary brush
            // while sharing one TextBlock with the value.
            var uptimeUnit = new Run
            {
                Text = " ms",
                FontSize = 10
            };
            uptimeUnit.Bind(TextElement.ForegroundProperty, uptimeUnit.GetResourceObservable("MacTextSecondaryBrush"));
            uptime.Inlines.Add(uptimeUnit);

            var errors = new TextBlock
            {
                FontSize = 10,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(12, 2, 0, 0)
            };
            grid.Children.Add(errors);
            // Row 1, column 3 puts the error count directly under the uptime; the other cells of
            // row 1 stay empty.
            Grid.SetRow(errors, 1);
            Grid.SetColumn(errors, 3);
            errors.Bind(TextBlock.ForegroundProperty, errors.GetResourceObservable("MacTextTertiaryBrush"));

            var errorCount = new Run();
            errorCount.Bind(Run.TextProperty, new Binding("ErrorCount"));
            errors.Inlines!.Add(errorCount);
            errors.Inlines.Add(" ");

            var errorLabel = new Run();
            // An explicit Source makes this path index LocalizationService.Instance with the key
            // Item instead of reading the row's data context.
            errorLabel.Bind(Run.TextProperty, new Binding("[Item]")
            {
                Source = LocalizationService.Instance
            });
            errors.Inlines.Add(errorLabel);

            return grid;
        }

        private static IValueConverter? FindConverter(string key)
        {
            // Returns null when there is no running application, the key is not found, or the
            // resource is not an IValueConverter; the binding then runs with no converter.
            return Application.Current is { } application && application.TryFindResource(key, out var value)
                ? value as IValueConverter
                : null;
        }
    }
}
