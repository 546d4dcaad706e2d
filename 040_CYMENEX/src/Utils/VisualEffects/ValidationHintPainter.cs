/*
 * Paints a validation hint: a background according to the background mode, a border around the
 * target, then the icon and the text, each step skipped when its bounds are empty or its setting
 * is off.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects{
	public class ValidationHintPainter : AdornerElementPainter<ValidationHintViewInfo> {
		protected override void DrawBackground(ValidationHintViewInfo e) {
			switch(e.GetProperties().ActualBackgroundMode) {
				default: return;
				case ValidationHintBackgroundMode.Hint:
					e.PaintAppearance.DrawBackground(e.Cache, e.HintBounds);
					break;
				case ValidationHintBackgroundMode.Target:
					e.PaintAppearance.DrawBackground(e.Cache, e.TargetBounds);
					break;
				// Target is filled first, so where the hint overlaps it the hint fill lies on top;
				// modes other than these three draw no background.
				case ValidationHintBackgroundMode.All:
					e.PaintAppearance.DrawBackground(e.Cache, e.TargetBounds);
					e.PaintAppearance.DrawBackground(e.Cache, e.HintBounds);
					break;
			}
		}
		protected override void DrawBorder(ValidationHintViewInfo e) {
			if(!e.GetProperties().CanShowBorder) return;
			Pen pen = e.PaintAppearance.GetBorderPen(e.Cache);
			Rectangle bounds = e.TargetBounds;
			IValidationHintCornerRadiusProvider provider = e.ValidationHint?.TargetElement as IValidationHintCornerRadiusProvider;
			if (provider != null) {
				e.Cache.DrawRoundedRectangle(pen, bounds, provider.GetCornerRadius());
			}
			else {
				// With a one-pixel pen GDI+ outlines a rectangle one pixel past its width and
				// height, so a 100x20 target at (0,0) drawn unshrunk would reach x=100 and y=20;
				// 99x19 keeps the border inside.
				bounds.Width -= 1;
				bounds.Height -= 1;
				e.Cache.DrawRectangle(pen, bounds);
			}
		}
		protected override void DrawContent(ValidationHintViewInfo e) {
			ValidationHintBaseDefaultProperties properties = e.GetProperties();
			DrawImage(e, properties);
			DrawText(e, properties);
		}
		protected virtual void DrawImage(ValidationHintViewInfo e, ValidationHintBaseDefaultProperties properties) {
			if(e.IconBounds.IsEmpty) return;
			object image = e.GetIcon(properties);
			if(image == null) return;
			// Images and Icons are drawn by different calls; any other object type draws nothing.
			if(image is Image) DrawImage(e.Cache, (Image)image, e.IconBounds, Padding.Empty, false);
			else if(image is Icon) e.Graphics.DrawIcon((Icon)image, e.IconBounds);
		}
		protected virtual void DrawText(ValidationHintViewInfo e, ValidationHintBaseDefaultProperties properties) {
			if(e.TextBounds.IsEmpty) return;
			System.Drawing.Text.TextRenderingHint rh = e.Graphics.TextRenderingHint;
			// Text is drawn antialiased and the previous hint restored, so later drawing on the
			// shared Graphics is unaffected.
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			DrawText(e.Cache, e.PaintAppearance, properties.ActualText, e.TextBounds, properties.CanHtmlDrawText);
			e.Graphics.TextRenderingHint = rh;
		}
		internal override AdornerUICustomDrawEventArgs CreateCustomDrawEventArgs(ValidationHintViewInfo info) {
			return new ValidationHintCustomDrawEventArgs(info, this);
		}
	}
}
