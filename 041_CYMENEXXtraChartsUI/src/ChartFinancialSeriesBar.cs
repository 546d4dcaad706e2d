/*
 * Declares the toolbar for financial series, a command-based bar over chart command ids captioned
 * with the localized financial-series drop-down string.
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
	public class ChartFinancialSeriesBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		/// <summary>
		/// Each read calls the localizer afresh; the override keeps no copy of the caption.
		/// </summary>
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartFinancialSeriesDropDown); } }

		public ChartFinancialSeriesBar() {
		}
		public ChartFinancialSeriesBar(BarManager manager)
			: base(manager) { 
		}
		public ChartFinancialSeriesBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
