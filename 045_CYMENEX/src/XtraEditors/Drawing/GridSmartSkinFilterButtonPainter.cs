/*
 * Measures and paints the skinned filter button, which is an icon optionally followed by a
 * caption. CalcObjectBounds first calls CalcObjectMinBounds so that the icon size is stored in
 * MinimumSize. It then places the icon at the right edge (left under right-to-left), fits the text
 * beside it, applies skin offsets and writes IconBounds, TextBounds and Bounds. DrawObject only
 * reads those rectangles, so bounds must be calculated before drawing.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Drawing {
	public class GridSmartSkinFilterButtonPainter : ObjectPainter {
		ISkinProvider provider;
		protected Skin GridSkin { get { return SkinManager.Default.GetSkin(SkinProductId.Grid, provider); } }
		public GridSmartSkinFilterButtonPainter(ISkinProvider provider) {
			this.provider = provider;
		}
		public override Rectangle CalcObjectMinBounds(ObjectInfoArgs e) {
			Rectangle rect = ObjectPainter.CalcObjectMinBounds(e.Cache, SkinElementPainter.Default, new SkinElementInfo(GetSkin(e)));
			GridBaseFilterButtonInfoArgs ee = e as GridBaseFilterButtonInfoArgs;
			// MinimumSize is stored before the text is added, so it always holds the bare icon
			// size.
			ee.MinimumSize = rect.Size;
			if(string.IsNullOrEmpty(ee.Text)) return rect;
			Size sz = CalcTextSize(ee);
			Size indent = GetTextIndent(ee);
			rect.Height = Math.Max(rect.Height, sz.Height);
			// Example: a 16x16 icon, 40x13 text and both indents of 2 give a width of 16+40+2+2=60
			// and a height of 16.
			rect.Width += sz.Width + indent.Height + indent.Width;
			return rect;
		}
		Size GetTextIndent(GridBaseFilterButtonInfoArgs ee) {
			SkinElement elem = GetSkin(ee);
			// Width carries the glyph-to-text indent and Height carries the text indent; both
			// default to 2.
			return new Size(elem.Properties.GetInteger(GridSkins.OptGridHeaderFilterTextGlyphIndent, 2), elem.Properties.GetInteger(GridSkins.OptGridHeaderFilterTextIndent, 2));
		}
		protected SkinElement GetSkin(ObjectInfoArgs e) {
			// In-column buttons prefer the in-header search element and fall back to the smart
			// filter element when the skin lacks it.
			if(e is GridInColumnFilterButtonInfoArgs) {
				SkinElement res = GridSkin[GridSkins.SkinInHeaderSearchButton];
				if(res != null) return res;
			}
			return GridSkin[GridSkins.SkinSmartFilterButton];
		}
		protected virtual int GetOffsetX(SkinElement element, int defaultValue) {
			return element.Properties.GetInteger(GridSkins.OptFilterButtonSpecialOffsetX, defaultValue);
		}
		protected virtual int GetOffsetY(SkinElement element, int defaultValue) {
			return element.Properties.GetInteger(GridSkins.OptFilterButtonSpecialOffsetY, defaultValue);
		}
		protected Font GetFont(GridBaseFilterButtonInfoArgs e) {
			float ratio = 0.8f;
			SkinElement elem = GetSkin(e);
			if(elem != null) {
				ratio = elem.Properties.GetFloat(GridSkins.OptGridHeaderFilterTextSizePercent);
				// Ratios below 0.1 fall back to 0.8, so a 10pt appearance font yields an 8pt
				// caption font.
				if(ratio < 0.1f) ratio = 0.8f;
			}
			Font font = e.TextAppearance.GetFont();
			return ResourceCache.DefaultCache.GetFont(font, font.Size * ratio, font.Style);
		}
		protected Size CalcTextSize(GridBaseFilterButtonInfoArgs e) {
			Font font = GetFont(e);
			Size res = e.Cache.CalcTextSize(e.Text, font, e.TextAppearance.GetStringFormat(), 0).ToSize();
			// One extra pixel of width is added to the measured text.
			res.Width++;
			return res;
		}
		bool ForceCenterIcon(GridBaseFilterButtonInfoArgs e) {
			return e is GridInColumnFilterButtonInfoArgs;
		}
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e) {
			GridBaseFilterButtonInfoArgs ee = e as GridBaseFilterButtonInfoArgs;
			int offsetX = 0;
			int offsetY = 0;
			bool force = ForceCenterIcon(ee);
			CalcObjectMinBounds(e);
			Size sz = ee.MinimumSize;
			Rectangle rect = new Rectangle(ee.Bounds.Right - sz.Width, ee.Bounds.Y, sz.Width, sz.Height);
			if(force) {
				// Example: with bounds 24 high and an icon 16 high, the icon moves down by 4.
				rect.Y += (e.Bounds.Height - sz.Height) / 2;
			}
			int deltaX = 1;
			if(ee.RightToLeft) {
				deltaX = -1;
				rect.X = ee.Bounds.X;
			}
			// Cleared first so that a caption that is empty or has no room leaves no stale text
			// rectangle.
			ee.TextBounds = Rectangle.Empty;
			Size indent = GetTextIndent(ee);
			int indentX = indent.Width;
			int indentY = indent.Height;
			SkinElement elem;
			if(!string.IsNullOrEmpty(ee.Text)) {
				Size sz1 = CalcTextSize(ee);
				// The text is clipped to the space left after the icon and both indents; if none
				// remains, the caption is dropped.
				sz1.Width = Math.Min(sz1.Width, e.Bounds.Width - sz.Width - (indentX + indentY));
				// The text is centered vertically and then raised by one pixel.
				Rectangle rect1 = new Rectangle(e.Bounds.X, ee.Bounds.Y + (e.Bounds.Height - sz1.Height) / 2 - 1, sz1.Width, sz1.Height);
				if(rect1.Width > 0) {
					if(ee.RightToLeft) {
						// Under right-to-left, the text starts one glyph indent in from the left,
						// and the icon follows after the text indent.
						rect1.X = ee.Bounds.X + indentX;
						rect.X = rect1.Right + indentY;
					}
					else {
						// Example: bounds X=0 and width 100, text 40, icon 16 and indents 2 and 2
						// put the icon at X=40 and the text at X=58 to 98, leaving 2 pixels at the
						// right.
						rect.X = ee.Bounds.Right - rect1.Width - sz.Width - (indentX + indentY);
						rect1.X = rect.Right + indentX;
					}
					ee.TextBounds = rect1;
				}
			}
			elem = GetSkin(e);
			// Skin properties are read inside this scope so that they match the cache's scale
			// factor.
			using(SafeForcedSkinElementDpiChange safeWrapper = SafeForcedSkinElementDpiChange.Create(elem, ee.Cache?.ScaleFactor, false)) {
				offsetX = elem.Properties.GetInteger(GridSkins.OptFilterButtonOffsetX);
				offsetY = elem.Properties.GetInteger(GridSkins.OptFilterButtonOffsetY);
				HeaderObjectInfoArgs arg = ee.ParentObject as HeaderObjectInfoArgs;
				// Headers in the special position may use their own offsets, which default to the
				// regular ones.
				if(arg != null && arg.HeaderPosition == HeaderPositionKind.Special) {
					offsetX = GetOffsetX(elem, offsetX);
					offsetY = GetOffsetY(elem, offsetY);
				}
				if(ForceCenterIcon(ee)) {
					offsetY = 0;
				}
				// The X offset is mirrored under right-to-left through deltaX.
				rect.Offset(offsetX * deltaX, offsetY);
				ee.IconBounds = rect;
			}
			if(ee.TextBounds.IsEmpty) {
				// Without text, the overall bounds shrink to just the icon.
				ee.Bounds = ee.IconBounds;
			}
			else {
				UpdateBounds(ee, offsetX, offsetY, deltaX);
			}
			return ee.Bounds;
		}
		/// <summary>
		/// Shifts the text by the same offsets as the icon, then spans Bounds from the icon's outer
		/// edge to the far edge of the original bounds, and vertically over both the icon and the
		/// text.
		/// </summary>
		void UpdateBounds(GridBaseFilterButtonInfoArgs ee, int offsetX, int offsetY, int delta) {
			Rectangle rect = ee.TextBounds;
			rect.Offset(offsetX * delta, offsetY);
			ee.TextBounds = rect;
			rect = ee.Bounds;
			rect.Offset(offsetX * delta, 0);
			if(ee.RightToLeft) {
				rect.X = ee.Bounds.X;
				rect.Width = ee.IconBounds.Right - rect.X;
			}
			else {
				rect.Width = rect.Right - ee.IconBounds.X;
				rect.X = ee.IconBounds.X;
			}
			rect.Y = Math.Min(ee.IconBounds.Y, ee.TextBounds.Y);
			rect.Height = Math.Max(ee.IconBounds.Bottom, ee.TextBounds.Bottom) - rect.Y;
			ee.Bounds = rect;
		}
		Color GetTextColor(GridBaseFilterButtonInfoArgs e) {
			Color res = e.Appearance.GetForeColor(e.Cache);
			SkinElement elem = GetSkin(e);
			if(elem != null) {
				Color textColor = elem.Color.GetForeColor();
				if(textColor != Color.Empty) res = textColor;
				// A hot state can override the color with the skin's hot text color; otherwise the
				// skin color, if set, replaces the appearance color.
				if((e.State & ObjectState.Hot) == ObjectState.Hot) {
					res = elem.Properties.GetColor(GridSkins.OptGridHeaderFilterTextHotForeColor, res);
				}
			}
			return res;
		}
		public override void DrawObject(ObjectInfoArgs e) {
			GridBaseFilterButtonInfoArgs ee = e as GridBaseFilterButtonInfoArgs;
			// Nothing is drawn while the header and button are both Normal and the button is
			// unfiltered, so the button appears only on hover or when filtered.
			if(ee.ParentObject.State == ObjectState.Normal && !ee.Filtered && ee.State == ObjectState.Normal) return;
			Rectangle rect = ee.StretchVertical ? ee.Bounds : ee.IconBounds;
			SkinElementInfo info = new SkinElementInfo(GetSkin(e), rect);
			info.RightToLeft = ee.RightToLeft;
			info.State = e.State;
			info.ImageIndex = -1;
			// An image index is chosen only in the Normal state: 3 or 4 for filtered buttons,
			// depending on the header state, and 0 otherwise.
			if(info.State == ObjectState.Normal) {
				if(ee.Filtered)
					info.ImageIndex = ee.ParentObject.State != ObjectState.Normal ? 3 : 4;
				else
					info.ImageIndex = 0;
			}
			if(!ee.TextBounds.IsEmpty) {
				// When the element has a glyph, the background is first drawn across the whole
				// Bounds without it, and then only the glyph is drawn over IconBounds.
				if(info.Element.Glyph != null) {
					info.Bounds = ee.Bounds;
					info.AllowDrawGlyph = false;
					ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
					info.AllowDrawImage = false;
					info.AllowDrawGlyph = true;
				}
				info.Bounds = ee.IconBounds;
				ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
				ee.Cache.DrawString(ee.Text, GetFont(ee), GetTextColor(ee), ee.TextBounds, ee.TextAppearance.GetStringFormatInfo());
			}
			else
				ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, info);
		}
	}
}
