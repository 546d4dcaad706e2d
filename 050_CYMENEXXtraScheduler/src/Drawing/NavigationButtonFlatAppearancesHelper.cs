/*
 * Supplies the flat-style default appearances for navigation buttons, one named for the enabled
 * state and one for the disabled state; both use system colors and default alignment and differ
 * only in the first color, ControlText versus GrayText.
 */
using System.Drawing;
using System.Drawing.Text;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Properties;
namespace CYMENEX.XtraScheduler.Drawing {
	public sealed class NavigationButtonFlatAppearancesHelper {
		/// <summary>
		/// Private, so the type is used only through its static factories.
		/// </summary>
		private NavigationButtonFlatAppearancesHelper() {
		}
		public static AppearanceDefaultInfo CreateNavigationButtonAppearance() {
			return new AppearanceDefaultInfo("NavigationButton", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlLightLight, SystemColors.Control, HorzAlignment.Default, VertAlignment.Default));
		}
		public static AppearanceDefaultInfo CreateNavigationButtonDisabledAppearance() {
			return new AppearanceDefaultInfo("NavigationButtonDisabled", new AppearanceDefault(SystemColors.GrayText, SystemColors.Control, SystemColors.ControlLightLight, SystemColors.Control, HorzAlignment.Default, VertAlignment.Default));
		}
	}
}
