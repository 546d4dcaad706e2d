/*
 * Picks a splitter painter: a skin painter when the active style is Skin, otherwise a plain
 * SplitterPainter.
 */
using CYMENEX.Skins;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraEditors.Drawing {
	public class SplitterHelper {
		public static ObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
			if(lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
				return new SkinSplitterPainter(lookAndFeel);
			return new SplitterPainter();
		}
	}
}
