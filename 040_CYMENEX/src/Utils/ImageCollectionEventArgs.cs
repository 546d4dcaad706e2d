/*
 * Two event-argument classes for image lookups. The first carries a DPI and a scale factor, and a
 * handler can overwrite the scale factor through SetScaleFactor. The second carries a resource
 * name and a DPI, and its Image starts as null for a handler to supply.
 */
using System;
using System.Drawing;
namespace CYMENEX.Utils {
  public class ImageCollectionGetImageSizeEventArgs : EventArgs {
    readonly Size dpi;
    SizeF scaleFactor;

    public ImageCollectionGetImageSizeEventArgs(Size dpi, SizeF scaleFactor) {
      this.dpi = dpi;
      this.scaleFactor = scaleFactor;
    }
    /// <summary>
    /// SizeF is a struct, so this changes the stored field in place. Setting Width on the value
    /// returned by ScaleFactor would only change a copy.
    /// </summary>
    public void SetScaleFactor(float scaleFactorX, float scaleFactorY) {
      this.scaleFactor.Width = scaleFactorX;
      this.scaleFactor.Height = scaleFactorY;
    }
    public Size Dpi {
      get { return dpi; }
    }
    public SizeF ScaleFactor {
      get { return scaleFactor; }
    }
  }
  public class ImageCollectionResolveImageEventArgs : EventArgs {
    readonly Size dpi;
    Image image;
    string resourceName;

    public ImageCollectionResolveImageEventArgs(string resourceName, Size dpi) {
      this.image = null;
      this.dpi = dpi;
      this.resourceName = resourceName;
    }
    public string ResourceName {
      get { return resourceName; }
    }
    public Size Dpi {
      get { return dpi; }
    }
    public Image Image {
      get { return image; }
      set { image = value; }
    }
  }
}
