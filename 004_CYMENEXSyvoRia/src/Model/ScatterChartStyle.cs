/*
 * Scatter chart styles from None to SmoothMarker, numbered 0 to 5.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ScatterChartStyle
	public enum ScatterChartStyle {
		None,
		Marker,
		Line,
		LineMarker,
		Smooth,
		SmoothMarker
	}
	#endregion
}
