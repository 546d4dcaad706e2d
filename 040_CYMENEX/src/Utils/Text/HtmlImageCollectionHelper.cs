/*
 * Looks up sizes, images and change events on an untyped image source by testing it against three
 * collection kinds in a fixed order, with an empty size or null when none match. Subscribe and
 * unsubscribe must get the same handler to detach it.
 */
namespace CYMENEX.Utils.Text;

using System;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.Utils.Design;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class HtmlImageCollectionHelper {
    #region Size Methods

    public static Size GetImageSize(object images) {
        if(images is ImageCollection ic1) return ic1.ImageSize;
        // A shared collection with no source yields Size.Empty instead of throwing.
        if(images is SharedImageCollection ic2) return ic2.ImageSource?.ImageSize ?? Size.Empty;
        if(images is IImageCollection<object, IImageInfo<object>> ic3) return ic3.ImageSize;
        return Size.Empty;
    }

    #endregion

    #region Image Methods

    public static Image GetImage(object images, string id, ISvgPaletteProvider palette = null, Size? size = null) {
        if(images is ImageCollection ic1) return ic1.Images[id];
        if(images is SharedImageCollection ic2) return ic2.ImageSource?.Images[id];
        if(images is IImageCollection<object, IImageInfo<object>> ic3) {
            // A palette selects the palette overload; otherwise only the optional size is passed,
            // and a null size goes through unchanged.
            return palette != null ? ic3.GetImage(id, palette, size, null) : ic3.GetImage(id, size, null);
        }
        return null;
    }

    public static object GetImageObject(object images, string id) {
        if(images is ImageCollection ic1) return ic1.Images[id];
        if(images is SharedImageCollection ic2) return ic2.ImageSource?.Images[id];
        if(images is IImageCollection<object, IImageInfo<object>> ic3) {
            // Returns the stored image object rather than a rendered Image; an unknown id or
            // absent infos gives null.
            if(ic3.ImageInfos != null) {
                IImageInfo<object> imageInfo = ic3.ImageInfos.GetItem(id);
                return imageInfo?.Image;
            }
        }
        return null;
    }

    #endregion

    #region Event Methods

    public static void SubscribeEvents(object images,EventHandler handler) {
        // A shared collection matches neither branch, so no handler is attached to it.
        if(images is ImageCollection ic1) ic1.Changed += handler;
        else if(images is IImageCollection<object, IImageInfo<object>> ic2) ic2.Changed += handler;
    }

    public static void UnsubscribeEvents(object images, EventHandler handler) {
        if(images is ImageCollection ic1) ic1.Changed -= handler;
        else if(images is IImageCollection<object, IImageInfo<object>> ic2) ic2.Changed -= handler;
    }

    #endregion
}
