/*
 * Chooses the painter for a whole scroll bar from the active look-and-feel style, building a new
 * instance on every call.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.WXPaint;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class LookAndFeelScrollBarPainter {
		public static ScrollBarPainterBase GetPainter(UserLookAndFeel lookAndFeel) {
			switch (lookAndFeel.ActiveStyle) {
				case ActiveLookAndFeelStyle.Style3D:
					return new Style3DScrollBarPainter();
				case ActiveLookAndFeelStyle.UltraFlat:
					return new UltraFlatScrollBarPainter();
				case ActiveLookAndFeelStyle.Office2003:
					// Office2003 draws through the XP theme only when themes are on, and falls
					// back to flat otherwise.
					if (WXPPainter.Default.ThemesEnabled)
						return new XPScrollBarPainter();
					return new FlatScrollBarPainter();
				case ActiveLookAndFeelStyle.WindowsXP:
					return new XPScrollBarPainter();
				case ActiveLookAndFeelStyle.Skin:
					return new SkinScrollBarPainter(lookAndFeel.ActiveLookAndFeel);
			}
			// Styles not matched above get the flat bar painter.
			return new FlatScrollBarPainter();
		}
	}
}
