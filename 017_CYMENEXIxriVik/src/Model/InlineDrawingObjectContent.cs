/*
 * Wraps an OfficeImage as drawing-object content and exposes it read-only, stored exactly as
 * passed in, with no null check.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Drawing.Design;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
    public class InlineDrawingObjectContent : IOpenXMLDrawingObjectContent {
        private readonly OfficeImage image;
        public InlineDrawingObjectContent(OfficeImage image) {
            this.image = image;
        }
        public OfficeImage Image {
            get {
                return image;
            }
        }
    }
}
