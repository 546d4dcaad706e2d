/*
 * Drop-down list for an image combo box that draws an image beside each item. It takes its images
 * from the properties' large image set, or from the small set when there are no large images. The
 * view info builds an ImageItemInfo for each item and keeps the item's ImageIndex only when that
 * image exists. It then splits the item bounds into image and text rectangles according to glyph
 * alignment, right-to-left layout and skin indents. The list box widens items and raises their
 * minimum height to fit the images. The painter draws the base item and then the image, tinting
 * SVG images with a state palette, and the item painters reuse the precomputed text rectangle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Design;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Design;
using CYMENEX.Skins;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.Utils.Drawing;
using ImageItemInfo = CYMENEX.XtraEditors.ViewInfo.ImageListBoxViewInfo.ImageItemInfo;
namespace CYMENEX.XtraEditors.Popup {
	[ToolboxItem(false)]
	public class PopupImageComboBoxEditListBox : PopupListBox {
		/// <summary>
		/// Default gap in pixels between glyph and text; it is scaled with ScaleInteger before use.
		/// </summary>
		internal static int TextGlyphIndent = 4;
		public PopupImageComboBoxEditListBox(PopupListBoxForm ownerForm) : base(ownerForm) {
			// Item height is raised, never lowered, so it is at least the image height plus
			// vertical padding.
			this.ItemHeight = Math.Max(ViewInfo.CalcItemMinHeight(), ItemHeight);
		}
		[Browsable(false)]
		public ImageComboBoxEdit OwnerEdit { get { return base.OwnerEdit as ImageComboBoxEdit; } }
		[DXCategory(CategoryName.Properties)]
		public new RepositoryItemImageComboBox Properties { get { return base.Properties as RepositoryItemImageComboBox; } }
		[DXCategory(CategoryName.Appearance)]
		public virtual object Images {
			get { 
				if(Properties.LargeImages != null) return Properties.LargeImages;
				return Properties.SmallImages;
			}
		}
		[DXCategory(CategoryName.Appearance)]
		public SvgImageColorizationMode SvgImageColorizationMode { get { return Properties?.SvgImageColorizationMode ?? SvgImageColorizationMode.Default; } }
		protected override BaseStyleControlViewInfo CreateViewInfo() {
			return new PopupImageComboBoxEditListBoxViewInfo(this);
		}
		protected internal PopupImageComboBoxEditListBoxViewInfo ViewInfo { get { return base.ViewInfo as PopupImageComboBoxEditListBoxViewInfo; } }
		public override int CalcItemWidth(GraphicsInfo gInfo, object item) {
			int res = base.CalcItemWidth(gInfo, item);
			Padding p = Padding;
			// An empty Padding falls back to the item painter's padding.
			if (p == Padding.Empty) p = ViewInfo.ListBoxItemPainter.GetItemPadding(ViewInfo.ListBoxItemInfoArgs);
			int defaultIndent = ViewInfo.ScaleInteger(TextGlyphIndent);
			Size size = ImageCollection.GetImageListSize(Images, gInfo.Cache?.ScaleFactor);
			// The indent is added even when there are no images. Example: a base width of 80,
			// 16-pixel images, no skin element and a scaled indent of 4 give 100. With a skin
			// element, the indent becomes the left padding plus the skin's image-to-text indent
			// and image indent.
			if (size.Width != 0) {
				res += size.Width;
				SkinElement element = ViewInfo.GetBackgroundSkinElement();
				if (element != null) {
					int skinIndent = ViewInfo.GetImageSkinIndent(element, 0);
					int iconTextIndent = ViewInfo.GetImageSkinToTextIndent(element, defaultIndent);
					defaultIndent = p.Left + iconTextIndent + skinIndent; ;
				}
			}			
			return res + defaultIndent;
		}
		protected override BaseControlPainter CreatePainter() {
			return new PopupImageListBoxPainter();
		}
		[DXCategory(CategoryName.Behavior)]
		public virtual HorzAlignment GlyphAlignment { 
			// Any alignment other than Far, Center included, is treated as Near.
			get { return Properties.GlyphAlignment == HorzAlignment.Far ? HorzAlignment.Far : HorzAlignment.Near; } 
		}
	}
	public class PopupImageListBoxItemPainter : ComboBoxItemPainter {
		protected override Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e) {
			return e.TextRect;
		}
	}
	public class PopupImageListBoxSkinItemPainter : ComboBoxSkinItemPainter {
    protected override Rectangle CalcItemTextRectangle(ListBoxItemObjectInfoArgs e) {
			return e.TextRect;
		}
	}
	public class PopupImageListBoxPainter : BaseListBoxPainter {
		protected override void DrawItemCore(ControlGraphicsInfoArgs gInfo, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
			PopupImageComboBoxEditListBoxViewInfo viewInfo = gInfo.ViewInfo as PopupImageComboBoxEditListBoxViewInfo;
			ImageItemInfo item = itemInfo as ImageItemInfo;
			base.DrawItemCore(gInfo, itemInfo, e);
			// The image is drawn after the base item, so it sits over the item background.
			if(AllowDrawItemImage(viewInfo, item)) DrawItemImageCore(gInfo, viewInfo, item);
		}
		protected virtual bool AllowDrawItemImage(PopupImageComboBoxEditListBoxViewInfo viewInfo, ImageItemInfo item) {
			// Items without ImageItemInfo, with an empty image rectangle or with a negative
			// ImageIndex are drawn without an image.
			return item != null && !item.ImageRect.IsEmpty && item.ImageIndex > -1;
		}
		protected virtual void DrawItemImageCore(GraphicsInfoArgs ginfo, PopupImageComboBoxEditListBoxViewInfo viewInfo, ImageItemInfo item) {
			var images = viewInfo.OwnerControl.Images;
			var currentColorizationMode = viewInfo.OwnerControl.SvgImageColorizationMode;
			ISvgPaletteProvider palette = null;
			// Only SVG images get a palette; it follows the item's state and is adjusted to the
			// list's colorization mode. Other images are drawn with a null palette.
			if (ImageCollection.IsSvgImageExists(images, item.ImageIndex)) { 
				palette = viewInfo.ListBoxItemPainter.GetSvgPalette(viewInfo, item.GetItemObjectState());
				palette = CYMENEX.Utils.Svg.SvgPaletteHelper.EnsureColorizationMode(palette, currentColorizationMode);
			}
			ginfo.Cache.Paint.DrawImage(ginfo.Cache, images, item.ImageIndex, item.ImageRect, null, palette);
		}
	}
	public class PopupImageComboBoxEditListBoxViewInfo : PopupListBoxViewInfo {
		public PopupImageComboBoxEditListBoxViewInfo(PopupImageComboBoxEditListBox owner) : base(owner) { }
		protected internal new PopupImageComboBoxEditListBox OwnerControl { get { return base.OwnerControl as PopupImageComboBoxEditListBox; } }
		protected internal override int CalcItemMinHeight() {
			int res = base.CalcItemMinHeight();
			// Example: 24-pixel images with 4 pixels of vertical padding set the minimum height to
			// 28, if that is more than the base minimum.
			if(OwnerControl.Images != null) res = Math.Max(ImageCollection.GetImageListSize(OwnerControl.Images, GInfo.Cache?.ScaleFactor).Height + ListBoxItemPainter.GetVertPadding(ListBoxItemInfoArgs), res);
			return res;
		}
		protected override ItemInfo CreateItemInfo(Rectangle bounds, object item, string text, int index) {
			ImageItemInfo res = CreateImageInfoInstance(bounds, item, text, index);
			ImageComboBoxItem imageItem = OwnerControl.GetItem(index) as ImageComboBoxItem;
			// The item's index is kept only when the image exists in the current collection.
			if(imageItem != null && ImageCollection.IsImageListImageExists(OwnerControl.Images, imageItem.ImageIndex))
				res.ImageIndex = imageItem.ImageIndex;
			CalcItemRects(bounds, res);
			return res;
		}
		protected virtual ImageItemInfo CreateImageInfoInstance(Rectangle bounds, object item, string text, int index) {
			return new ImageItemInfo(OwnerControl, bounds, item, text, index);
		}
		void CalcItemRects(Rectangle bounds, ImageItemInfo itemInfo) {
			Padding p = OwnerControl.Padding;
			Rectangle textRect = Rectangle.Empty;
			// Without an explicit Padding, the text is inset horizontally by the painter padding
			// and by 1 pixel at the top and bottom; with one, all four sides of Padding are
			// applied.
			if (p == Padding.Empty) {
				p = ListBoxItemPainter.GetItemPadding(ListBoxItemInfoArgs);
				textRect = new Rectangle(bounds.X + p.Left, bounds.Y + 1, bounds.Width - p.Horizontal, bounds.Height - 2);
			}
			else textRect = ApplyPadding(bounds, p);
			Rectangle imageRect = Rectangle.Empty;
			Size imageSize = ImageCollection.GetImageListSize(OwnerControl.Images, OwnerControl.ScaleDPI?.ScaleFactorHorz);
			if (!imageSize.IsEmpty) {
				imageRect.Size = imageSize;
				imageRect.Y = textRect.Y + (textRect.Height - imageRect.Size.Height) / 2;
				int defaultIndent = ScaleInteger(PopupImageComboBoxEditListBox.TextGlyphIndent);
				bool isRightToLeft = OwnerControl.ViewInfo.RightToLeft;
				var imageEditMode = !isRightToLeft;
				SkinElement element = GetBackgroundSkinElement();
				if (element != null) {
					int skinIndent = GetImageSkinIndent(element, 0);
					int iconTextIndent = p.Left + GetImageSkinToTextIndent(element, defaultIndent);
					defaultIndent = skinIndent + iconTextIndent;
					// With a skin element, the image starts one skin indent in from the item edge,
					// and the gap to the text includes the left padding.
					imageRect.X = bounds.X + skinIndent;
					// The glyph goes first for Near in left-to-right layout and for Far in
					// right-to-left layout, and the text moves right past the image and indent. In
					// every other case the image is pinned to the right edge of the text
					// rectangle.
					if((OwnerControl.GlyphAlignment == HorzAlignment.Near && imageEditMode) || (OwnerControl.GlyphAlignment == HorzAlignment.Far && isRightToLeft))
						textRect.X = bounds.X + (imageRect.Size.Width + defaultIndent);
					else imageRect.X = textRect.Right - imageRect.Size.Width;
				} else {
					imageRect.X = textRect.X;
					if((OwnerControl.GlyphAlignment == HorzAlignment.Near && imageEditMode) || (OwnerControl.GlyphAlignment == HorzAlignment.Far && isRightToLeft))
						textRect.X = textRect.X + (imageRect.Size.Width + defaultIndent);
					else
						imageRect.X = textRect.Right - imageRect.Size.Width;
				}
				// The text width shrinks by the image width plus the indent in every branch; for
				// example, 200 minus (16 + 4) leaves 180.
				textRect.Width = textRect.Width - (imageRect.Size.Width + defaultIndent);
			}
			itemInfo.ImageRect = imageRect;
			itemInfo.TextRect = textRect;
		}
		internal int GetImageSkinIndent(SkinElement element, int defaultIndent) {
			if(element == null) return defaultIndent;
			// defaultIndent is returned only for a null element; otherwise the skin's list-box
			// check-mark indent option is read.
			return element.Properties.GetInteger(CommonSkins.OptListBoxCheckMarkIndent);
		}
		internal int GetImageSkinToTextIndent(SkinElement element, int defaultIndent) {
			if(element == null) return defaultIndent;
			return element.Properties.GetInteger(CommonSkins.OptListBoxCheckMarkToTextIndent);
		}
		/// <summary>
		/// Example: bounds (0,0,100,20) with a padding of 2 on every side become (2,2,96,16).
		/// </summary>
		Rectangle ApplyPadding(Rectangle bounds, Padding p) {
			bounds.X += p.Left; bounds.Y += p.Top;
			bounds.Width -= p.Horizontal; bounds.Height -= p.Vertical;
			return bounds;
		}
		protected override CYMENEX.XtraEditors.Drawing.BaseListBoxItemPainter CreateItemPainter() {
			// Skinned highlighting selects the skin painter; both painters return the precomputed
			// TextRect.
			if(IsSkinnedHighlightingEnabled) return new PopupImageListBoxSkinItemPainter();
			return new PopupImageListBoxItemPainter();
		}
	}
}
