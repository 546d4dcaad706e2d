/*
 * Declares a chart toolbar typed to chart command ids and a host that supports bar interaction,
 * captioned with the localized appearance drop-down text.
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
	public class ChartAppearanceBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		/// <summary>
		/// The caption is read through the localizer on every access, so it follows the current
		/// string table.
		/// </summary>
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartAppearanceDropDown); } }

		public ChartAppearanceBar() {
		}
		public ChartAppearanceBar(BarManager manager) : base(manager) { 
		}
		public ChartAppearanceBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
