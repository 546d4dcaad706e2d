/*
 * Works out where a background image should sit inside a bounds rectangle for a given layout mode,
 * then paints it into the clip area of a Graphics. DrawBackgroundImage handles Tile on its own
 * with a texture brush. For every other layout it asks CalculateBackgroundImageRectangle for the
 * destination rectangle, fills clipRect with the back colour, and then draws either the whole
 * image or only its visible part.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.Drawing {
	public class BackgroundImagePainter {
		/// <summary>
		/// Returns bounds unchanged when the image is null, for Tile, and for any layout value not
		/// listed. For Center, the offsets are computed from the bounds size alone and are not
		/// added to bounds.X or bounds.Y, and an axis is only moved when the bounds are larger than
		/// the image on that axis.
		/// </summary>
		internal static Rectangle CalculateBackgroundImageRectangle(Rectangle bounds, Image backgroundImage, System.Windows.Forms.ImageLayout imageLayout) {
			Rectangle zero = bounds;
			if(backgroundImage != null) {
				switch(imageLayout) {
					case System.Windows.Forms.ImageLayout.None:
						zero.Size = backgroundImage.Size;
						return zero;
					case System.Windows.Forms.ImageLayout.Tile:
						return zero;
					case System.Windows.Forms.ImageLayout.Center:
						zero.Size = backgroundImage.Size;
						Size size = bounds.Size;
						if(size.Width > zero.Width) {
							zero.X = (size.Width - zero.Width) / 2;
						}
						if(size.Height > zero.Height) {
							zero.Y = (size.Height - zero.Height) / 2;
						}
						return zero;
					case System.Windows.Forms.ImageLayout.Stretch:
						zero.Size = bounds.Size;
						return zero;
					case System.Windows.Forms.ImageLayout.Zoom: {
							Size size2 = backgroundImage.Size;
							// Zoom keeps the aspect ratio by scaling with the smaller of the two
							// ratios. Example: bounds 200x100 and image 100x100 give num=2 and
							// num2=1, so the height is 100, the width is (int)(100*1+0.5)=100, and
							// X=(200-100)/2=50.
							float num = ((float) bounds.Width) / ((float) size2.Width);
							float num2 = ((float) bounds.Height) / ((float) size2.Height);
							if(num >= num2) {
								zero.Height = bounds.Height;
								zero.Width = (int) (((size2.Width * num2) + 0.5));
								if(bounds.X >= 0) {
									zero.X = (bounds.Width - zero.Width) / 2;
								}
								return zero;
							}
							zero.Width = bounds.Width;
							zero.Height = (int) (((size2.Height * num) + 0.5));
							if(bounds.Y >= 0) {
								zero.Y = (bounds.Height - zero.Height) / 2;
							}
							return zero;
						}
				}
			}
			return zero;
		}
		public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, System.Windows.Forms.ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft) {
			// The texture brush covers all of clipRect. Translating its transform by the scroll
			// offset shifts the pattern origin so the tiles move with scrolled content.
			if(backgroundImageLayout == System.Windows.Forms.ImageLayout.Tile) {
				using(TextureBrush brush = new TextureBrush(backgroundImage, System.Drawing.Drawing2D.WrapMode.Tile)) {
					if(scrollOffset != Point.Empty) {
						Matrix matrix = brush.Transform;
						matrix.Translate(scrollOffset.X, scrollOffset.Y);
						brush.Transform = matrix;
					}
					g.FillRectangle(brush, clipRect);
				}
				return;
			}
			Rectangle destRect = CalculateBackgroundImageRectangle(bounds, backgroundImage, backgroundImageLayout);
			// In right-to-left mode with None, the image is pushed to the right edge, measured
			// against the clip width.
			if((rightToLeft == System.Windows.Forms.RightToLeft.Yes) && (backgroundImageLayout == System.Windows.Forms.ImageLayout.None)) {
				destRect.X += clipRect.Width - destRect.Width;
			}
			// The back colour is filled first so that any area the image leaves uncovered shows
			// backColor.
			using(SolidBrush brush2 = new SolidBrush(backColor)) {
				g.FillRectangle(brush2, clipRect);
			}
			// When the destination sticks out of the clip, only the overlap is drawn. For Stretch
			// and Zoom, the whole image is scaled into the overlap rectangle.
			if(!clipRect.Contains(destRect)) {
				switch(backgroundImageLayout) {
					case System.Windows.Forms.ImageLayout.Stretch:
					case System.Windows.Forms.ImageLayout.Zoom:
						destRect.Intersect(clipRect);
						g.DrawImage(backgroundImage, destRect);
						return;
					case System.Windows.Forms.ImageLayout.None:
						// For None, the destination is moved by the clip location and the top-left
						// part of the image is copied pixel for pixel at the overlap size.
						destRect.Offset(clipRect.Location);
						destRect.Intersect(clipRect);
						Rectangle srcRect = new Rectangle(Point.Empty, destRect.Size);
						g.DrawImage(backgroundImage, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel);
						return;
				}
				Rectangle rectangle3 = destRect;
				rectangle3.Intersect(clipRect);
				// The source rectangle is where the visible part falls inside the destination.
				// Example: destRect at X=-10 with clip at X=0 gives rectangle3.X=0 and source
				// X=10.
				Rectangle rectangle4 = new Rectangle(new Point(rectangle3.X - destRect.X, rectangle3.Y - destRect.Y), rectangle3.Size);
				g.DrawImage(backgroundImage, rectangle3, rectangle4.X, rectangle4.Y, rectangle4.Width, rectangle4.Height, GraphicsUnit.Pixel);
				return;
			}
			ImageAttributes imageAttr = new ImageAttributes();
			// TileFlipXY makes pixels sampled past the image edge during scaling come from
			// mirrored image pixels instead of the surrounding area.
			imageAttr.SetWrapMode(WrapMode.TileFlipXY);
			g.DrawImage(backgroundImage, destRect, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, imageAttr);
			imageAttr.Dispose();
		}
	}
}
