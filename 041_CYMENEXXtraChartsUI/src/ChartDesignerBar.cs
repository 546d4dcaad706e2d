/*
 * Declares the chart designer toolbar, a command-based bar typed to chart command ids whose
 * caption is the localized designer-bar string.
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
	public class ChartDesignerBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.DesignerBar); } }

		public ChartDesignerBar() {
		}
		/// <summary>
		/// Neither overload adds state; both forward the manager, and in one case the name, to the
		/// base bar constructor.
		/// </summary>
		public ChartDesignerBar(BarManager manager)
			: base(manager) { 
		}
		public ChartDesignerBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
