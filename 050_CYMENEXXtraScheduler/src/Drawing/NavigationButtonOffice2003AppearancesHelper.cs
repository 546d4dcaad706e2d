/*
 * Supplies the default navigation button appearances built from Office2003Colors.Default, with a
 * horizontal gradient and default alignment for both the enabled and the disabled state.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Properties;
namespace CYMENEX.XtraScheduler.Drawing {
	public sealed class NavigationButtonOffice2003AppearancesHelper {
		private NavigationButtonOffice2003AppearancesHelper() {
		}
		public static AppearanceDefaultInfo CreateNavigationButtonAppearance() {
			return new AppearanceDefaultInfo("NavigationButton", new AppearanceDefault(SystemColors.ControlText, Office2003Colors.Default[Office2003Color.Border], Office2003Colors.Default[Office2003Color.Background], Office2003Colors.Default[Office2003Color.Light], LinearGradientMode.Horizontal, HorzAlignment.Default, VertAlignment.Default));
		}
		public static AppearanceDefaultInfo CreateNavigationButtonDisabledAppearance() {
			// The disabled look keeps the background color and uses GrayText, but passes the
			// border and light colors through ControlPaint.LightLight to wash them out.
			return new AppearanceDefaultInfo("NavigationButtonDisabled", new AppearanceDefault(SystemColors.GrayText, ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.Border]), Office2003Colors.Default[Office2003Color.Background], ControlPaint.LightLight(Office2003Colors.Default[Office2003Color.Light]), LinearGradientMode.Horizontal, HorzAlignment.Default, VertAlignment.Default));
		}
	}
}
