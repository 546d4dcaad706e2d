/*
 * Supplies the ultra-flat default navigation button appearances. Like the flat variant, both
 * states use system colors with default alignment and differ only in ControlText versus GrayText,
 * but the third color is ControlDarkDark instead of ControlLightLight.
 */
using System.Drawing;
using System.Drawing.Text;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Properties;
namespace CYMENEX.XtraScheduler.Drawing {
	public sealed class NavigationButtonUltraFlatAppearancesHelper {
		private NavigationButtonUltraFlatAppearancesHelper() {
		}
		public static AppearanceDefaultInfo CreateNavigationButtonAppearance() {
			return new AppearanceDefaultInfo("NavigationButton", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, HorzAlignment.Default, VertAlignment.Default));
		}
		public static AppearanceDefaultInfo CreateNavigationButtonDisabledAppearance() {
			return new AppearanceDefaultInfo("NavigationButtonDisabled", new AppearanceDefault(SystemColors.GrayText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, HorzAlignment.Default, VertAlignment.Default));
		}
	}
}
