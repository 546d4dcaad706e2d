/*
 * Builds Windows legend items whose colors come from a color array holding either one solid color
 * or a solid color plus a gradient color.
 */
using CYMENEX.TreeMap.Native;

namespace CYMENEX.XtraTreeMap.Native {
	public class WinLegendItemCreator : LegendItemCreator {
		static WinLegendItemCreator instance;
		/// <summary>
		/// Created lazily on first access, and the private constructor makes this the only way to
		/// get an instance.
		/// </summary>
		public static WinLegendItemCreator Instance { get { return instance ?? (instance = new WinLegendItemCreator()); } }
		WinLegendItemCreator() { }
		public static System.Drawing.Color[] CreateLegendItemBrushSource(TreeMap.ILegendSourceItem item, System.Drawing.Color gradientColor) {
			// An empty gradientColor gives a one-element array. Otherwise the brush color comes
			// first, followed by the gradient color.
			return !gradientColor.IsEmpty ? new System.Drawing.Color[] { (System.Drawing.Color)item.Brush, gradientColor } : new System.Drawing.Color[] { (System.Drawing.Color)item.Brush };
		}
		/// <summary>
		/// brushSource must be a Color array, such as the result of CreateLegendItemBrushSource, or
		/// the cast throws.
		/// </summary>
		public override TreeMap.ILegendItem CreateItem(string text, object brushSource, object source) {
			return new LegendItem() {
				Text = text,
				Colors = (System.Drawing.Color[])brushSource
			};
		}
	}
}
