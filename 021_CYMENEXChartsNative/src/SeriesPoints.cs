/*
 * Models the points a crosshair shows and the groups they are collected into. A series or
 * indicator point carries its projections on both axes, an anchor point and a point center, and
 * builds its label and group-header text by running a pattern through PatternParser with a pattern
 * holder and context objects that each subclass supplies. Points whose anchor values are exactly
 * equal share one CrosshairPointsGroup, where points from the same series are placed next to each
 * other. ConstructSeriesText must run before CrosshairSeriesText returns anything but null.
 */
namespace CYMENEX.Charts.Native
{
    using CYMENEX.Utils;
    using System.Collections.Generic;

    public class CrosshairElementPoint
    {
        /// <summary>
        /// Both references are set only from within the assembly and stay null until then.
        /// </summary>
        private CrosshairLine crosshairLine;
        private CrosshairAxisInfo crosshairAxisInfo;

        public CrosshairLine CrosshairLine
        {
            get => 
                this.crosshairLine;
            internal set => 
                this.crosshairLine = value;
        }

        public CrosshairAxisInfo CrosshairAxisInfo
        {
            get => 
                this.crosshairAxisInfo;
            internal set => 
                this.crosshairAxisInfo = value;
        }
    }

    public class CrosshairLegendPoint : CrosshairElementPoint
    {
        private readonly ILegendItem legendItem;

        public CrosshairLegendPoint(ILegendItem legendItem)
        {
            this.legendItem = legendItem;
        }

        /// <summary>
        /// Base legend points carry no series text; CrosshairSeriesPointBase overrides this with
        /// the text built by ConstructSeriesText.
        /// </summary>
        public virtual string CrosshairSeriesText =>
            null;

        public ILegendItem LegendItem =>
            this.legendItem;
    }

    public abstract class CrosshairSeriesPointBase : CrosshairLegendPoint
    {
        private readonly IRefinedSeries refinedSeries;
        private readonly PointProjectionOnAxis argumentProjection;
        private readonly PointProjectionOnAxis valueProjection;
        private readonly GRealPoint2D anchorPoint;
        private readonly GRealPoint2D pointCenter;
        private string crosshairSeriesText;

        /// <summary>
        /// Projections, anchor and center are fixed at construction.
        /// </summary>
        public CrosshairSeriesPointBase(PointProjectionOnAxis argument, PointProjectionOnAxis value, GRealPoint2D anchorPoint, GRealPoint2D pointCenterLocation, IRefinedSeries refinedSeries, ILegendItem legendItem) : base(legendItem)
        {
            this.refinedSeries = refinedSeries;
            this.argumentProjection = argument;
            this.valueProjection = value;
            this.anchorPoint = anchorPoint;
            this.pointCenter = pointCenterLocation;
        }

        /// <summary>
        /// The header converter is told whether grouping is by argument or by value; a non-empty
        /// GroupHeaderPattern in the options wins over the converter's default pattern.
        /// </summary>
        private string GetActualGroupHeaderPattern(ICrosshairOptions options)
        {
            bool isNearestArgument = options.SnapMode == CrosshairSnapModeCore.NearestArgument;
            ToolTipPointDataToStringConverter converter = new CrosshairGroupHeaderValueToStringConverter(this.refinedSeries.Series, isNearestArgument, !isNearestArgument);
            return (string.IsNullOrEmpty(options.GroupHeaderPattern) ? converter.ActualPointPattern : options.GroupHeaderPattern);
        }

        /// <summary>
        /// Subclasses supply the pattern holder and the context objects; isGroupPattern lets them
        /// pass a smaller context for group headers.
        /// </summary>
        private string ConstructTextCore(string pattern, bool isGroupPattern)
        {
            PatternParser patternParser = new PatternParser(pattern, this.GetPatternHolder());
            this.SetPatternParseContext(patternParser, isGroupPattern);
            return patternParser.GetText();
        }

        protected virtual int GetCorrectPointIndex(int index) => 
            index;

        /// <summary>
        /// Argument projection when snapping to argument, value projection otherwise; this value is
        /// what groups are matched on.
        /// </summary>
        protected double GetAnchorValue(bool snapsToArgument) => 
            snapsToArgument ? this.AxisXProjection.Value : this.AxisYProjection.Value;

