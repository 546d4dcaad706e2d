/*
 * Plain IImageDropInfo holding a caption, client-coordinate bounds and an image setter. The
 * shorter constructors default to empty bounds and a null setter, which SetImageCore treats as not
 * droppable.
 */
using System;
using System.Drawing;

namespace CYMENEX.Utils.Design.ImagePickerAddon {
    public class ImageDropInfo : IImageDropInfo {
        public ImageDropInfo() : this(Rectangle.Empty) { }
        public ImageDropInfo(Rectangle bounds) : this(bounds, null) { }
        public ImageDropInfo(Rectangle bounds, Action<ImageOptions> setImageAction) {
            Bounds = bounds;
            SetImage = setImageAction;
        }
        public string Caption { get; set; }
        public Rectangle Bounds { get; set; }
        public Action<ImageOptions> SetImage { get; set; }
    }
}
