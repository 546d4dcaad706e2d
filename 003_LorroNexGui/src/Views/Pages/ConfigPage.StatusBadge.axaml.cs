/*
 * Builds a small green badge that shows the localized "Active" label only while the inherited data
 * context reports IsActive.
 */
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Views.Pages;

public partial class ConfigPage : Avalonia.Controls.UserControl
{
    private static Control BuildStatusBadge()
    {
        var badge = new Border
        {
            CornerRadius = new CornerRadius(3),
            Padding = new Thickness(6, 1, 6, 1),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Center,
            [!Visual.IsVisibleProperty] = new Binding("IsActive"),
        };
        // The brush is looked up through the resource tree, so it resolves once the badge is
        // attached and follows later changes to that resource.
        badge.Bind(Border.BackgroundProperty, badge.GetResourceObservable("MacSystemGreenBrush"));

        badge.Child = new TextBlock
        {
            [!TextBlock.TextProperty] = new Binding("Active") { Source = LocalizationService.Instance },
            FontSize = 10,
            Foreground = Brushes.White,
            FontWeight = FontWeight.SemiBold,
        };

        return badge;
    }
}
