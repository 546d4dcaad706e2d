/*
 * Holds crosshair state for all panes plus the legend point lists, finds a pane's info, and lays
 * out labels pane by pane.
 */
namespace CYMENEX.Charts.Native;

public class CrosshairInfo {
#region public fields and properties
	public List<CrosshairPaneInfo> CrosshairPaneInfos { get { return crosshairPaneInfos; } }
	public List<CrosshairLegendPoint> EmptyLegendPoints { get { return emptyLegendPoints; } }
	public List<CrosshairSeriesPoint> SeriesLegendPoints { get { return seriesLegendPoints; } }
	public List<CrosshairIndicatorPoint> IndicatorLegendPoints { get { return indicatorLegendPoints; } }
#endregion
	readonly List<CrosshairPaneInfo> crosshairPaneInfos = [];
	readonly List<CrosshairLegendPoint> emptyLegendPoints = [];
	readonly List<CrosshairSeriesPoint> seriesLegendPoints = [];
	readonly List<CrosshairIndicatorPoint> indicatorLegendPoints = [];
	public void AddPaneInfo(CrosshairPaneInfo paneInfo) {
		crosshairPaneInfos.Add(paneInfo);
	}
	/// <summary>
	/// Compares panes by reference and returns the first match, or null when no info was added for
	/// that pane.
	/// </summary>
	public CrosshairPaneInfo GetByPane(IPane pane) {
		foreach(var item in crosshairPaneInfos) {
			if(item.Pane == pane)
				return item;
		}
		return null;
	}
	public void CompleteLabelsLayout() {
		foreach(var crosshairPaneInfo in crosshairPaneInfos)
			crosshairPaneInfo.CompleteLabelsLayout();
	}
}
