/*
 * Declares the templates toolbar, a command-based bar over chart command ids captioned with the
 * localized templates drop-down string.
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
	public class ChartTemplatesBar : ControlCommandBasedBar<ISupportBarsInteraction, ChartCommandId> {
		/// <summary>
		/// The caption is fetched from the localizer on every access, so it follows the current
		/// string table.
		/// </summary>
		public override string DefaultText { get { return ChartLocalizer.GetString(ChartStringId.ChartTemplatesDropDown); } }

		public ChartTemplatesBar() {
		}
		public ChartTemplatesBar(BarManager manager) : base(manager) { 
		}
		public ChartTemplatesBar(BarManager manager, string name)
			: base(manager, name) {
		}
	}
}
