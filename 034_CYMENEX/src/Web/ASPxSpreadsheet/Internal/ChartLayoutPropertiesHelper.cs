/*
 * Builds a comma-separated string that records, for nine chart layout categories, which option is
 * currently applied to a given chart. Each category is a static list of command ids. For each id,
 * a command is created through the control's inner control and asked whether it is checked for the
 * chart, and the first checked id is written. The six axis-dependent categories give an empty
 * entry when the chart has no primary axes. Entries keep a fixed order, and categories with no
 * match stay as empty slots, so the string always has nine positions.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	public class ChartLayoutPropertiesHelper {
		protected WebSpreadsheetControl WebSpreadsheetControl { get; private set; }
		public ChartLayoutPropertiesHelper(WebSpreadsheetControl webSpreadsheetControl) {
			WebSpreadsheetControl = webSpreadsheetControl;
		}
		/// <summary>
		/// The order of the Add calls defines the positional format that consumers read, so
		/// reordering or inserting a category shifts every later position. For example, suppose a
		/// chart has no primary axes and the title-above, legend-at-right and data-labels-none
		/// commands report checked. The result is
		/// "ChartTitleAbove,,,ChartLegendAtRight,ChartDataLabelsNone,,,,".
		/// </summary>
		public string GetChartLayoutProperties(Chart chart) {
			List<string> result = new List<string>();
			result.Add(GetAppliedCommandId(chart, ChartTitleCommands));
			result.Add(GetAppliedCommandId(chart, ChartHorizontalAxisTitlesCommands, IsChartAxesExist(chart)));
			result.Add(GetAppliedCommandId(chart, ChartVerticalAxisTitlesCommands, IsChartAxesExist(chart)));
			result.Add(GetAppliedCommandId(chart, ChartLegendCommands));
			result.Add(GetAppliedCommandId(chart, ChartDataLabelsCommands));
			result.Add(GetAppliedCommandId(chart, ChartHorizontalAxesCommands, IsChartAxesExist(chart)));
			result.Add(GetAppliedCommandId(chart, ChartVerticalAxesCommands, IsChartAxesExist(chart)));
			result.Add(GetAppliedCommandId(chart, ChartHorizontalGridlinesCommands, IsChartAxesExist(chart)));
			result.Add(GetAppliedCommandId(chart, ChartVerticalGridlinesCommands, IsChartAxesExist(chart)));
			return string.Join(",", result);
		}
		/// <summary>
		/// Passes true so the category is never gated and only IsChecked decides the entry.
		/// </summary>
		protected string GetAppliedCommandId(Chart chart, List<SpreadsheetCommandId> commandIds) {
			return GetAppliedCommandId(chart, commandIds, true);
		}
		/// <summary>
		/// Returns the first id in list order whose command reports checked, so list order decides
		/// the winner if several report checked. Ids whose created command is not a
		/// ModifyChartCommandBase are skipped. When additionalCondition is false the loop still
		/// creates each command but always falls through to the empty string.
		/// </summary>
		protected string GetAppliedCommandId(Chart chart, List<SpreadsheetCommandId> commandIds, bool additionalCondition) {
			foreach (SpreadsheetCommandId item in commandIds) {
				ModifyChartCommandBase command = WebSpreadsheetControl.InnerControl.CreateCommand(item) as ModifyChartCommandBase;
				if (additionalCondition && command != null && command.IsChecked(chart))
					return item.ToString();
			}
			return string.Empty;
		}
		/// <summary>
		/// Treats both a null and an empty PrimaryAxes collection as a chart without axes.
		/// </summary>
		protected bool IsChartAxesExist(Chart chart) {
			return chart.PrimaryAxes != null && chart.PrimaryAxes.Count > 0;
		}
		#region static commands
		/// <summary>
		/// These lists are static and shared by every helper instance. Their element order is the
		/// order GetAppliedCommandId probes.
		/// </summary>
		public static List<SpreadsheetCommandId> ChartTitleCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartTitleNone,
			SpreadsheetCommandId.ChartTitleCenteredOverlay,
			SpreadsheetCommandId.ChartTitleAbove
		};
		public static List<SpreadsheetCommandId> ChartHorizontalAxisTitlesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleNone,
			SpreadsheetCommandId.ChartPrimaryHorizontalAxisTitleBelow
		};
		public static List<SpreadsheetCommandId> ChartVerticalAxisTitlesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleNone,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleRotated,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleVertical,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisTitleHorizontal
		};
		public static List<SpreadsheetCommandId> ChartLegendCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartLegendNone,
			SpreadsheetCommandId.ChartLegendAtRight,
			SpreadsheetCommandId.ChartLegendAtTop,
			SpreadsheetCommandId.ChartLegendAtLeft,
			SpreadsheetCommandId.ChartLegendAtBottom,
			SpreadsheetCommandId.ChartLegendOverlayAtRight,
			SpreadsheetCommandId.ChartLegendOverlayAtLeft
		};
		public static List<SpreadsheetCommandId> ChartDataLabelsCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartDataLabelsNone,
			SpreadsheetCommandId.ChartDataLabelsCenter,
			SpreadsheetCommandId.ChartDataLabelsInsideEnd,
			SpreadsheetCommandId.ChartDataLabelsInsideBase,
			SpreadsheetCommandId.ChartDataLabelsOutsideEnd
		};
		public static List<SpreadsheetCommandId> ChartHorizontalAxesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartHidePrimaryHorizontalAxis,
			SpreadsheetCommandId.ChartPrimaryHorizontalAxisLeftToRight,
			SpreadsheetCommandId.ChartPrimaryHorizontalAxisHideLabels,
			SpreadsheetCommandId.ChartPrimaryHorizontalAxisRightToLeft
		};
		public static List<SpreadsheetCommandId> ChartVerticalAxesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartHidePrimaryVerticalAxis,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisDefault,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleThousands,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleMillions,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleBillions,
			SpreadsheetCommandId.ChartPrimaryVerticalAxisScaleLogarithm
		};
		public static List<SpreadsheetCommandId> ChartHorizontalGridlinesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesNone,
			SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajor,
			SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMinor,
			SpreadsheetCommandId.ChartPrimaryHorizontalGridlinesMajorAndMinor
		};
		public static List<SpreadsheetCommandId> ChartVerticalGridlinesCommands = new List<SpreadsheetCommandId>() {
			SpreadsheetCommandId.ChartPrimaryVerticalGridlinesNone,
			SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajor,
			SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMinor,
			SpreadsheetCommandId.ChartPrimaryVerticalGridlinesMajorAndMinor
		};
		#endregion
	}
}
