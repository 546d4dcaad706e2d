/*
 * Declares the event delegates raised when a layout algorithm, colorizer, data adapter or
 * selection changes. It also declares the enumerations that configure title docking, tree map and
 * sunburst layout, legends, printing and colorization.
 */
using CYMENEX.Utils;

namespace CYMENEX.XtraTreeMap {
    public delegate void LayoutAlgorithmChangedEventHandler(object sender, LayoutAlgorithmChangedEventArgs e);
    public delegate void ColorizerChangedEventHandler(object sender, ColorizerChangedEventArgs e);
    public delegate void DataAdapterChangedEventHandler(object sender, DataAdapterChangedEventArgs e);

    /// <summary>
    /// Values start at 1, so default(TitleDockStyle), which is 0, matches no named member.
    /// </summary>
    public enum TitleDockStyle {
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4
    }
    public enum TreeMapLayoutDirection {
        TopLeftToBottomRight,
        BottomLeftToTopRight,
        TopRightToBottomLeft,
        BottomRightToTopLeft,
    }
    public enum TreeMapSliceAndDiceLayoutMode {
        Auto,
        Vertical,
        Horizontal,
    }
    public enum SunburstSweepDirection {
        Clockwise,
        Counterclockwise,
    }
    public enum SunburstLabelDisplayMode {
        Horizontal,
        Radial,
        Tangent,
    }
    public enum SunburstHighlightMode {
        None,
        Single,
        PathFromRoot,
        WholeGroup,
    }
    /// <summary>
    /// The two outside positions take the ends of the numeric range, 0 and 4, and the inside
    /// positions 1 to 3 lie between them; LegendVerticalAlignment follows the same scheme.
    /// </summary>
    public enum LegendHorizontalAlignment {
        LeftOutside = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        RightOutside = 4,
    }
    public enum LegendVerticalAlignment {
        TopOutside = 0,
        Top = 1,
        Center = 2,
        Bottom = 3,
        BottomOutside = 4,
    }
    public enum LegendDirection {
        TopToBottom = 0,
        BottomToTop = 1,
        LeftToRight = 2,
        RightToLeft = 3,
    }
    public enum PrintSizeMode {
        Normal,
        Zoom,
        Stretch,
    }
    public enum GradientColorizerMode {
        ByGroupLevel,
        ByItemIndex,
    }
    public enum PaletteScaleMode {
        Repeat,
        Extrapolate,
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);


}
