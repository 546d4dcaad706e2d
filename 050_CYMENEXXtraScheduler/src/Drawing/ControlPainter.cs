/*
 * A skin-based painter for the scheduler control's border, its argument type, and a helper that
 * reads the border's background colour. DrawObjectCore draws normally unless it receives
 * SchedulerControlBorderInfoArgs with DrawBackground false. In that case it blanks the skin
 * element's two back colours for the duration of the base draw and then puts them back. Every
 * constructor of the argument type starts with DrawBackground true.
 */
#region Using Directives

using System.Drawing;

using CYMENEX.Skins;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;


#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region SchedulerControlBorderSkinPainter
	public class SchedulerControlBorderSkinPainter : SkinBorderPainter {
		public SchedulerControlBorderSkinPainter(ISkinProvider provider)
			: base(provider) {
		}
		/// <summary>
		/// The element is looked up from the skin on every access, not cached.
		/// </summary>
		internal CYMENEX.Skins.SkinElement SkinElement { get { return SchedulerSkins.GetSkin(Provider)[SchedulerSkins.SkinBorder]; } }
		protected override SkinElementInfo CreateInfo(ObjectInfoArgs e) {
			return new SkinElementInfo(SkinElement);
		}
		protected override void DrawObjectCore(SkinElementInfo info, ObjectInfoArgs e) {
			SchedulerControlBorderInfoArgs infoArgs = e as SchedulerControlBorderInfoArgs;
			if (infoArgs == null || infoArgs.DrawBackground) {
				base.DrawObjectCore(info, e);
				return;
			}
			// The colours are written onto the element itself, so the originals are saved first
			// and restored once the base draw returns.
			Color color = info.Element.Color.BackColor;
			Color color2 = info.Element.Color.BackColor2;
			info.Element.Color.BackColor = Color.Empty;
			info.Element.Color.BackColor2 = Color.Empty;
			base.DrawObjectCore(info, e);
			info.Element.Color.BackColor = color;
			info.Element.Color.BackColor2 = color2;
		}
	}
	#endregion
	#region SchedulerControlBorderInfoArgs
	public class SchedulerControlBorderInfoArgs : BorderObjectInfoArgs {
		public SchedulerControlBorderInfoArgs(GraphicsCache cache) : base(cache) {
			this.DrawBackground = true;
		}
		public SchedulerControlBorderInfoArgs() {
			this.DrawBackground = true;
		}
		public SchedulerControlBorderInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state)
			: base(cache, bounds, appearance, state) {
			this.DrawBackground = true;
		}
		public bool DrawBackground { get; set; }
	}
	#endregion
	#region BorderPainterHelper
	static class BorderPainterHelper {
		/// <summary>
		/// For the skin painter, returns the skin border element's back colour. For any other
		/// painter, returns its default appearance's back colour.
		/// </summary>
		public static Color GetBackgroundColor(BorderPainter painter) {
			SchedulerControlBorderSkinPainter skinPainter = painter as SchedulerControlBorderSkinPainter;
			if (skinPainter != null)
				return skinPainter.SkinElement.Color.GetBackColor();
			return painter.DefaultAppearance.BackColor;
		}
	}
	#endregion
}
