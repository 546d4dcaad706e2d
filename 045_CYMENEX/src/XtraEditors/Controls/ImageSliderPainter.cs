/*
 * Paints an image slider. It draws the current image, the next image when the view info asks for
 * it, and the context buttons. Arrows are skipped when ScrollButtonVisibility is False. Later
 * drawing covers earlier drawing wherever they overlap.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.Controls {
	public class ImageSliderPainter : BaseSliderPainter {
		protected override void DrawItems(ControlGraphicsInfoArgs info) {
			base.DrawItems(info);
			ImageSliderViewInfo vi = (ImageSliderViewInfo)info.ViewInfo;
			if(vi.ShouldDrawCurrentImage) {
				// The disabled look is drawn through the cache's Paint object, using the whole
				// image as the source rectangle.
				if(vi.ShouldUseDisabledPainter)
					info.Cache.Paint.DrawImage(info.Graphics,
					 vi.CurrentImage, vi.CurrentImageBounds,
					new Rectangle(Point.Empty, vi.CurrentImage.Size), false);
				else
					info.Cache.DrawImage(vi.CurrentImage, vi.CurrentImageBounds);
			}
			if(vi.ShouldDrawNextImage) {
				info.Cache.DrawImage(vi.ImageSlider.NextImage, vi.NextImageBounds);
			}
			DrawContextButtons(info);
		}
		protected virtual void DrawContextButtons(ControlGraphicsInfoArgs info) {
			ImageSliderViewInfo vi = (ImageSliderViewInfo)info.ViewInfo;
			// Without a context buttons view info there is nothing to draw.
			if(vi.ContextButtonsViewInfo == null) return;
			new ContextItemCollectionPainter().Draw(new ContextItemCollectionInfoArgs(vi.ContextButtonsViewInfo, info.Cache, info.Bounds));
		}
		protected override void DrawArrows(ControlGraphicsInfoArgs info) {
			// Only an explicit False hides the arrows. True and Default both go on to the base
			// drawing.
			if(((ImageSliderViewInfo)info.ViewInfo).ImageSlider.ScrollButtonVisibility == DefaultBoolean.False)
				return;
			base.DrawArrows(info);
		}
	}
}
