/*
 * Collects the crosshair's axis projections, series points and labels for one pane and builds
 * their text. AddValue keeps each projection once. AddSeriesPoint routes points into label, legend
 * and highlight lists. AddCrosshairLabel groups points into a CrosshairLabelInfo.
 * CompleteLabelsLayout then positions every label added so far, so it should run after the labels
 * are added. Static helpers format axis and series text through PatternParser.
 */
using System.Collections;

namespace CYMENEX.Charts.Native;

public class CrosshairPaneInfo {
	/// <summary>
	/// Gives empty text when the axis does not implement ICrosshairAxis or the value is NaN;
	/// otherwise the crosshair label pattern, or the axis label pattern when that is empty, formats
	/// the value's native form.
	/// </summary>
	public static string ConstructAxisText(PointProjectionOnAxis axisValue) {
		IAxisData axis = axisValue.Axis;
		if(!(axis is ICrosshairAxis) || double.IsNaN(axisValue.Value))
			return string.Empty;
		string labelPattern = ((ICrosshairAxis)axis).LabelPattern;
		if(string.IsNullOrEmpty(labelPattern))
			labelPattern = axis.Label.TextPattern;
		var converter = new PatternParser(labelPattern, axis);
		converter.SetContext(axisValue.CalculateNativeValue());  
		return converter.GetText();
	}
	public static string GetActualPattern(string crosshairLabelPattern, ToolTipPointDataToStringConverter converter) {
		// A null or empty crosshair pattern falls back to the converter's point pattern.
		return string.IsNullOrEmpty(crosshairLabelPattern) ? converter.ActualPointPattern : crosshairLabelPattern;
	}
	public static string ConstructXYZSeriesText(XYZPointProjections pointProjections, IXYSeriesView view, RefinedPoint refinedPoint) {
		string pattern = GetActualPattern(view.CrosshairLabelPattern, view.CrosshairConverter);
		var converter = new PatternParser(pattern, view);
		converter.SetContext(view.Owner, pointProjections, refinedPoint);
		return converter.GetText();
	}
#region public fields and properties
	public IPane Pane { get { return pane; } }
	public bool IsFocusedPane { get { return isFocusedPane; } }
	public GRealRect2D MappingBounds { get { return mappingBounds; } }
	public GRealPoint2D CursorLocation { get { return cursorLocation; } }
	public PointProjectionsForPane CursorCoords { get { return cursorCoords; } }
	public List<PointProjectionOnAxis> AllAxesValues { get { return allPointProjections; } }
	public List<CrosshairSeriesPointBase> LabelSeriesPoints { get { return labelSeriesPoints; } }
	public List<CrosshairSeriesPointBase> LegendSeriesPoints { get { return legendSeriesPoints; } }
	public IEnumerable<CrosshairSeriesPoint> PointsForHighlight { get { return pointsForHighlight; } }
	/// <summary>
	/// Concat is lazy, so each enumeration sees the current contents of both lists, label points
	/// first.
	/// </summary>
	public IEnumerable<CrosshairSeriesPointBase> AllPoints { get { return labelSeriesPoints.Concat(legendSeriesPoints); } }
	public List<CrosshairLabelInfo> LabelsInfo { get { return labelsInfo; } }
	public GRealRect2D LabelsConstraint {
		get { return labelsConstraint; }
		set { this.labelsConstraint = value; }
	}
	public CrosshairLine CursorArgumentCrossLine {
		get { return cursorArgumentCrossLine; }
		internal set { cursorArgumentCrossLine = value; }
	}
	public CrosshairLine CursorValueCrossLine {
		get { return cursorValueCrossLine; }
		internal set { cursorValueCrossLine = value; }
	}
	public List<CrosshairAxisInfo> CursorAxesInfo { get { return cursorAxesInfo; } }
	public bool ContainsSeriesForCrosshair { get; set; } = false;
#endregion
	readonly IPane pane;
	readonly bool isFocusedPane;
	readonly GRealRect2D mappingBounds;
	readonly GRealPoint2D cursorLocation;
	readonly PointProjectionsForPane cursorCoords;
	readonly List<PointProjectionOnAxis> allPointProjections = [];
	readonly List<CrosshairSeriesPointBase> labelSeriesPoints = [];
	readonly List<CrosshairSeriesPointBase> legendSeriesPoints = [];
	readonly List<CrosshairSeriesPoint> pointsForHighlight = [];
	readonly List<CrosshairLabelInfo> labelsInfo = [];
	/// <summary>
	/// Makes AddValue ignore a projection equal to one already added, while the list keeps the
	/// order of first insertion.
	/// </summary>
	readonly HashSet<PointProjectionOnAxis> hashes = [];
	GRealRect2D labelsConstraint;
	readonly List<CrosshairAxisInfo> cursorAxesInfo = [];
	CrosshairLine cursorArgumentCrossLine;
	CrosshairLine cursorValueCrossLine;
	public CrosshairPaneInfo(IPane pane, bool isFocusedPane, GRealRect2D mappingBounds, GRealPoint2D cursorLocation, PointProjectionsForPane cursorCoords) {
		this.pane = pane;
		this.isFocusedPane = isFocusedPane;
		this.mappingBounds = mappingBounds;
		this.cursorLocation = cursorLocation;
		this.cursorCoords = cursorCoords;
	}
	public void AddValue(PointProjectionOnAxis axisValue) { 
		if(hashes.Add(axisValue)) {
			allPointProjections.Add(axisValue);
		}
	}
	public void AddSeriesPoint(CrosshairSeriesPointBase seriesPointBase) {
		// A Label-mode point goes only to the label list; any other point goes to the legend only
		// when its legend text is visible, and otherwise to neither. Every CrosshairSeriesPoint is
		// also highlighted either way.
		if(seriesPointBase.CrosshairContentShowMode == CrosshairContentShowModeCore.Label)
			labelSeriesPoints.Add(seriesPointBase);
		else if(seriesPointBase.LegendItem.CrosshairLegendTextVisible)
			legendSeriesPoints.Add(seriesPointBase);
		if(seriesPointBase is CrosshairSeriesPoint point)
			pointsForHighlight.Add(point);
	}
	public void AddCrosshairLabel(List<CrosshairSeriesPointBase> seriesPoints, GRealPoint2D anchorPoint, AnnotationLocation defaultLocation, bool showTail, GRealPoint2D initOffset, ICrosshairOptions crosshairOptions) {
		// An empty list adds no label at all.
		if(seriesPoints.Count == 0)
			return;
		List<CrosshairPointsGroup> groups = [];
		bool isNearestArgumentSnapMode = crosshairOptions.SnapMode == CrosshairSnapModeCore.NearestArgument;
		foreach(var item in seriesPoints) {
			bool added = false;
			// With group headers off, no joining is tried and each point gets a group of its own.
			if(crosshairOptions.ShowGroupHeaders)
				foreach(var group in groups)
					if(item.TryAddToGroup(group, isNearestArgumentSnapMode)) {
						added = true;
						break;
					}
			if(!added)
				groups.Add(item.CreateGroup(isNearestArgumentSnapMode));
		}
		// Headers show only when ShowGroupHeaders is on and either some points shared a group or a
		// header pattern is set; three points in two groups show headers, three points in three
		// groups with no pattern do not.
		bool showHeader = (groups.Count != seriesPoints.Count || !string.IsNullOrEmpty(crosshairOptions.GroupHeaderPattern))
			&& crosshairOptions.ShowGroupHeaders;
		foreach(var group in groups) {
			CrosshairSeriesPointBase firstPoint = group.Points.First();
			// The header text comes from the group's first point; points also get their text built
			// knowing whether a header shows.
			group.HeaderText = showHeader ? firstPoint.ConstructGroupHeaderText(crosshairOptions) : "";
			foreach(var point in group.Points)
				point.ConstructSeriesText(crosshairOptions, showHeader);
		}
		labelsInfo.Add(new CrosshairLabelInfo(groups, anchorPoint, defaultLocation, showTail, initOffset));
	}
	public void AddCrosshairLabel(CrosshairSeriesPointBase seriesPoint, ICrosshairOptions crosshairOptions) {
		// A single-point label sits at the point's own anchor, at the top right, with a tail and
		// zero offset.
		AddCrosshairLabel([seriesPoint], seriesPoint.AnchorPoint, AnnotationLocation.TopRight, true, new GRealPoint2D(0, 0), crosshairOptions);
	}
	public void CompleteLabelsLayout() {
		var crosshairAnnotationLayouts = new List<IAnnotationLayout>();
		foreach(var item in labelsInfo)
			crosshairAnnotationLayouts.Add(item);
		// An empty constraint rectangle uses the calculator overload without bounds; otherwise
		// labelsConstraint is passed to it.
		if(this.labelsConstraint.IsEmpty)
			AnnotationLayoutCalculator.CalculateAutoLayout(crosshairAnnotationLayouts);
		else
			AnnotationLayoutCalculator.CalculateAutoLayout(crosshairAnnotationLayouts, labelsConstraint);
	}
}
