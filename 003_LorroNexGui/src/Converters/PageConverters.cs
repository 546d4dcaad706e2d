using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Media;
using System;
using System.Globalization;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Converters
{
    /// <summary>True for a non-null value; a string must also be non-empty.</summary>
    public class NotNullToBoolConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => value is string s ? !string.IsNullOrEmpty(s) : value != null;
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>True when the bound page is the one the parameter names (case-insensitive).</summary>
    public class PageEqualsConverter : StringEqualsConverter
    {
    }

    /// <summary>Turns a page name into a NavigationPage.</summary>
    public class StringToNavigationPageConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => Enum.TryParse<NavigationPage>(value?.ToString(), true, out var page) ? page : BindingOperations.DoNothing;
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>Colour of a notification's dot by its type (NotificationType or its name).</summary>
    public class NotificationTypeToBrushConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var type = value switch
            {
                NotificationType t => t,
                string s when Enum.TryParse<NotificationType>(s, true, out var parsed) => parsed,
                _ => NotificationType.Info,
            };
            return type switch
            {
                NotificationType.Success => UiColors.SuccessBrush,
                NotificationType.Warning => UiColors.WarningBrush,
                NotificationType.Error => UiColors.ErrorBrush,
                _ => UiColors.InfoBrush,
            };
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>Badge colour of a log level name.</summary>
    public class LogLevelBrushConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var level = value?.ToString() ?? string.Empty;
            if (level.StartsWith("Err", StringComparison.OrdinalIgnoreCase)
                || level.StartsWith("Fatal", StringComparison.OrdinalIgnoreCase)
                || level.StartsWith("Crit", StringComparison.OrdinalIgnoreCase))
                return UiColors.ErrorBrush;
            if (level.StartsWith("Warn", StringComparison.OrdinalIgnoreCase))
                return UiColors.WarningBrush;
            if (level.StartsWith("Info", StringComparison.OrdinalIgnoreCase))
                return UiColors.InfoBrush;
            return UiColors.NeutralBrush;
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>A peer's byte counter (a long) as "1.5 KB".</summary>
    public class PeerBytesConverter : BytesFormatConverter
    {
    }

    /// <summary>Status dot: green while running, grey otherwise.</summary>
    public class RunningDotConverter : BoolToBrushConverter
    {
    }

    /// <summary>True when the value's text equals the parameter's (case-insensitive).</summary>
    public class StringEqualsConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => string.Equals(value?.ToString(), parameter?.ToString(), StringComparison.OrdinalIgnoreCase);
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>Maps a node or peer to its OS family.</summary>
    internal static class OsFamily
    {
        public static string Of(object? value)
        {
            var os = value switch
            {
                PeerInfo p => string.IsNullOrEmpty(p.OsName) ? p.Platform : p.OsName,
                NodeInfo n => n.OsName,
                _ => null,
            } ?? string.Empty;
            if (os.Contains("win", StringComparison.OrdinalIgnoreCase)) return "windows";
            if (os.Contains("mac", StringComparison.OrdinalIgnoreCase) || os.Contains("darwin", StringComparison.OrdinalIgnoreCase)
                || os.Contains("ios", StringComparison.OrdinalIgnoreCase)) return "apple";
            if (os.Contains("android", StringComparison.OrdinalIgnoreCase)) return "android";
            if (os.Contains("linux", StringComparison.OrdinalIgnoreCase) || os.Contains("ubuntu", StringComparison.OrdinalIgnoreCase)
                || os.Contains("debian", StringComparison.OrdinalIgnoreCase)) return "linux";
            return "other";
        }
    }

    /// <summary>A white OS glyph (drawn from a path) for a node or peer.</summary>
    public class OsIconConverter : IValueConverter
    {
        private static readonly IPen GlyphPen = new Avalonia.Media.Immutable.ImmutablePen(new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Colors.White), 1.4, lineCap: PenLineCap.Round, lineJoin: PenLineJoin.Round);

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            var path = OsFamily.Of(value) switch
            {
                "windows" => "M2 3l5-0.7v5.2H2z M8 2.2l6-0.9v6.2H8z M2 8.5h5v5.2l-5-0.7z M8 8.5h6v6.2l-6-0.9z",
                "apple" => "M8 4.5c1-1.8 2.5-2 2.5-2 M5.5 5c-2 0-3 1.8-3 3.8 0 2.7 1.8 5.2 3 5.2 0.9 0 1.3-0.5 2.5-0.5s1.6 0.5 2.5 0.5c1.2 0 3-2.5 3-5.2 0-2-1-3.8-3-3.8-1 0-1.7 0.5-2.5 0.5S6.5 5 5.5 5z",
                "android" => "M3 7h10v5a1 1 0 0 1-1 1H4a1 1 0 0 1-1-1z M3 6a5 4 0 0 1 10 0z M5 2l1 2 M11 2l-1 2",
                "linux" => "M8 1.5c-2 0-2.8 1.8-2.8 3.8 0 1.5-1.7 3-2.2 5 0.8 1.2 2.7 3.2 5 3.2s4.2-2 5-3.2c-0.5-2-2.2-3.5-2.2-5 0-2-0.8-3.8-2.8-3.8z",
                _ => "M2 3h12v8H2z M5 14h6 M8 11v3",
            };
            return new DrawingImage(new GeometryDrawing { Geometry = Geometry.Parse(path), Pen = GlyphPen });
        }
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }

    /// <summary>Background colour of the OS badge for a node or peer.</summary>
    public class OsIconColorConverter : IValueConverter
    {
        private static readonly IBrush Windows = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#0078D4"));
        private static readonly IBrush Apple = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#1D1D1F"));
        private static readonly IBrush Android = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#3DDC84"));
        private static readonly IBrush Linux = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#E95420"));

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
            => OsFamily.Of(value) switch
            {
                "windows" => Windows,
                "apple" => Apple,
                "android" => Android,
                "linux" => Linux,
                _ => UiColors.NeutralBrush,
            };
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => BindingOperations.DoNothing;
    }
}
