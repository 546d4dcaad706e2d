/*
 * Builds skin-based default appearances for navigation buttons. Both start from the same defaults,
 * with a transparent third color, vertical centering and the caller's horizontal alignment.
 * SkinPainterHelper.UpdateAppearance then adjusts them from the given look and feel.
 */
using System.Drawing;
using System.Drawing.Text;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Properties;
using CYMENEX.Skins.Xtra;
namespace CYMENEX.XtraScheduler.Drawing {
	public sealed class NavigationButtonSkinAppearancesHelper {
		private NavigationButtonSkinAppearancesHelper() {
		}
		public static AppearanceDefaultInfo CreateNavigationButtonAppearance(HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			return new AppearanceDefaultInfo("NavigationButton", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinNavigationButtonPrev,
				new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, VertAlignment.Center)
				, lookAndFeel));
		}
		public static AppearanceDefaultInfo CreateNavigationButtonDisabledAppearance(HorzAlignment hAlign, UserLookAndFeel lookAndFeel) {
			// The disabled appearance is adjusted against the SkinNavigationButtonNext element,
			// and the enabled one against SkinNavigationButtonPrev.
			return new AppearanceDefaultInfo("NavigationButtonDisabled", SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinNavigationButtonNext,
				new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, Color.Transparent, SystemColors.Control, hAlign, VertAlignment.Center)
				, lookAndFeel));
		}
	}
}
