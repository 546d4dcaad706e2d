/*
 * Ribbon page counterpart of StatusBar, which uses the same localized status-bar caption as its
 * default text.
 */
using CYMENEX.XtraBars.Commands.Ribbon;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.UI {
	public class StatusBarRibbon : ControlCommandBasedRibbonPage {
		public StatusBarRibbon() {
		}
		public StatusBarRibbon(string text)
			: base(text) {
		}
		public override string DefaultText {
			get { return SyvoRiaLocalizer.GetString(SyvoRiaStringId.Menu_StatusBar); }
		}
	}
}
