/*
 * Declares the regular chart on top of IChartBase: views, series direction, primary and secondary
 * axis groups, the blank display setting and the legend. SeriesDirection is the only settable
 * member here; every other member is read-only.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Office.ShapeCompatibility;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.ExcelInterop.VBA;
using CYMENEX.SyvoRia.Model.Charts;
using CYMENEX.SyvoRia.Model.DefinedNames;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Model.Internal;
using CYMENEX.SyvoRia.Model.Options;
using CYMENEX.SyvoRia.Model.Scripting.Server;
using CYMENEX.SyvoRia.Options;
using CYMENEX.SyvoRia.Scripting.Server;

namespace CYMENEX.SyvoRia.Model {
	public interface IChart : IChartBase {
		ChartViewCollection Views { get; }
		ChartViewSeriesDirection SeriesDirection { get; set; }
		AxisGroup PrimaryAxes { get; }
		AxisGroup SecondaryAxes { get; }
		DisplayBlanksAs DispBlanksAs { get; }
		Legend Legend { get; }
	}
}
