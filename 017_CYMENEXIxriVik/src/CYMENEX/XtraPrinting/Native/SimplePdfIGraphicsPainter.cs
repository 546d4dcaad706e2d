/*
 * Paints rich text to PDF graphics and adds accessibility tags when the target is tagged. Images
 * are wrapped in an image object with localized alternate text. Each drawn string is wrapped in a
 * link object between BeforeDrawString and AfterDrawString. Hyperlink areas are registered only
 * for non-empty URIs.
 */
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.XtraPrinting.Localization;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting.Native.RichText;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.XtraPrinting.Native {
    ///<summary>
    /// A simple painter capable of printing to <see cref="CYMENEX.XtraPrinting.IPdfGraphics"/>.
    ///</summary>
    class SimplePdfIGraphicsPainter : SimpleIGraphicsPainter {
        IPdfGraphics PdfGraphics { get; }
        /// <summary>
        /// Holds the object opened by BeforeDrawString until AfterDrawString ends it, so the two
        /// calls must come in pairs.
        /// </summary>
        IAccessibleObject AccessibleObject { get; set; }

        public override bool HyperlinksSupported { get { return true; } }

        public SimplePdfIGraphicsPainter(IPdfGraphics gr)
            : base(gr) {
            PdfGraphics = gr;
        }

        public override void DrawImage(OfficeImage img, Rectangle bounds) {
            if(PdfGraphics.Tagged) {
                // The alternate text is the same localized string for every image.
                string imgAlt = PreviewStringId.Rtf_ImageText.GetString();
                ImageAccessibleObject accObj = new ImageAccessibleObject(imgAlt, bounds, null);
                PdfGraphics.BeginAccessibleObject(accObj);
                base.DrawImage(img, bounds);
                PdfGraphics.EndAccessibleObject(accObj);
            } else {
                base.DrawImage(img, bounds);
            }
        }
        public override void BeforeDrawString(string uri) {
            if(PdfGraphics.Tagged) {
                // A null or empty URI still opens a Link-role object, but with no link target.
                var link = string.IsNullOrEmpty(uri) ? null : new AccessibleLink(uri);
                AccessibleObject = new AccessibleObject(AccessibleRole.Link, null, link);
                PdfGraphics.BeginAccessibleObject(AccessibleObject);
            }
        }
        public override void AfterDrawString(string uri) {
            if(PdfGraphics.Tagged) {
                PdfGraphics.EndAccessibleObject(AccessibleObject);
                AccessibleObject = null;
            }
        }
        public override void SetUriArea(string uri, RectangleF bounds) {
            if(string.IsNullOrEmpty(uri))
                return;
            PdfGraphics.SetUriArea(uri, bounds);
        }
    }
}