        /// <summary>
        /// A new group is anchored at this point's value and starts with this point at position 0.
        /// </summary>
        public CrosshairPointsGroup CreateGroup(bool snapsToArgument)
        {
            CrosshairPointsGroup group = new CrosshairPointsGroup(this.GetAnchorValue(snapsToArgument));
            this.AddToGroup(0, group);
            return group;
        }

        /// <summary>
        /// Returns false and changes nothing unless the anchors are exactly equal as doubles, e.g.
        /// 5.0 and 5.0000001 stay in separate groups. On a match the point goes to the position of
        /// the first point from the same refined series, adjusted by GetCorrectPointIndex, or to
        /// the end if none exists; with [A from s1, B from s2], a new s1 series point is inserted
        /// at 0 and a new s2 indicator point at 2.
        /// </summary>
        public bool TryAddToGroup(CrosshairPointsGroup group, bool snapsToArgument)
        {
            bool added;
            if (!(added = group.AnchorValue == this.GetAnchorValue(snapsToArgument)))
            {
                return added;
            }
            for (int i = 0; i < group.Points.Count; i++)
            {
                if (group.Points[i].RefinedSeries == this.RefinedSeries)
                {
                    this.AddToGroup(this.GetCorrectPointIndex(i), group);
                    return added;
                }
            }
            this.AddToGroup(group.Points.Count, group);
            return added;
        }

        /// <summary>
        /// Stores the result for CrosshairSeriesText; isInGroup lets subclasses pick a grouped
        /// pattern.
        /// </summary>
        public void ConstructSeriesText(ICrosshairOptions options, bool isInGroup)
        {
            string actualPattern = this.GetActualPattern(options, isInGroup);
            this.crosshairSeriesText = this.ConstructTextCore(actualPattern, false);
        }

        public string ConstructGroupHeaderText(ICrosshairOptions crosshairOptions) => 
            this.ConstructTextCore(this.GetActualGroupHeaderPattern(crosshairOptions), true);

        public IRefinedSeries RefinedSeries =>
            this.refinedSeries;

        /// <summary>
        /// Null when the series view is not an IXYSeriesView.
        /// </summary>
        public IXYSeriesView View =>
            this.refinedSeries.SeriesView as IXYSeriesView;

        public PointProjectionOnAxis AxisXProjection =>
            this.argumentProjection;

        public PointProjectionOnAxis AxisYProjection =>
            this.valueProjection;

        public GRealPoint2D AnchorPoint =>
            this.anchorPoint;

        public GRealPoint2D PointCenter =>
            this.pointCenter;

        public override string CrosshairSeriesText =>
            this.crosshairSeriesText;

        public abstract CrosshairContentShowModeCore CrosshairContentShowMode { get; }

        public abstract object PatternGroupContext { get; }

        protected abstract IPatternHolder GetPatternHolder();

        protected abstract string GetActualPattern(ICrosshairOptions options, bool isInGroup);

        protected abstract void SetPatternParseContext(PatternParser patternParser, bool isGroupPattern);

        protected abstract void AddToGroup(int index, CrosshairPointsGroup group);

        public abstract void AddToCrosshairInfo(CrosshairInfo crosshairInfo);

        public abstract MinMaxValues CalculateMinMaxRange(double range, bool isHorizontalCrosshair, IXYDiagram xYDiagram, CrosshairPaneInfo crosshairPaneInfo, CrosshairSnapModeCore snapMode);
    }

    public class CrosshairSeriesPoint : CrosshairSeriesPointBase
    {
        private readonly RefinedPoint refinedPoint;
        private readonly PointPositionInSeries position;
        private readonly int pointIndex;

        public CrosshairSeriesPoint(PointProjectionOnAxis argument, PointProjectionOnAxis value, GRealPoint2D anchorPoint, GRealPoint2D pointCenterLocation, RefinedPoint refinedPoint, IRefinedSeries refinedSeries, ILegendItem legendItem) : base(argument, value, anchorPoint, pointCenterLocation, refinedSeries, legendItem)
        {
            this.refinedPoint = refinedPoint;
        }

