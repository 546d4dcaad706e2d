/*
 * Picks the scroll bar button painter for the active style of the given look and feel. Each call
 * returns a new painter instance.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class LookAndFeelScrollBarButtonPainter {
		public static ObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
			switch (lookAndFeel.ActiveStyle) {
				case ActiveLookAndFeelStyle.Style3D:
					return new Style3DScrollBarButtonPainter();
				case ActiveLookAndFeelStyle.UltraFlat:
					return new UltraFlatScrollBarButtonPainter();
				case ActiveLookAndFeelStyle.WindowsXP:
					return new XPScrollBarButtonPainter();
				case ActiveLookAndFeelStyle.Office2003:
					// Office2003 uses the XP themed painter only while themes are enabled, and the
					// flat painter otherwise.
					if (WXPPainter.Default.ThemesEnabled)
						return new XPScrollBarButtonPainter();
					return new FlatScrollBarButtonPainter();
				case ActiveLookAndFeelStyle.Skin:
					return new SkinScrollBarButtonPainter(lookAndFeel.ActiveLookAndFeel);
			}
			// Any style without its own case gets the flat painter.
			return new FlatScrollBarButtonPainter();
		}
	}
}
