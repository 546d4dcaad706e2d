/*
 * Turns bound values into brushes or text for Avalonia bindings. Booleans become success, error or
 * neutral brushes, localized On/Off labels, or their inverse. Byte counts become formatted text,
 * and connection states become status brushes. Three converters expose a shared static Instance
 * and the others do not. Every converter except InverseBoolConverter answers ConvertBack with
 * BindingOperations.DoNothing, so two-way bindings leave the source unchanged.
 */
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Media;
using System;
using System.Globalization;
using LorroNex.Gui.Core.Converters;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Converters
{
    public class BoolToGreenRedConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is bool isTrue)
                return isTrue ? UiColors.SuccessBrush : UiColors.ErrorBrush;
            // A null or non-bool value, such as an unset binding, gets the neutral brush rather
            // than either state colour.
            return UiColors.NeutralBrush;
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
        public static BoolToGreenRedConverter Instance { get; } = new BoolToGreenRedConverter();
    }

    public class BoolToOnOffConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is bool isTrue)
                return isTrue ? LocalizationService.Instance.T("Common_On") : LocalizationService.Instance.T("Common_Off");
            // Non-bool input shows an em dash instead of a localized On or Off.
            return "—";
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
        public static BoolToOnOffConverter Instance { get; } = new BoolToOnOffConverter();
    }

    public class BytesFormatConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Only a boxed long matches; an int, a double or null falls through and shows "0 B".
            if (value is long bytes) return Formatter.FormatBytes(bytes);
            return "0 B";
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
        public static BytesFormatConverter Instance { get; } = new BytesFormatConverter();
    }

    public class ConnectionStateToBrushConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is ConnectionState state)
            {
                // Connecting and Reconnecting share the warning brush, and Error and Blocked share
                // the error brush. Any state not listed here gets the neutral brush.
                return state switch
                {
                    ConnectionState.Connected    => UiColors.SuccessBrush,
                    ConnectionState.Connecting   => UiColors.WarningBrush,
                    ConnectionState.Reconnecting => UiColors.WarningBrush,
                    ConnectionState.Fallback     => UiColors.PendingBrush,
                    ConnectionState.Error        => UiColors.ErrorBrush,
                    ConnectionState.Blocked      => UiColors.ErrorBrush,
                    _                            => UiColors.NeutralBrush,
                };
            }
            return UiColors.NeutralBrush;
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    public class BoolToBrushConverter : IValueConverter
    {
        public IBrush TrueBrush { get; set; } = UiColors.SuccessBrush;
        public IBrush FalseBrush { get; set; } = UiColors.NeutralBrush;

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => value is true ? TrueBrush : FalseBrush;
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    public class InverseBoolConverter : IValueConverter
    {
        /// <summary>
        /// Convert treats non-bool input as true, while ConvertBack treats it as false, so the two
        /// directions differ for null.
        /// </summary>
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => value is bool b ? !b : true;
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
            => value is bool b ? !b : false;
    }
}
