/*
 * Paints images described by info args: a group-caption painter that can fill a background and
 * looks up its image, plus plain and color-matrix image painters picked by glyph-skinning flag.
 * Each painter casts its args to its own info type and draws nothing on a mismatch. Every draw
 * maps the whole image (origin, ImgRealSize) into Bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;

namespace CYMENEX.Utils.Drawing {
    public class GroupCaptionImagePainter : ObjectPainter {
        public static GroupCaptionImagePainter Instance = new GroupCaptionImagePainter();
        public override void DrawObject(ObjectInfoArgs e) {
            GroupCaptionImagePainterInfo info = e as GroupCaptionImagePainterInfo;
            if (info == null) return;
            if (!info.BackColor.IsEmpty)
                info.Cache.FillRectangle(info.BackColor, info.Bounds);
            Image image;
            // The lookup runs inside a scope that applies the cache's scale factor to
            // ImageOptions; an explicit Image skips the lookup.
            using (SafeForcedImageOptionsDpiChange.Create(info.ImageOptions, info.Cache?.ScaleFactor)) {
                image = info.Image ?? info.ImageOptions.GetImage(info.ImageSkinProvider, info.State);
            }
            // A color matrix replaces the enabled flag passed in the other branch, which is false
            // only for Disabled.
            if (info.ColorMatrix != null)
                info.Cache.DrawImage(image, info.Bounds, new Rectangle(Point.Empty, info.ImgRealSize), info.ColorMatrix);
            else
                info.Cache.DrawImage(image, info.Bounds, new Rectangle(Point.Empty, info.ImgRealSize), info.State != ObjectState.Disabled);
            // The drawn image goes here whether it was explicit or looked up.
            ImageCollection.DestroyImageListImage(image);
        }
    }
    public static class ImagePainters {
        public readonly static ObjectPainter Default = new ImagePainter();
        public readonly static ObjectPainter Colored = new ColoredImagePainter();
        /// <summary>
        /// Skinning switches to the painter that applies the info's ColorMatrix.
        /// </summary>
        public static ObjectPainter GetPainter(bool allowGlyphSkinning) {
            if (!allowGlyphSkinning) return Default;
            return Colored;
        }
    }
    public class ImagePainter : ObjectPainter {
        public override void DrawObject(ObjectInfoArgs e) {
            ImagePainterInfo info = e as ImagePainterInfo;
            if (info == null) return;
            info.Cache.Paint.DrawImage(info.Cache.Graphics, info.Image, info.Bounds, new Rectangle(Point.Empty, info.ImgRealSize), info.State != ObjectState.Disabled);
        }
    }
    public class ColoredImagePainter : ObjectPainter {
        public override void DrawObject(ObjectInfoArgs e) {
            ImagePainterInfo info = e as ImagePainterInfo;
            if (info == null) return;
            info.Cache.Paint.DrawImageWithColorMatrix(info.Cache.Graphics, info.Image, info.Bounds, new Rectangle(Point.Empty, info.ImgRealSize), info.ColorMatrix);
        }
    }
}
