/*
 * Declares the toolbar for financial axis options, a command-based bar over chart command ids
 * whose caption comes from the localized financial-axis drop-down string.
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
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraCharts.UI {
	[DesignerCategory("")]
	public class ChartFinancialAxisBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		/// <summary>
		/// The localizer is queried on each read, and this override caches nothing.
		/// </summary>
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartFinancialAxisDropDown); } }

		public ChartFinancialAxisBar() {
		}
		public ChartFinancialAxisBar(BarManager manager) : base(manager) { 
		}
		public ChartFinancialAxisBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