        public CrosshairSeriesPoint(PointProjectionOnAxis argument, PointProjectionOnAxis value, GRealPoint2D anchorPoint, GRealPoint2D pointCenterLocation, RefinedPoint refinedPoint, IRefinedSeries refinedSeries, ILegendItem legendItem, PointPositionInSeries position, int pointIndex) : this(argument, value, anchorPoint, pointCenterLocation, refinedPoint, refinedSeries, legendItem)
        {
            this.position = position;
            this.pointIndex = pointIndex;
        }

        /// <summary>
        /// The grouped pattern is used only when group headers are shown, the point is in a group
        /// and the view has no CrosshairLabelPattern of its own; otherwise the view's pattern wins,
        /// falling back to the converter's point pattern when it is empty.
        /// </summary>
        protected override string GetActualPattern(ICrosshairOptions options, bool isInGroup)
        {
            IXYSeriesView view = base.View;
            bool showGroupHeader = options.ShowGroupHeaders & isInGroup;
            bool isNearestArgument = options.SnapMode == CrosshairSnapModeCore.NearestArgument;
            string crosshairLabelPattern;
            return ((!showGroupHeader || !string.IsNullOrEmpty(view.CrosshairLabelPattern)) ? (string.IsNullOrEmpty((crosshairLabelPattern = view.CrosshairLabelPattern)) ? view.CrosshairConverter.ActualPointPattern : crosshairLabelPattern) : view.CrosshairConverter.GetGroupedPointPattern(!isNearestArgument, isNearestArgument));
        }

        protected override IPatternHolder GetPatternHolder() => 
            (IPatternHolder) base.View;

        /// <summary>
        /// Group headers get only the point; item text also gets the series.
        /// </summary>
        protected override void SetPatternParseContext(PatternParser patternParser, bool isGroupPattern)
        {
            if (!isGroupPattern)
            {
                patternParser.SetContext(new object[] { this.refinedPoint, base.RefinedSeries.Series });
            }
            else
            {
                patternParser.SetContext(new object[] { this.refinedPoint });
            }
        }

        /// <summary>
        /// Goes through InsertSeriesPoint so the group's SeriesPoints list also receives this
        /// point.
        /// </summary>
        protected override void AddToGroup(int index, CrosshairPointsGroup group)
        {
            group.InsertSeriesPoint(index, this);
        }

        /// <summary>
        /// Series points go to SeriesLegendPoints and indicator points to IndicatorLegendPoints of
        /// the crosshair info.
        /// </summary>
        public override void AddToCrosshairInfo(CrosshairInfo crosshairInfo)
        {
            crosshairInfo.SeriesLegendPoints.Add(this);
        }

        public override MinMaxValues CalculateMinMaxRange(double range, bool isHorizontalCrosshair, IXYDiagram diagram, CrosshairPaneInfo crosshairPaneInfo, CrosshairSnapModeCore snapMode) => 
            base.RefinedSeries.SeriesView.CalculateMinMaxPointRangeValues(this, range, isHorizontalCrosshair, diagram, crosshairPaneInfo, diagram.CrosshairOptions.SnapMode);

        public RefinedPoint RefinedPoint =>
            this.refinedPoint;

        public PointPositionInSeries Position =>
            this.position;

        public int PointIndex =>
            this.pointIndex;

        public override object PatternGroupContext =>
            this.refinedPoint;

        public override CrosshairContentShowModeCore CrosshairContentShowMode =>
            base.View.CrosshairContentShowMode;
    }

    public class CrosshairIndicatorPoint : CrosshairSeriesPointBase
    {
        /// <summary>
        /// A single holder instance is shared by every indicator point.
        /// </summary>
        private static readonly CrosshairIndicatorPatternHolder crosshairIndicatorPatternHolder = new CrosshairIndicatorPatternHolder();
        private readonly Dictionary<IndicatorValueLevelCore, double> valuesByType;

        /// <summary>
        /// The anchor point doubles as the point center, so PointCenter equals AnchorPoint for
        /// indicators.
        /// </summary>
        public CrosshairIndicatorPoint(PointProjectionOnAxis argument, PointProjectionOnAxis value, GRealPoint2D anchorPoint, IRefinedSeries refinedSeries, ILegendItem legendItem, Dictionary<IndicatorValueLevelCore, double> valuesByType) : base(argument, value, anchorPoint, anchorPoint, refinedSeries, legendItem)
        {
            this.valuesByType = valuesByType;
        }

