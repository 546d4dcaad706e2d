/*
 * Paints one context item from its view info, which it keeps for its lifetime and uses for bounds,
 * opacity, animation state and colorizing. DrawItem is the entry point. It skips items that do not
 * fit or have empty bounds, refreshes view info and opacity, calls the overridable DrawItemCore,
 * then draws a selection outline when the view info asks for one. The DrawGlyphCore overloads
 * choose between plain drawing, drawing through the item's color matrix, and the animated path.
 * The DrawAnimatedGlyph overloads draw either a skin element or an image, at the normal bounds or
 * at an animated rectangle.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using System.Drawing;
using System.Drawing.Imaging;

namespace CYMENEX.Utils {
	public class ContextItemPainter {
		readonly ContextItemViewInfo itemInfo;
		public ContextItemPainter(ContextItemViewInfo viewInfo) {
			this.itemInfo = viewInfo;
		}
		public ContextItemViewInfo ItemInfo { get { return itemInfo; } }
		public ContextItemCollection Collection { get { return ItemInfo.ViewInfo.Collection; } }
		public ContextItemCollectionOptions Options { get { return ItemInfo.ViewInfo.Options; } }
		/// <summary>
		/// Multiplies the collection's animation coefficient by the hover or normal opacity and by
		/// 255, then truncates to int. With a coefficient of 0.5 and a hover opacity of 0.8, a
		/// hovered item gets 102.
		/// </summary>
		protected int GetItemOpacity() {
			return (int)(ItemInfo.ViewInfo.GetCurrentAnimationCoeff() * (ItemInfo.IsHovered ? ItemInfo.ViewInfo.HoverItemOpacity : ItemInfo.ViewInfo.NormalItemOpacity) * 255);
		}
		/// <summary>
		/// When the item is not animated, a colorized glyph or an opacity other than 1 is drawn
		/// through the item's color matrix over the whole source image. Only a fully opaque,
		/// uncolorized glyph takes the plain DrawImage path. Animated items go to
		/// DrawAnimatedGlyph.
		/// </summary>
		protected virtual void DrawGlyphCore(ContextItemCollectionInfoArgs info, Image glyph, Rectangle rect) {
			if (!ItemInfo.IsAnimated) {
				if (ItemInfo.AllowGlyphColorize) {
					info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, rect, new Rectangle(0, 0, glyph.Width, glyph.Height), ItemInfo.GetImageColorMatrix());
					return;
				}
				if (ItemInfo.Opacity == 1f) {
					info.Cache.Paint.DrawImage(info.Graphics, glyph, rect);
					return;
				}
				info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, rect, new Rectangle(0, 0, glyph.Width, glyph.Height), ItemInfo.GetImageColorMatrix());
				return;
			}
			DrawAnimatedGlyph(info, glyph, rect);
		}
		/// <summary>
		/// The three points are the upper-left, upper-right and lower-left corners that GDI+ uses
		/// to place the source image, so the glyph keeps fractional bounds instead of being
		/// rounded.
		/// </summary>
		protected virtual void DrawGlyphCore(ContextItemCollectionInfoArgs info, Image glyph, RectangleF rect) {
			if (ItemInfo.Opacity == 1f) {
				info.Cache.Paint.DrawImage(info.Graphics, glyph, rect);
				return;
			}
			PointF[] destPoints = new PointF[]{
				new PointF(rect.X, rect.Y),
				new PointF(rect.Right, rect.Y),
				new PointF(rect.X, rect.Bottom)
			};
			info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, destPoints, new Rectangle(Point.Empty, glyph.Size), ItemInfo.GetImageColorMatrix());
		}
		protected virtual void DrawGlyphCore(ContextItemCollectionInfoArgs info, Image glyph) {
			DrawGlyphCore(info, glyph, ItemInfo.GlyphBounds);
		}
		/// <summary>
		/// The given bounds are assigned to the skin element before drawing, so the animated path
		/// below reads them back from skinInfo.
		/// </summary>
		protected virtual void DrawGlyphCore(ContextItemCollectionInfoArgs info, SkinElementInfo skinInfo, Rectangle bounds) {
			if (skinInfo != null)
				skinInfo.Bounds = bounds;
			if (!ItemInfo.IsAnimated) {
				ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, skinInfo);
				return;
			}
			DrawAnimatedGlyph(info, null, skinInfo.Bounds, skinInfo);
		}
		/// <summary>
		/// Rounds fractional bounds to whole pixels: an X of 10.4 becomes 10 and 10.6 becomes 11.
		/// </summary>
		protected virtual void DrawGlyphCore(ContextItemCollectionInfoArgs info, SkinElementInfo skinInfo, RectangleF bounds) {
			DrawGlyphCore(info, skinInfo, Rectangle.Round(bounds));
		}
		protected virtual void DrawAnimatedGlyph(ContextItemCollectionInfoArgs info, Image glyph, Rectangle rect) {
			DrawAnimatedGlyph(info, glyph, rect, null);
		}
		protected virtual void DrawAnimatedGlyph(ContextItemCollectionInfoArgs info, Image glyph) {
			DrawAnimatedGlyph(info, glyph, ItemInfo.GlyphBounds);
		}
		/// <summary>
		/// Returns without drawing at zero opacity. A skin element, when given, is drawn by the
		/// skin painter and no image is drawn. Otherwise, opacity animation draws the image at rect
		/// through the color matrix, and out animation draws it into the rectangle from
		/// GetAnimatedGlyphRect.
		/// </summary>
		protected virtual void DrawAnimatedGlyph(ContextItemCollectionInfoArgs info, Image glyph, Rectangle rect, SkinElementInfo skinInfo) {
			if (ItemInfo.Opacity == 0f)
				return;
			if (skinInfo != null)
				ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, skinInfo);
			else {
				if (ItemInfo.GetAnimationType() == ContextAnimationType.OpacityAnimation)
					info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, rect,
						new Rectangle(0, 0, glyph.Width, glyph.Height), ItemInfo.GetImageColorMatrix());
				if (ItemInfo.GetAnimationType() == ContextAnimationType.OutAnimation) {
					RectangleF animatedBounds = ItemInfo.GetAnimatedGlyphRect();
					PointF[] destPoints = new PointF[]{
						new PointF(animatedBounds.X, animatedBounds.Y),
						new PointF(animatedBounds.Right, animatedBounds.Y),
						new PointF(animatedBounds.X, animatedBounds.Bottom)
					};
					if (skinInfo != null)
						ObjectPainter.DrawObject(info.Cache, SkinElementPainter.Default, skinInfo);
					info.Cache.Paint.DrawImageWithColorMatrix(info.Graphics, glyph, destPoints, new Rectangle(0, 0, glyph.Width, glyph.Height), ItemInfo.GetImageColorMatrix());
				}
			}
		}
		/// <summary>
		/// The fit and empty checks come first, so nothing runs for an item with no room, not even
		/// the view info check. UpdateOpacity runs before DrawItemCore so the glyph drawing sees
		/// the current opacity.
		/// </summary>
		protected internal void DrawItem(ContextItemCollectionInfoArgs info) {
			if (ItemInfo.IsNotFittedWidth || ItemInfo.IsNotFittedHeight || ItemInfo.Bounds.IsEmpty || ItemInfo.Bounds.Size.IsEmpty)
				return;
			if(ItemInfo.ViewInfo.ShouldCheckItemsInfoBeforeDraw())
				ItemInfo.CheckViewInfo(ItemInfo.Bounds);
			ItemInfo.UpdateOpacity();
			DrawItemCore(info);
			if (ItemInfo.ShouldDrawSelection())
				DrawSelection(info);
		}
		protected internal virtual void DrawSelection(ContextItemCollectionInfoArgs info) {
			Rectangle drawBounds = ItemInfo.Bounds;
			// Draws a dashed, partly transparent red outline offset one pixel up and left. For
			// bounds at (10,10) sized 20x20, the outline starts at (9,9) and is 21x21.
			using (Pen p = new Pen(Color.FromArgb(180, Color.Red)) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }) {
				info.Cache.Paint.DrawRectangle(info.Graphics, p, new Rectangle(drawBounds.X - 1, drawBounds.Y - 1, drawBounds.Size.Width + 1, drawBounds.Size.Height + 1));
			}
		}
		/// <summary>
		/// Empty here; subclasses such as ContextButtonPainterBase supply the actual drawing.
		/// </summary>
		protected virtual void DrawItemCore(ContextItemCollectionInfoArgs info) {
		}
	}
}
