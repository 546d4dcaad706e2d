/*
 * Builds one diagnostic result row in code: a three-column grid showing a name and detail, a
 * status, and a duration in milliseconds. Every value comes from bindings on the row's inherited
 * DataContext, and text colours come from theme resources.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;

namespace LorroNex.Gui.Views.Pages;

public partial class DiagnosticsPage : UserControl
{
    private static Control BuildResultRow()
    {
        // The first column is star-sized and takes the leftover width, so the name and detail trim
        // with ellipsis while status and duration keep their natural width.
        var root = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,Auto,Auto"),
            Margin = new Thickness(6, 3, 6, 3)
        };

        var titlePanel = new StackPanel { Spacing = 0 };
        Grid.SetColumn(titlePanel, 0);

        var nameText = new TextBlock
        {
            FontSize = 12,
            FontWeight = FontWeight.Medium,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
        // Binding paths resolve against the row's DataContext, so the item must expose Name,
        // Detail, Status and DurationMs.
        nameText.Bind(TextBlock.TextProperty, new Binding("Name"));
        titlePanel.Children.Add(nameText);

        var detailText = new TextBlock
        {
            FontSize = 10,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
        detailText.Bind(TextBlock.TextProperty, new Binding("Detail"));
        // A dynamic resource keeps the brush linked to the resource key, so a theme change
        // recolours the text without rebuilding the row.
        detailText.Bind(TextBlock.ForegroundProperty, new DynamicResourceExtension("MacTextTertiaryBrush"));
        titlePanel.Children.Add(detailText);

        root.Children.Add(titlePanel);

        var statusText = new TextBlock
        {
            FontSize = 11,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(12, 0, 0, 0)
        };
        Grid.SetColumn(statusText, 1);
        statusText.Bind(TextBlock.TextProperty, new Binding("Status"));
        statusText.Bind(TextBlock.ForegroundProperty, new DynamicResourceExtension("MacTextSecondaryBrush"));
        root.Children.Add(statusText);

        // Separate runs let the bound number and the smaller, dimmer unit share one TextBlock with
        // different styling.
        var durationRun = new Run();
        durationRun.Bind(Run.TextProperty, new Binding("DurationMs"));

        var unitRun = new Run
        {
            Text = " ms",
            FontSize = 10
        };
        unitRun.Bind(TextElement.ForegroundProperty, new DynamicResourceExtension("MacTextSecondaryBrush"));

        var durationText = new TextBlock
        {
            FontSize = 11,
            FontWeight = FontWeight.SemiBold,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(12, 0, 0, 0),
            Inlines = new InlineCollection
            {
                durationRun,
                " ",
                unitRun
            }
        };
        Grid.SetColumn(durationText, 2);
        root.Children.Add(durationText);

        return root;
    }
}
