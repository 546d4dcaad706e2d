using Avalonia.Media;

namespace LorroNex.Gui;

/// <summary>Fixed status brushes used by the converters.</summary>
public static class UiColors
{
    public static IBrush SuccessBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#34C759"));
    public static IBrush WarningBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#FF9500"));
    public static IBrush ErrorBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#FF3B30"));
    public static IBrush InfoBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#007AFF"));
    public static IBrush PendingBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#AF52DE"));
    public static IBrush NeutralBrush { get; } = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Color.Parse("#8E8E93"));
}