        /// <summary>
        /// Falls back to the indicator converter's default pattern, which depends on whether the
        /// point is grouped.
        /// </summary>
        protected override string GetActualPattern(ICrosshairOptions options, bool isInGroup)
        {
            string crosshairLabelPattern = this.Indicator.CrosshairLabelPattern;
            if (string.IsNullOrEmpty(crosshairLabelPattern))
            {
                crosshairLabelPattern = this.Indicator.IndicatorPointToStringConverter.GetDefaultPattern(isInGroup);
            }
            return crosshairLabelPattern;
        }

        protected override IPatternHolder GetPatternHolder() => 
            crosshairIndicatorPatternHolder;

        /// <summary>
        /// Item text gets the point, its indicator and the series; group headers get only the point
        /// itself.
        /// </summary>
        protected override void SetPatternParseContext(PatternParser patternParser, bool isGroupPattern)
        {
            if (!isGroupPattern)
            {
                patternParser.SetContext(new object[] { this, this.Indicator, base.RefinedSeries.Series });
            }
            else
            {
                patternParser.SetContext(new object[] { this });
            }
        }

        /// <summary>
        /// Inserted into Points only, so indicator points never appear in the group's SeriesPoints.
        /// </summary>
        protected override void AddToGroup(int index, CrosshairPointsGroup group)
        {
            group.Points.Insert(index, this);
        }

        /// <summary>
        /// Places an indicator point just after the first point of its series rather than before
        /// it.
        /// </summary>
        protected override int GetCorrectPointIndex(int index) => 
            index + 1;

        public override void AddToCrosshairInfo(CrosshairInfo crosshairInfo)
        {
            crosshairInfo.IndicatorLegendPoints.Add(this);
        }

        /// <summary>
        /// Uses CrosshairManager's marker-series range calculation rather than the series view's.
        /// </summary>
        public override MinMaxValues CalculateMinMaxRange(double range, bool isHorizontalCrosshair, IXYDiagram xYDiagram, CrosshairPaneInfo crosshairPaneInfo, CrosshairSnapModeCore snapMode) => 
            CrosshairManager.CalculateMinMaxMarkerSeriesRangeValues(this, range, isHorizontalCrosshair);

        public Dictionary<IndicatorValueLevelCore, double> ValuesByType =>
            this.valuesByType;

        /// <summary>
        /// Series points use the refined point as pattern group context, indicator points their
        /// legend item.
        /// </summary>
        public override object PatternGroupContext =>
            base.LegendItem;

        /// <summary>
        /// Casts the legend item, so an indicator point must be built with a legend item that is an
        /// IIndicator; otherwise this throws InvalidCastException.
        /// </summary>
        public IIndicator Indicator =>
            (IIndicator) base.LegendItem;

        public override CrosshairContentShowModeCore CrosshairContentShowMode =>
            this.Indicator.CrosshairContentShowMode;
    }

    /// <summary>
    /// Points holds all members in insertion-index order, while SeriesPoints holds only series
    /// points in the order they were added.
    /// </summary>
    public class CrosshairPointsGroup
    {
        private readonly double anchorValue;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string headerText = "";
        private readonly List<CrosshairSeriesPoint> seriesPoints = new List<CrosshairSeriesPoint>();
        private readonly List<CrosshairSeriesPointBase> points = new List<CrosshairSeriesPointBase>();

        internal CrosshairPointsGroup(double anchorValue)
        {
            this.anchorValue = anchorValue;
        }

        public void InsertSeriesPoint(int index, CrosshairSeriesPoint crosshairSeriesPoint)
        {
            this.points.Insert(index, crosshairSeriesPoint);
            this.seriesPoints.Add(crosshairSeriesPoint);
        }

        internal double AnchorValue =>
            this.anchorValue;

        public List<CrosshairSeriesPoint> SeriesPoints =>
            this.seriesPoints;

        public List<CrosshairSeriesPointBase> Points =>
            this.points;

        public string HeaderText
        {
            get => 
                this.headerText;
            internal set => 
                this.headerText = value;
        }
    }
}
