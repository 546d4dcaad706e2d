/*
 * Factory methods for the default appearance of the scheduler's "more" button in each paint style,
 * one for normal and one for hovered. The flat, ultra flat and skin styles start from system
 * control colors. Office 2003 takes its colors from the Office 2003 palette with a horizontal
 * gradient. The skin variants pass their defaults through SkinPainterHelper.UpdateAppearance with
 * the skin's more-button element and the given look and feel, and the hovered skin variant uses
 * the Hot state.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
using SystemColors = System.Drawing.SystemColors;

namespace CYMENEX.XtraScheduler.Drawing {
	static class MoreButtonAppearanceHelper {
		/// <summary>
		/// Uses system control colors with Color.Transparent as the third color, centered both
		/// ways.
		/// </summary>
		public static AppearanceDefaultInfo CreateFlatAppearance() {
			return new AppearanceDefaultInfo("MoreButton",
				new AppearanceDefault(SystemColors.ControlText,
				SystemColors.Control,
				Color.Transparent,
				SystemColors.Control,
				HorzAlignment.Center, VertAlignment.Center));
		}
		/// <summary>
		/// Returns a shadow entry named MoreButtonHovered that names MoreButton as its second
		/// argument instead of defining its own colors.
		/// </summary>
		public static AppearanceDefaultInfo CreateFlatAppearanceHovered() {
			return new ShadowAppearanceDefaultInfo("MoreButtonHovered", "MoreButton");
		}
		/// <summary>
		/// Same as flat except that ControlDarkDark replaces Transparent and the alignment is left
		/// at Default.
		/// </summary>
		public static AppearanceDefaultInfo CreateUltraFlatAppearance() {
			return new AppearanceDefaultInfo("MoreButton",
				new AppearanceDefault(SystemColors.ControlText,
				SystemColors.Control,
				SystemColors.ControlDarkDark,
				SystemColors.Control,
				HorzAlignment.Default, VertAlignment.Default));
		}
		public static AppearanceDefaultInfo CreateUltraFlatAppearanceHovered() {
			return new ShadowAppearanceDefaultInfo("MoreButtonHovered", "MoreButton");
		}
		public static AppearanceDefaultInfo CreateOffice2003Appearance() {
			return new AppearanceDefaultInfo("MoreButton",
				new AppearanceDefault(SystemColors.ControlText,
				Office2003Colors.Default[Office2003Color.Pressed],
				Office2003Colors.Default[Office2003Color.Normal],
				Office2003Colors.Default[Office2003Color.Border], LinearGradientMode.Horizontal,
				HorzAlignment.Default, VertAlignment.Default));
		}
		/// <summary>
		/// Unlike the flat variants, the second name passed here is MoreButtonHovered itself.
		/// </summary>
		public static AppearanceDefaultInfo CreateOffice2003AppearanceHovered() {
			return new ShadowAppearanceDefaultInfo("MoreButtonHovered", "MoreButtonHovered");
		}
		/// <summary>
		/// Starts from the same defaults as flat, and the skin element then updates them for the
		/// current look and feel.
		/// </summary>
		public static AppearanceDefaultInfo CreateSkinAppearance(UserLookAndFeel lookAndFeel) {
			return new AppearanceDefaultInfo("MoreButton",
				SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinMoreButtonWithContent,
				new AppearanceDefault(SystemColors.ControlText, 
				SystemColors.Control,
				Color.Transparent,
				SystemColors.Control,
				HorzAlignment.Center, VertAlignment.Center),
				lookAndFeel));
		}
		public static AppearanceDefaultInfo CreateSkinAppearanceHovered(UserLookAndFeel lookAndFeel) {
			return new AppearanceDefaultInfo("MoreButtonHovered",
				SkinPainterHelper.UpdateAppearance(SchedulerSkins.SkinMoreButtonWithContent, ObjectState.Hot,
				new AppearanceDefault(SystemColors.ControlText, 
				SystemColors.Control, 
				Color.Transparent, 
				SystemColors.Control,
				HorzAlignment.Center, VertAlignment.Center),
				lookAndFeel));
		}
	}
}
