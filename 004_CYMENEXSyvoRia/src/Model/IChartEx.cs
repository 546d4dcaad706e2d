/*
 * Declares the extended chart kind on IChartBase, with layout, axes, series and data collections.
 * DetermineLayout is the only method added here; the rest are read-only properties.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Model;
using CYMENEX.Office.ShapeCompatibility;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Exceptions;
using CYMENEX.SyvoRia.ExcelInterop.VBA;

namespace CYMENEX.SyvoRia.Model {
	public interface IChartEx : IChartBase {
		SeriesExLayout Layout { get; }
		AxisExCollection Axes { get; }
		SeriesExCollection Series { get; }
		ChartDataExCollection Data { get; }
		int ActualAxisCount { get; }
		bool UseDefinedNamesInDataReferences { get; }
		void DetermineLayout();
	}
}
