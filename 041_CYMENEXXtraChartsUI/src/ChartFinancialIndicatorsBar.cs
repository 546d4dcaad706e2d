/*
 * Declares the toolbar for financial indicators, a command-based bar over chart command ids
 * captioned with the localized financial-indicators drop-down string.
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
	public class ChartFinancialIndicatorsBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartFinancialIndicatorsDropDown); } }

		/// <summary>
		/// The parameterless constructor does nothing itself; the other two pass the bar manager
		/// and, in one case, the bar name to the base bar.
		/// </summary>
		public ChartFinancialIndicatorsBar() {
		}
		public ChartFinancialIndicatorsBar(BarManager manager)
			: base(manager) { 
		}
		public ChartFinancialIndicatorsBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
