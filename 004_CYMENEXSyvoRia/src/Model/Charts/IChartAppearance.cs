/*
 * Declares per-element styling queries for chart drawing: fill type and colors, and outline fill,
 * color, width, dashing and pattern. Each query takes a chart element plus an index and a maximum
 * index, so an answer can depend on an item's place among others of the same element.
 */
#region Using Directives
using System.Drawing;
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartAppearance {
		DrawingFillType GetFillType(ChartElement element, int index, int maxIndex);
		Color GetFillForegroundColor(ChartElement element, int index, int maxIndex);
		Color GetFillBackgroundColor(ChartElement element, int index, int maxIndex);
		DrawingFillType GetOutlineFillType(ChartElement element, int index, int maxIndex);
		Color GetOutlineColor(ChartElement element, int index, int maxIndex);
		int GetOutlineWidth(ChartElement element, int index, int maxIndex);
		OutlineDashing GetOutlineDashing(ChartElement element, int index, int maxIndex);
		DrawingPatternType GetOutlineFillPatternType(ChartElement element, int index, int maxIndex);
	}
}
