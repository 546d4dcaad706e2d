/*
 * Draws each entry of an icon-set picker's popup list as a strip of icons in place of its text.
 * The view info picks a skinned or a plain item painter, and both painters draw the same way. Each
 * painter parses the item text as an IconSetType name, asks IconsImageInfo for a composite bitmap
 * and draws it at the left of the text area, centred vertically. IconsImageInfo builds that bitmap
 * by placing every icon of the set side by side, taking the icon count from GetIconCount.
 */
using System.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms.Design {
	public class IconSetTypeEditPopupImageComboBoxEditListBoxViewInfo : PopupImageComboBoxEditListBoxViewInfo {
		public IconSetTypeEditPopupImageComboBoxEditListBoxViewInfo(PopupImageComboBoxEditListBox owner) : base(owner) { }
		public new ListBoxItemObjectInfoArgs ListBoxItemInfoArgs { get { return base.ListBoxItemInfoArgs; } }
		protected override BaseListBoxItemPainter CreateItemPainter() {
			// The choice follows IsSkinnedHighlightingEnabled, and only the painter base class
			// differs; the icon strip drawn is the same.
			if(IsSkinnedHighlightingEnabled) return new IconSetTypeEditPopupImageListBoxSkinItemPainter();
			return new IconSetTypeEditPopupImageListBoxItemPainter();
		}
	}
	public class IconSetTypeEditPopupImageListBoxSkinItemPainter : PopupImageListBoxSkinItemPainter {
		protected override void DrawItemText(ListBoxItemObjectInfoArgs e) {
			if(string.IsNullOrEmpty(e.ItemText)) return;
			Rectangle bounds = Rectangle.Inflate(e.TextRect, -2, 0);
			// Enum.Parse expects the item text to be an exact IconSetType member name and throws
			// otherwise; empty text was already skipped above.
			Image image = IconsImageInfo.GetImage(GetIconSetType(e.ItemText));
			int shiftY = 1;
			int imageLocationX = bounds.X;
			// Centres the 16 px image, then moves it down one pixel: with a 20 px tall text area,
			// Y = top + (10 - 8) + 1 = top + 3.
			int imageLocationY = bounds.Y + (bounds.Height / 2 - IconsImageInfo.ImageHeight / 2) + shiftY;
			e.Graphics.DrawImage(image, new Point(imageLocationX, imageLocationY));
		}
		IconSetType GetIconSetType(string iconSetType) {
			return (IconSetType)System.Enum.Parse(typeof(IconSetType), iconSetType);
		}
	}
	public class IconSetTypeEditPopupImageListBoxItemPainter : PopupImageListBoxItemPainter {
		protected override void DrawItemText(ListBoxItemObjectInfoArgs e) {
			if(string.IsNullOrEmpty(e.ItemText)) return;
			Rectangle bounds = Rectangle.Inflate(e.TextRect, -2, 0);
			Image image = IconsImageInfo.GetImage(GetIconSetType(e.ItemText));
			int shiftY = 1;
			int imageLocationX = bounds.X;
			int imageLocationY = bounds.Y + (bounds.Height / 2 - IconsImageInfo.ImageHeight / 2) + shiftY;
			e.Graphics.DrawImage(image, new Point(imageLocationX, imageLocationY));
		}
		IconSetType GetIconSetType(string iconSetType) {
			return (IconSetType)System.Enum.Parse(typeof(IconSetType), iconSetType);
		}
	}
	public static class IconsImageInfo {
		static readonly int imageWidth = 16;
		static readonly int imageHeight = 16;
		public static int ImageWidth { get { return imageWidth; } } 
		public static int ImageHeight { get { return imageHeight; } }
		public static bool IsCustom { get; set; }
		public static Image GetImage(IconSetType type) {
			int width = 16;
			int height = 16;
			// Each icon gets a 20 px slot, so a three-icon set gives a 60 x 16 bitmap.
			Image result = new Bitmap((width + 4) * GetIconCount(type), height);
			using(Graphics gr = Graphics.FromImage(result)) {
				// Icon i goes at x = i*18 + i*2 = i*20, so 16 px icons sit with 4 px between them,
				// and the last slot leaves 4 px empty at the right.
				for(int i = 0; i < GetIconCount(type); i++)
					gr.DrawImage(ImageHelper.ToImage(ConditionalFormattingIconSet.GetImage(type, i), false), i * (width + 2) + (i * 2), 0);  
			}
			return result;
		}
		public static int GetIconCount(IconSetType type) {
			switch (type) {
				case IconSetType.Symbols3:
				case IconSetType.Triangles3:
				case IconSetType.Arrows3:
				case IconSetType.Flags:
				case IconSetType.TrafficLights3: 
					return 3; 
				case IconSetType.Rating4:
				case IconSetType.Signals4:
				case IconSetType.Arrows4Gray:
				case IconSetType.RedToBlack:
				case IconSetType.Arrows4:
				case IconSetType.TrafficLights4:
					return 4; 
				case IconSetType.Rating5:
				case IconSetType.Quarters:
				case IconSetType.Rating5Gray:
				case IconSetType.Arrows5:
				case IconSetType.Arrows5Gray: 
					return 5; 
				// Any type not listed above falls back to three icons.
				default: return 3;
			}
		}
	} 
}
