/*
 * Border painter for the range control that draws the skin's range-control border element within
 * the bounds passed in each paint call's arguments.
 */
namespace CYMENEX.XtraEditors {
	using CYMENEX.Skins;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Drawing;
	public class RangeControlBorderPainter : SkinTextBorderPainter {
		public RangeControlBorderPainter(ISkinProvider provider) : base(provider) { }
		protected override SkinElementInfo CreateInfo(ObjectInfoArgs e) {
			return new SkinElementInfo(EditorsSkins.GetSkin(Provider)[EditorsSkins.SkinRangeControlBorder], e.Bounds);
		}
	}
}
