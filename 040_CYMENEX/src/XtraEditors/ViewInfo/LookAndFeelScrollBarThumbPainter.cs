/*
 * Returns a new thumb painter that matches the active look-and-feel style, with the flat painter
 * as the fallback.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.WXPaint;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class LookAndFeelScrollBarThumbPainter {
		public static ScrollBarThumbPainterBase GetPainter(UserLookAndFeel lookAndFeel) {
			switch (lookAndFeel.ActiveStyle) {
				case ActiveLookAndFeelStyle.Style3D:
					return new Style3DScrollBarThumbPainter();
				case ActiveLookAndFeelStyle.UltraFlat:
					return new UltraFlatScrollBarThumbPainter();
				case ActiveLookAndFeelStyle.Office2003:
					// Office2003 is themed only while themes are enabled.
					if (WXPPainter.Default.ThemesEnabled)
						return new XPScrollBarThumbPainter();
					return new FlatScrollBarThumbPainter();
				case ActiveLookAndFeelStyle.WindowsXP:
					return new XPScrollBarThumbPainter();
			}
			// Styles without a case here, Skin among them, get the flat thumb painter.
			return new FlatScrollBarThumbPainter();
		}
	}
}
