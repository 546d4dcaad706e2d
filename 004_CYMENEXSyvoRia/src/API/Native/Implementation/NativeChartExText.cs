/*
 * Reuses NativeChartText for a chart-ex text owner and changes only one switch.
 */
using CYMENEX.Office;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.API.Native.Implementation;
using CYMENEX.SyvoRia.Model;
using ModelChartText = CYMENEX.SyvoRia.Model.ChartText;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	class NativeChartExText : NativeChartText {
		public NativeChartExText(IChartTextOwner modelOwner, NativeWorkbook nativeWorkbook)
			: base(modelOwner, nativeWorkbook) { }
		/// <summary>
		/// Returning false keeps the base class from converting this text to rich text.
		/// </summary>
		protected override bool ConvertToRichText { get { return false; } }
	}
}
