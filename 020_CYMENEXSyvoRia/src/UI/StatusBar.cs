/*
 * Command-based bar for the spreadsheet control. Its default caption is the localized status-bar
 * menu string, looked up again on each read.
 */
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.UI {
	public class StatusBar : ControlCommandBasedBar<SpreadsheetControl, SpreadsheetCommandId> {
		public StatusBar() {
		}
		public StatusBar(BarManager manager)
			: base(manager) {
		}
		public StatusBar(BarManager manager, string name)
			: base(manager, name) {
		}
		public override string DefaultText {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.Menu_StatusBar); }
		}
	}
}
