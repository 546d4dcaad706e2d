/*
 * Builds header and selection appearances for the ultra-flat style from fixed system colors, with
 * no look-and-feel or skin involved. Caption appearances use ControlText on Control with a
 * ControlDarkDark third color. The alternate ones replace the plain back color with a vertical
 * gradient between the two Office2003 split-pane colors. The header selection methods return
 * shadow entries that carry only the link from their own name to "Selection", with no
 * AppearanceDefault of their own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region HeaderAppearanceUltraFlatHelper
	/// <summary>
	/// Only static factory methods are declared; the private constructor keeps the class from being
	/// instantiated.
	/// </summary>
	public sealed class HeaderAppearanceUltraFlatHelper {
		private HeaderAppearanceUltraFlatHelper() {
		}
		#region Create header control appearances
		/// <summary>
		/// hAlign is used exactly as given and vertical alignment is always centered, as in every
		/// caption factory here.
		/// </summary>
		public static AppearanceDefaultInfo CreateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("HeaderCaption", appearanceCore);
		}
		public static AppearanceDefaultInfo CreateAdditionalHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AdditionalHeaderCaption", appearanceCore);
		}
		public static AppearanceDefaultInfo CreateAlternateAdditionalHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			// Colors match the plain caption except the back colors, which run from
			// SplitPaneGradientBegin to SplitPaneGradientEnd in LinearGradientMode.Vertical.
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.ControlText, Office2003Colors.Default[Office2003Color.SplitPaneGradientBegin], SystemColors.ControlDarkDark, Office2003Colors.Default[Office2003Color.SplitPaneGradientEnd], LinearGradientMode.Vertical, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AlternateAdditionalHeaderCaption", appearanceCore);
		}
		#endregion
		#region Header caption line, alternate header caption
		public static AppearanceDefaultInfo CreateHeaderCaptionLineAppearance() {
			return new AppearanceDefaultInfo("HeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control));
		}
		public static AppearanceDefaultInfo CreateAlternateHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.ControlText, Office2003Colors.Default[Office2003Color.SplitPaneGradientBegin], SystemColors.ControlDarkDark, Office2003Colors.Default[Office2003Color.SplitPaneGradientEnd], LinearGradientMode.Vertical, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("AlternateHeaderCaption", appearanceCore);
		}
		public static AppearanceDefaultInfo CreateAlternateHeaderCaptionLineAppearance() {
			// Both back colors are SplitPaneGradientEnd and no gradient mode is given, so the line
			// takes the gradient's end color as a flat fill.
			return new AppearanceDefaultInfo("AlternateHeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, Office2003Colors.Default[Office2003Color.SplitPaneGradientEnd], SystemColors.ControlDarkDark, Office2003Colors.Default[Office2003Color.SplitPaneGradientEnd]));
		}
		#endregion
		#region Create resource header appearance
		public static AppearanceDefaultInfo CreateResourceHeaderCaptionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("ResourceHeaderCaption", appearanceCore);
		}
		public static AppearanceDefaultInfo CreateResourceHeaderCaptionLineAppearance() {
			return new AppearanceDefaultInfo("ResourceHeaderCaptionLine", new AppearanceDefault(SystemColors.ControlText, SystemColors.Control, SystemColors.ControlDarkDark, SystemColors.Control));
		}
		#endregion
		#region Create cell selection appearance
		/// <summary>
		/// Uses the system Highlight and HighlightText colors; unlike the skin helper, alignment is
		/// not adjusted and no font size delta is set.
		/// </summary>
		public static AppearanceDefaultInfo CreateSelectionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			AppearanceDefault appearanceCore = new AppearanceDefault(SystemColors.HighlightText, SystemColors.Highlight, SystemColors.ControlDarkDark, SystemColors.Highlight, hAlign, CYMENEX.Utils.VertAlignment.Center);
			return new AppearanceDefaultInfo("Selection", appearanceCore);
		}
		#endregion
		#region Create header selection appearance
		public static AppearanceDefaultInfo CreateHeaderSelectionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			// Only the two names are passed, whereas the skin helper's version also passes the
			// appearance it built.
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderSelection", "Selection");
		}
		#endregion
		#region Create alternate header selection appearance
		public static AppearanceDefaultInfo CreateHeaderAlternateSelectionAppearance(CYMENEX.Utils.HorzAlignment hAlign) {
			// The alternate header selection also points at "Selection", so it maps to the same
			// target as the plain header selection.
			return new CYMENEX.XtraScheduler.Internal.ShadowAppearanceDefaultInfo("HeaderAlternateSelection", "Selection");
		}
		#endregion
	}
	#endregion
}
