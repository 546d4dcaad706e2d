/*
 * Paints a guide adorner: the background is filled within the guide bounds, and the border is an
 * image tinted with the appearance's border color and stretched over the border bounds with a
 * 3-pixel margin on each side.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects{
	public class GuidePainter : AdornerElementPainter<GuideViewInfo> {
		protected virtual Padding SizeMargings { get { return new Padding(3); } }
		protected override void DrawBackground(GuideViewInfo e) {
			GraphicsClipState state = e.Cache.ClipInfo.SaveClip();
			e.Cache.ClipInfo.SetClip(e.Bounds);
			// A selected transparent guide has its client area cut out of the clip, so only the
			// frame between Bounds and ClientBounds is filled; the saved clip is restored
			// afterwards.
			if (e.IsSelected && e.IsTransparent) {
				e.Cache.ClipInfo.ExcludeClip(e.ClientBounds);
			}
			e.PaintAppearance.DrawBackground(e.Cache, e.Bounds);
			e.Cache.ClipInfo.RestoreClipRelease(state);
		}
		protected override void DrawBorder(GuideViewInfo e) {
			Image image = e.GetBorderImage();
			if (image == null) return;
			using (Bitmap colorizedBorder = GetImageColorized(image, e.PaintAppearance.GetBorderColor())) {
				DrawImageStretch(e.Cache, colorizedBorder, e.BorderBounds, SizeMargings);
			}
		}
		internal override AdornerUICustomDrawEventArgs CreateCustomDrawEventArgs(GuideViewInfo info) {
			return new GuideCustomDrawEventArgs(info, this);
		}
	}
}
