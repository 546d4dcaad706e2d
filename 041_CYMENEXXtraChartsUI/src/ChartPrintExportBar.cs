/*
 * Declares the print and export toolbar, a command-based bar over chart command ids whose caption
 * is the localized print-export drop-down string.
 */
using System.ComponentModel;
using CYMENEX.Charts.Native;
using CYMENEX.Utils;
using CYMENEX.XtraCharts.UI;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraCharts;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraCharts.Commands;
using CYMENEX.XtraCharts.Localization;

namespace CYMENEX.XtraCharts.UI {
	[DesignerCategory("")]
	public class ChartPrintExportBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartPrintExportDropDown); } }

		public ChartPrintExportBar() {
		}
		/// <summary>
		/// Both overloads only forward the manager, and the name where given, to the base
		/// constructor.
		/// </summary>
		public ChartPrintExportBar(BarManager manager) : base(manager) { 
		}
		public ChartPrintExportBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
