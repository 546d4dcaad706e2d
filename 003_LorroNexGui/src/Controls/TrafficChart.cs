/*
 * Draws a live send/receive rate chart as a custom Avalonia control: a background grid, two filled
 * area series scaled to the largest sample, and two text labels. Data arrives through the
 * DataPoints styled property. When that value is an observable collection, the control subscribes
 * to its change events and repaints on each change, marshalling to the UI thread when needed. Each
 * render picks a light or dark set of prebuilt static brushes and pens from the resolved theme,
 * then paints grid, series and labels in that order. With no data or fewer than two samples, a
 * localized placeholder message is centered instead, chosen by IsActive.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Controls;

/// <summary>
/// Paints everything itself in Render rather than composing child controls, so any visual change
/// must go through InvalidateVisual or a property registered with AffectsRender.
/// </summary>
public class TrafficChart : Control
{
    // Theme-aware brush constants: pre-parsed per palette so no Parse / allocation
    // per render tick, and so the chart can follow the app's Light/Dark theme.
    // Light = the default palette; Dark = its counterpart.

    // Light (default) palette
    private static readonly IBrush LightBackgroundBrush = new SolidColorBrush(Color.Parse("#FAFBFC"));
    private static readonly IBrush LightGridBrush = new SolidColorBrush(Color.Parse("#E5E7EB"));
    private static readonly IBrush LightDownStrokeBrush = new SolidColorBrush(Color.Parse("#34C759"));
    private static readonly IBrush LightDownAreaBrush = new SolidColorBrush(Color.Parse("#2200C853"));
    private static readonly IBrush LightUpStrokeBrush = new SolidColorBrush(Color.Parse("#007AFF"));
    private static readonly IBrush LightUpAreaBrush = new SolidColorBrush(Color.Parse("#1A007AFF"));
    private static readonly IBrush LightPlaceholderBrush = new SolidColorBrush(Color.Parse("#9CA3AF"));

    // Dark palette counterpart
    private static readonly IBrush DarkBackgroundBrush = new SolidColorBrush(Color.Parse("#1C1C1E"));
    private static readonly IBrush DarkGridBrush = new SolidColorBrush(Color.Parse("#38383A"));
    private static readonly IBrush DarkDownStrokeBrush = new SolidColorBrush(Color.Parse("#30D158"));
    private static readonly IBrush DarkDownAreaBrush = new SolidColorBrush(Color.Parse("#3330D158"));
    private static readonly IBrush DarkUpStrokeBrush = new SolidColorBrush(Color.Parse("#0A84FF"));
    private static readonly IBrush DarkUpAreaBrush = new SolidColorBrush(Color.Parse("#330A84FF"));
    private static readonly IBrush DarkPlaceholderBrush = new SolidColorBrush(Color.Parse("#6E6E73"));

    // Pens are pre-built per palette so the render loop never allocates a Pen.
    private static readonly Pen LightGridPen = new(LightGridBrush, 1);
    private static readonly Pen DarkGridPen = new(DarkGridBrush, 1);
    private static readonly Pen LightDownStrokePen = new(LightDownStrokeBrush, 1.6);
    private static readonly Pen DarkDownStrokePen = new(DarkDownStrokeBrush, 1.6);
    private static readonly Pen LightUpStrokePen = new(LightUpStrokeBrush, 1.6);
    private static readonly Pen DarkUpStrokePen = new(DarkUpStrokeBrush, 1.6);

    // Constant across every render tick — build once rather than per frame.
    private static readonly Typeface LabelTypeface = new("Inter, Segoe UI");

    /// <summary>
    /// Accepts any enumerable; only values that also implement INotifyCollectionChanged are watched
    /// for in-place changes, so other sequences repaint only when the property itself is
    /// reassigned.
    /// </summary>
    public static readonly StyledProperty<IEnumerable<TrafficDataPoint>?> DataPointsProperty =
        AvaloniaProperty.Register<TrafficChart, IEnumerable<TrafficDataPoint>?>(nameof(DataPoints));

    public static readonly StyledProperty<string> UpLabelProperty =
        AvaloniaProperty.Register<TrafficChart, string>(nameof(UpLabel), "0 bps");

    public static readonly StyledProperty<string> DownLabelProperty =
        AvaloniaProperty.Register<TrafficChart, string>(nameof(DownLabel), "0 bps");

    /// <summary>
    /// Selects only the placeholder message (collecting vs. not active); it has no effect once at
    /// least two samples are present.
    /// </summary>
    public static readonly StyledProperty<bool> IsActiveProperty =
        AvaloniaProperty.Register<TrafficChart, bool>(nameof(IsActive), true);

    /// <summary>
    /// Holds the single collection currently subscribed to, so the handler can be removed later
    /// even though the property value has moved on.
    /// </summary>
    private INotifyCollectionChanged? _observedCollection;

    public IEnumerable<TrafficDataPoint>? DataPoints
    {
        get => GetValue(DataPointsProperty);
        set => SetValue(DataPointsProperty, value);
    }

    public string UpLabel
    {
        get => GetValue(UpLabelProperty);
        set => SetValue(UpLabelProperty, value);
    }

    public string DownLabel
    {
        get => GetValue(DownLabelProperty);
        set => SetValue(DownLabelProperty, value);
    }

    public bool IsActive
    {
        get => GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    static TrafficChart()
    {
        // Assigning any of these four properties schedules a repaint, without an explicit
        // InvalidateVisual in the setters.
        AffectsRender<TrafficChart>(DataPointsProperty, UpLabelProperty, DownLabelProperty, IsActiveProperty);
    }

    public TrafficChart()
    {
        // Keeps polylines, fills and labels from drawing outside the control's own rectangle.
        ClipToBounds = true;
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);

        if (change.Property == ThemeVariantScope.ActualThemeVariantProperty)
        {
            // Palette switches with the theme; repaint so the chart tracks it.
            InvalidateVisual();
        }
        else if (change.Property == DataPointsProperty)
        {
            // Unsubscribes before subscribing so at most one collection ever has this control's
            // handler attached.
            DetachDataPoints(change.GetOldValue<IEnumerable<TrafficDataPoint>?>());
            AttachDataPoints(change.GetNewValue<IEnumerable<TrafficDataPoint>?>());
            InvalidateVisual();
        }
        else if (change.Property == BoundsProperty)
        {
            // Force a repaint on resize so the chart still fills the area.
            InvalidateVisual();
        }
    }

    /// <summary>
    /// Non-observable sequences are ignored here and leave _observedCollection unchanged.
    /// </summary>
    private void AttachDataPoints(IEnumerable<TrafficDataPoint>? points)
    {
        if (points is INotifyCollectionChanged ncc)
        {
            _observedCollection = ncc;
            ncc.CollectionChanged += OnDataPointsCollectionChanged;
        }
    }

    private void DetachDataPoints(IEnumerable<TrafficDataPoint>? points)
    {
        // Removes the handler from whatever is stored in _observedCollection; the argument passed
        // in is not consulted.
        if (_observedCollection != null)
        {
            _observedCollection.CollectionChanged -= OnDataPointsCollectionChanged;
            _observedCollection = null;
        }
    }

    /// <summary>
    /// Collection events may be raised from a background thread, so the repaint request must reach
    /// the UI thread.
    /// </summary>
    private void OnDataPointsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Invalidate synchronously when already on the UI thread; marshal otherwise.
        if (Dispatcher.UIThread.CheckAccess())
        {
            InvalidateVisual();
            return;
        }

        // Posting at Render priority queues the invalidation for the UI thread instead of calling
        // it from the raising thread.
        Dispatcher.UIThread.Post(InvalidateVisual, DispatcherPriority.Render);
    }

    protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
    {
        base.OnDetachedFromVisualTree(e);
        // Drops the event subscription so the collection no longer holds a delegate referencing
        // this control after it leaves the tree.
        DetachDataPoints(null);
    }

    /// <summary>
    /// Resolve the effective theme for this chart. An explicit Dark variant wins;
    /// only when no explicit variant is set do we fall back to
    /// Application.ActualThemeVariant.
    /// </summary>
    private bool IsDarkTheme
    {
        get
        {
            var v = ActualThemeVariant;
            if (v == ThemeVariant.Dark) return true;
            // Default means no variant was set on this control's scope, so the application-wide
            // variant decides.
            if (v == ThemeVariant.Default)
                return Application.Current?.ActualThemeVariant == ThemeVariant.Dark;
            return false; // Light (or any other non-Dark explicit variant)
        }
    }

    public override void Render(DrawingContext context)
    {
        var bounds = Bounds;
        // A zero or negative size would give degenerate geometry and division results, so nothing
        // is drawn.
        if (bounds.Width <= 0 || bounds.Height <= 0)
            return;

        // Select the matching theme palette for this frame (no allocation / Parse).
        bool dark = IsDarkTheme;
        IBrush background = dark ? DarkBackgroundBrush : LightBackgroundBrush;
        Pen gridPen = dark ? DarkGridPen : LightGridPen;
        Pen downStrokePen = dark ? DarkDownStrokePen : LightDownStrokePen;
        IBrush downAreaBrush = dark ? DarkDownAreaBrush : LightDownAreaBrush;
        Pen upStrokePen = dark ? DarkUpStrokePen : LightUpStrokePen;
        IBrush upAreaBrush = dark ? DarkUpAreaBrush : LightUpAreaBrush;
        IBrush upTextBrush = dark ? DarkUpStrokeBrush : LightUpStrokeBrush;
        IBrush downTextBrush = dark ? DarkDownStrokeBrush : LightDownStrokeBrush;
        IBrush placeholderBrush = dark ? DarkPlaceholderBrush : LightPlaceholderBrush;

        // Background fill, no border line; the grid is five horizontal lines.
        context.FillRectangle(background, new Rect(bounds.Size), 0f);

        for (int i = 0; i < 5; i++)
        {
            // Divides the height into six bands and draws the five inner boundaries; for height
            // 120 the lines fall at y = 20, 40, 60, 80 and 100.
            double y = (i + 1) * bounds.Height / 6.0;
            context.DrawLine(gridPen, new Point(0, y), new Point(bounds.Width, y));
        }

        // Six vertical grid lines, drawn before the series so both strokes paint on top.
        for (int i = 0; i < 6; i++)
        {
            // Same scheme across the width with seven bands; for width 700 the lines fall at x =
            // 100 through 600 in steps of 100.
            double x = (i + 1) * bounds.Width / 7.0;
            context.DrawLine(gridPen, new Point(x, 0), new Point(x, bounds.Height));
        }

        var points = DataPoints;

        // Draw placeholder text in the CENTER of the chart area.
        if (points == null)
        {
            DrawPlaceholder(context, bounds, placeholderBrush);
            return;
        }

        // Lists are indexed directly; any other sequence is copied once per frame so it can be
        // counted and indexed.
        var data = points as IList<TrafficDataPoint> ?? points.ToList();
        if (data.Count < 2)
        {
            DrawPlaceholder(context, bounds, placeholderBrush);
            return;
        }

        // Starting at 1 keeps the divisor positive when every sample is zero, so all points sit on
        // the bottom edge.
        double maxBps = 1;
        foreach (var p in data)
        {
            if (p.SendRateBps > maxBps) maxBps = p.SendRateBps;
            if (p.ReceiveRateBps > maxBps) maxBps = p.ReceiveRateBps;
        }

        // Scale to the largest sample; low traffic renders a near-flat line at the bottom.
        if (maxBps < 1) maxBps = 1;

        var upPoints = new List<Point>();
        var downPoints = new List<Point>();

        int count = data.Count;
        // Spreads samples evenly so the first lands at x = 0 and the last at the right edge; width
        // 300 with 4 samples gives stepX = 100 and x = 0, 100, 200, 300.
        double stepX = bounds.Width / Math.Max(count - 1, 1);

        for (int i = 0; i < count; i++)
        {
            var p = data[i];
            // The 0.95 factor leaves 5% headroom at the top; with height 100, maxBps 100 and a
            // receive rate of 50, yDown = 100 - 47.5 = 52.5.
            double x = i * stepX;
            // Receive/Down series.
            double yDown = bounds.Height - (p.ReceiveRateBps / maxBps * bounds.Height * 0.95);
            // Send/Up series.
            double yUp = bounds.Height - (p.SendRateBps / maxBps * bounds.Height * 0.95);
            downPoints.Add(new Point(x, yDown));
            upPoints.Add(new Point(x, yUp));
        }

        // Each series is a filled area closed along the bottom edge, with its
        // polyline stroked on top.
        if (downPoints.Count >= 2)
        {
            var downGeo = new PathGeometry();
            // Starting at the bottom-left corner and closing the figure lets the area run from the
            // baseline up to the series line.
            var downFigure = new PathFigure { StartPoint = new Point(0, bounds.Height), IsClosed = true };
            downFigure.Segments!.Add(new PolyLineSegment { Points = downPoints });
            // Drops from the last sample to the bottom-right corner; the closed figure then
            // returns along the bottom edge to the start.
            downFigure.Segments.Add(new LineSegment { Point = new Point(bounds.Width, bounds.Height) });
            downGeo.Figures!.Add(downFigure);
            // Fills without a pen, so the shaded area has no outline of its own.
            context.DrawGeometry(downAreaBrush, null, downGeo);
            var downStroke = downStrokePen;
            // The open polyline is stroked separately so only the data line gets an edge, not the
            // baseline or the vertical sides of the area.
            context.DrawGeometry(null, downStroke, new PolylineGeometry(downPoints, false));
        }

        if (upPoints.Count >= 2)
        {
            var upGeo = new PathGeometry();
            var upFigure = new PathFigure { StartPoint = new Point(0, bounds.Height), IsClosed = true };
            upFigure.Segments!.Add(new PolyLineSegment { Points = upPoints });
            upFigure.Segments.Add(new LineSegment { Point = new Point(bounds.Width, bounds.Height) });
            upGeo.Figures!.Add(upFigure);
            // Up series is filled after the down series, so where the two overlap its translucent
            // fill is painted on top.
            context.DrawGeometry(upAreaBrush, null, upGeo);
            var upStroke = upStrokePen;
            context.DrawGeometry(null, upStroke, new PolylineGeometry(upPoints, false));
        }

        // Invariant culture keeps label shaping the same regardless of the user's locale; the
        // label strings themselves are passed in already formatted.
        var upText = new FormattedText(
            $"↑ {UpLabel}",
            CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight,
            LabelTypeface,
            11,
            upTextBrush);

        var downText = new FormattedText(
            $"↓ {DownLabel}",
            CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight,
            LabelTypeface,
            11,
            downTextBrush);

        // Down label sits 10 px from the left and 8 px from the top; the up label is stacked
        // beneath it with a 2 px gap, e.g. at y = 24 for a 14 px tall line.
        context.DrawText(downText, new Point(10, 8));
        context.DrawText(upText, new Point(10, 8 + downText.Height + 2));
    }

    // Center the placeholder text in the chart area.
    private void DrawPlaceholder(DrawingContext context, Rect bounds, IBrush placeholderBrush)
    {
        var ft = new FormattedText(
            IsActive ? LocalizationService.Instance.T("Traffic_Collecting") : LocalizationService.Instance.T("Traffic_NotActive"),
            CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight,
            LabelTypeface,
            13,
            placeholderBrush);

        // Centers by subtracting the measured text size; a 200 px wide control with 80 px wide
        // text gives x = 60. Text wider than the control gives a negative x and is clipped.
        double x = (bounds.Width - ft.Width) / 2;
        double y = (bounds.Height - ft.Height) / 2;
        context.DrawText(ft, new Point(x, y));
    }
}
