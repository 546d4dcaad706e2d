/*
 * Event data carrying the image that was set; the value is fixed at construction and has no
 * setter.
 */
using System;
using System.Drawing;

namespace CYMENEX.XtraEditors.Controls {
    public class ImageChangedEventArgs : EventArgs {
        public ImageChangedEventArgs(Image image) {
            this.image = image;
        }
        Image image;
        public Image Image { get { return image; } }
    }
}
