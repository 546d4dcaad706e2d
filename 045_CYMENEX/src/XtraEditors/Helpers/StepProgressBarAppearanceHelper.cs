using System.Drawing;

namespace CYMENEX.XtraEditors.Helpers {
	static class StepProgressBarAppearanceHelper {
		// Итерируемся по списку выбора, возвращаем первый цвет из него, который не является empty.
		// Если все цвета - empty, вернем default color
		public static Color CombineColors(Color defaultColor, params Color[] colors) {
			// Earlier arguments take priority. Color.Transparent counts as set, because Color
			// equality also compares named-color state, not only ARGB.
			foreach(Color item in colors) { if(item != Color.Empty) { return item; } }
			return defaultColor;
		}
	}
}
