/*
 * Registers the window's value converters under string keys and builds the row used to show one
 * notification: a colored dot, wrapping message text and a short time. The dot looks up its
 * converter with FindResource, so the converters must already be in resources this window can
 * reach when BuildNotificationItem runs. If they are not, the cast yields null and the dot binds
 * without a converter.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using LorroNex.Gui.Converters;

namespace LorroNex.Gui.Views;

public partial class MainWindow : Window
{
    /// <summary>
    /// These keys are the names used to look converters up, such as "NotificationTypeToBrush"
    /// below, so a renamed key breaks those lookups.
    /// </summary>
    private static void AddConverterResources(IResourceDictionary resources)
    {
        resources["BoolToBrush"] = new BoolToBrushConverter();
        resources["NotNullToBool"] = new NotNullToBoolConverter();
        resources["PageEquals"] = new PageEqualsConverter();
        resources["ConnectionStateToBrush"] = new ConnectionStateToBrushConverter();
        resources["InverseBool"] = new InverseBoolConverter();
        resources["NotificationTypeToBrush"] = new NotificationTypeToBrushConverter();
        resources["StringToNavigationPage"] = new StringToNavigationPageConverter();
    }

    private Grid BuildNotificationItem()
    {
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
            Margin = new Thickness(8, 6, 8, 6)
        };
        // With handledEventsToo false, presses that a child has already handled are not delivered
        // here.
        grid.AddHandler(InputElement.PointerPressedEvent, OnNotificationItemPointerPressed,
            RoutingStrategies.Direct | RoutingStrategies.Bubble, false);

        var typeIndicator = new Ellipse
        {
            Width = 8,
            Height = 8,
            Margin = new Thickness(0, 0, 10, 0),
            VerticalAlignment = VerticalAlignment.Center
        };
        typeIndicator.Bind(Shape.FillProperty, new Binding("MessageTypeKey")
        {
            Converter = this.FindResource("NotificationTypeToBrush") as IValueConverter
        });
        grid.Children.Add(typeIndicator);

        var messageText = new TextBlock
        {
            FontSize = 12,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center
        };
        // Column 1 is the star column, so the message takes the width left between the two Auto
        // columns and wraps there.
        Grid.SetColumn(messageText, 1);
        messageText.Bind(TextBlock.TextProperty, new Binding("Message"));
        // A resource observable keeps the brush current if the resource is replaced later.
        messageText.Bind(TextBlock.ForegroundProperty, messageText.GetResourceObservable("MacTextPrimaryBrush"));
        grid.Children.Add(messageText);

        var timeText = new TextBlock
        {
            FontSize = 10,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(8, 0, 0, 0)
        };
        Grid.SetColumn(timeText, 2);
        // This shows the time in 24-hour form, for example 14:05, and leaves out the date.
        timeText.Bind(TextBlock.TextProperty, new Binding("Timestamp") { StringFormat = "{0:HH:mm}" });
        timeText.Bind(TextBlock.ForegroundProperty, timeText.GetResourceObservable("MacTextSecondaryBrush"));
        grid.Children.Add(timeText);

        return grid;
    }
}
