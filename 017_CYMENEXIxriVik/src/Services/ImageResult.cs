/*
 * Pairs an image with its actual bounds and exposes it in two forms. One form is the DXImage. The
 * other is an OfficeImage, built lazily from the DXImage and then cached.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.GdiPlus;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Services {
    public class ImageResult {
        OfficeImage officeImage;

        public DXImage Image { get; private set; }
        public Rectangle ActualBounds { get; private set; }
        public OfficeImage OfficeImage { 
            get {
                if (officeImage == null && Image != null) {
                    MemoryStreamBasedImage tempImage = new MemoryStreamBasedImage(Image);
                    officeImage = OfficeImage.CreateImage(tempImage);
                }
                return officeImage;
            }
        }
        public ImageResult(DXImage image, Rectangle actualBounds) {
            Image = image;
            ActualBounds = actualBounds;
        }
        public ImageResult(OfficeImage image, Rectangle actualBounds)
            : this(GdiPlusImage.Wrap(image.NativeImage), actualBounds) {
            // Seeding the cache with the given image makes the OfficeImage getter return it
            // directly instead of rebuilding one from the wrapped native image.
            this.officeImage = image;
        }
    }
}
