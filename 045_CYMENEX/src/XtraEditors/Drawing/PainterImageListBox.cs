/*
 * Paints image list box items. After the base painter draws an item, its image goes into the
 * item's image rectangle, shifted right by the item painter's left skin margin. An image from the
 * item's image options takes priority over the owning control's per-index image; either one is
 * drawn and then released. Otherwise an ImageList entry is drawn with an SVG palette that matches
 * the item state.
 */
using System;
using System.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Skins;
using System.Drawing.Imaging;
using CYMENEX.Utils;
using CYMENEX.Utils.Paint;
using CYMENEX.Utils.Design;
namespace CYMENEX.XtraEditors.Drawing {
    public class PainterImageListBox : BaseListBoxPainter {
        protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e) {
            base.DrawItemCore(info, itemInfo, e);
            if(e.ViewInfo.IsTemplateMode) return;
            ImageListBoxViewInfo vi = info.ViewInfo as ImageListBoxViewInfo;
            ImageListBoxViewInfo.ImageItemInfo imageItemInfo = (ImageListBoxViewInfo.ImageItemInfo)itemInfo;
            Rectangle imageRect = imageItemInfo.ImageRect;
            BaseListBoxItemPainter itemPainter = vi.ListBoxItemPainter;
            // The true argument asks only for advanced-mode margins; for the skin painter the
            // shift is zero unless the skin enables that option.
            imageRect.X += itemPainter.GetSkinItemPadding(vi, true).Left;
            Image img = GetImage(info, imageItemInfo);
            if(img != null) {
                info.Cache.DrawImage(img, imageRect, new Rectangle(Point.Empty, img.Size), (vi.State & System.Windows.Forms.DrawItemState.Disabled) == 0);
                ImageCollection.DestroyImageListImage(img);
            }
            else {
                // An index of -1 means there is no ImageList image, so nothing is drawn.
                if(imageItemInfo.ImageIndex != -1) {
                    ISvgPaletteProvider svgPalette = itemPainter.GetSvgPalette(vi, itemInfo.GetItemObjectState());
                    info.Cache.Paint.DrawImage(info.Cache, vi.ImageList, imageItemInfo.ImageIndex, imageRect, null, svgPalette);
                }
            }
        }
        private Image GetImage(ControlGraphicsInfoArgs info, ImageListBoxViewInfo.ImageItemInfo itemInfo) {
            ImageListBoxViewInfo vi = info.ViewInfo as ImageListBoxViewInfo;
            if(itemInfo.ImageOptions != null && itemInfo.ImageOptions.HasImage) return itemInfo.ImageOptions.GetSkinImage(vi.LookAndFeel, itemInfo.GetItemObjectState());
            ImageListBoxControl box = itemInfo.ListBoxControl as ImageListBoxControl;
            if(box == null) return null;
            return box.GetItemImage(itemInfo.Index);
        }
    }
}
