/*
 * Paints one entry of a font-name list box, treating the item's text as a font family name. A
 * selected entry first gets a skinned highlight bar, or a plain back-color fill when no skinned
 * bar is drawn. The name is then drawn in one of two ways: through the font cache preview, or as
 * text in the font itself, shrunk step by step to fit the row. The static preview setting picks
 * the path; when it is unset, the cache path is used only while the current paint is a text-render
 * paint. Symbol fonts are drawn in the appearance font, optionally followed by a sample in the
 * symbol font.
 */
namespace CYMENEX.XtraEditors {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Paint;
	using CYMENEX.Utils.Text;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.Skins;
	using CYMENEX.XtraEditors.Drawing;

	public static class FontItemPaintHelper {
		public static void DrawFontBoxItem(ListBoxDrawItemEventArgs e, RepositoryItem fontNameBox) {
			DrawFontBoxItem(e, fontNameBox, true);
		}
		/// <summary>
		/// Null until UseFontCachePreview is assigned; while null, the path choice falls back to
		/// whether XPaint's current paint is an XPaintTextRender.
		/// </summary>
		static bool? useFontCachePreviewCore;
		public static bool UseFontCachePreview { set { useFontCachePreviewCore = value; } }
		public static void DrawFontBoxItem(ListBoxDrawItemEventArgs e, RepositoryItem fontEdit, bool showPreview) {
			string fontName = e.Item.ToString();
			// Items whose text is null or empty return here with nothing drawn and e.Handled left
			// unchanged.
			if(string.IsNullOrEmpty(fontName)) return;

			// Only a state exactly equal to Selected takes this branch; combined state flags do
			// not match.
			if(e.State == DrawItemState.Selected) {
				if(!DrawItemBar(e, (RepositoryItemComboBox)fontEdit))
					e.Cache.FillRectangle(e.Appearance.GetBackColor(), e.Bounds);
			}
			BaseListBoxViewInfo vi = e.ViewInfo;
			BaseListBoxItemPainter painter = vi == null ? null : vi.ListBoxItemPainter;
			Rectangle textBounds = e.Bounds;
			// Text bounds are narrowed by the skin item padding, and the width is clamped at 0 so
			// large padding cannot make it negative.
			if(painter != null) {
				var itemPadding = painter.GetSkinItemPadding(vi, true);
				textBounds.X += itemPadding.Left;
				textBounds.Width = Math.Max(0, textBounds.Width - itemPadding.Width);
			}
			using(FontFamily family = FontServiceBase.CreateFontFamily(fontName)) {
				FontStyle style = FontServiceBase.GetFirstAvailableFontStyle(family);
				bool xpaintRender = XPaint.GetCurrentPaint() is XPaintTextRender;
				// An explicitly assigned setting wins; otherwise xpaintRender decides.
				if(useFontCachePreviewCore.GetValueOrDefault(xpaintRender))
					FontCachePreview(e.Cache, family, style, e.Appearance, textBounds);
				else
					using(Font font = new Font(family, e.Appearance.Font.Size, style))
						FontPreview(e.Cache, fontName, font, e.Appearance, textBounds, showPreview);
				e.Handled = true;
			}
		}
		public static bool DrawItemBar(ListBoxDrawItemEventArgs e, RepositoryItemComboBox fontEdit) {
			return DrawItemBar(e, fontEdit.LookAndFeel, fontEdit.HighlightedItemStyle);
		}
		static bool DrawItemBar(ListBoxDrawItemEventArgs e, UserLookAndFeel lookAndFeel, HighlightStyle style) {
			// Returns false when the resolved style is not Skinned or the skin has no
			// highlighted-item element, so the caller fills with the back color instead.
			if(BaseListBoxControl.GetHighlightedItemStyle(lookAndFeel, style) != HighlightStyle.Skinned)
				return false;
			SkinElement highlightDataBar = CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinHighlightedItem];
			if(highlightDataBar == null)
				return false;
			SkinElementInfo data = new SkinElementInfo(highlightDataBar, e.Bounds);
			SkinImage image = highlightDataBar.Image;
			// A skin image with more than four frames uses frame 4, otherwise frame 1; for
			// example, ImageCount 5 gives 4 and ImageCount 3 gives 1.
			if(image != null && image.ImageCount > 4)
				data.ImageIndex = 4;
			else
				data.ImageIndex = 1;
			ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, data);
			return true;
		}
		static void FontCachePreview(GraphicsCache cache, FontFamily family, FontStyle style, AppearanceObject appearance, Rectangle bounds) {
			Color color = appearance.GetForeColor(cache);
			bool rightToLeft = appearance.TextOptions.RightToLeft;
			var appFont = appearance.GetFont();
			var font = XPaint.TryScaleFont(appFont, cache.DeviceDpi);
			FontCache.Preview(cache.Graphics, family, style, bounds, color, font, rightToLeft);
		}
		static void FontPreview(GraphicsCache cache, string name, Font font, AppearanceObject appearance, Rectangle bounds, bool showPreview) {			
			using(StringFormat format = CreateFormat(font.Height, appearance, bounds)) {
				Graphics graphics = cache.Graphics;
				Brush brush = appearance.GetForeBrush(cache);
				// Non-symbol fonts draw the name in the font itself; any exception while shrinking
				// or drawing falls back to the DPI-scaled appearance font.
				if(!ControlUtils.IsSymbolFont(font)) {
					try {
						using(Font font2 = CreateBestFont(graphics, font, bounds.Height)) {
							graphics.DrawString(name, font2, brush, bounds, format);
							TextUtils.ResetFontsCache(graphics, font2);
						}
					}
					catch { 
						var errorFont = XPaint.TryScaleFont(appearance.GetFont(), cache.DeviceDpi);
						graphics.DrawString(name, errorFont, brush, bounds, format);
					}
				}
				else {
					var appFont = appearance.GetFont();
					var scaledAppFont = XPaint.TryScaleFont(appFont, cache.DeviceDpi);
					graphics.DrawString(name, scaledAppFont, brush, bounds, format);
					if(showPreview) {
						// The indent is the width of the name plus one "w" in the appearance font,
						// which leaves a small gap before the symbol-font sample; in right-to-left
						// text the sample is shifted left.
						int indent = (int)graphics.MeasureString(name + "w", scaledAppFont).Width;
						Rectangle fontBounds = bounds;
						fontBounds.Offset(appearance.TextOptions.RightToLeft ? -indent : indent, 0);
						graphics.DrawString(name, font, brush, fontBounds, format);
					}
				}
				TextUtils.ResetFontsCache(graphics, font);
			}
		}
		static StringFormat CreateFormat(int fontHeight, AppearanceObject appearance, Rectangle bounds) {
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			if(appearance.TextOptions.RightToLeft)
				format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			// Centers vertically when the font is shorter than the row, or when the integer ratio
			// exceeds 2. For example, height 16 in a 20 px row is centered; 50 in 20 gives 2 and
			// is not; 60 in 20 gives 3 and is.
			if(fontHeight < bounds.Height || fontHeight / bounds.Height > 2) format.LineAlignment = StringAlignment.Center;
			return format;
		}
		static Font CreateBestFont(Graphics graphics, Font font, int height) {
			// Measures the family name rather than the drawn text, dropping 0.5 pt per pass while
			// the text is taller than the row and the size is at least 9. The lowest size reached
			// is therefore 8.5 pt; each replaced font is disposed and evicted from the text cache.
			while((int)graphics.MeasureString(font.Name, font).Height > height && font.Size >= 9f) {
				font.Dispose();
				TextUtils.ResetFontsCache(graphics, font);
				font = new Font(font.FontFamily, font.Size - 0.5f);
			};
			return font;
		}
	}
}
