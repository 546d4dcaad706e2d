/*
 * Font info whose DirectWrite face and factory come from its owning cache, so every read of
 * FontFace goes through the owner's face provider and its cache. On dispose it tells the owner to
 * release the face cached for it and then forgets the owner, so a repeated dispose does not notify
 * the owner twice.
 */
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.DirectWrite
{
    public class DWriteFontInfo : RichEditWindowsPlatformFontInfo, IDWriteFontInfo
    {
        IDWriteFontCache owner;

        public DWriteFontInfo(IDWriteFontCache owner, FontInfoMeasurer measurer, string fontName, int doubleFontSize, bool fontBold, bool fontItalic, bool fontStrikeout, bool fontUnderline, bool allowCjkCorrection, int textRotation, bool useSystemFontQuality, FontInfo baselineFontInfo)
            : base(measurer, fontName, doubleFontSize, fontBold, fontItalic, fontStrikeout, fontUnderline, allowCjkCorrection, textRotation, useSystemFontQuality, baselineFontInfo)
        {
            this.owner = owner;
        }

        DWriteFontFace IDWriteFontInfo.FontFace
        {
            // The face is not stored here; each read asks the owner, which returns the cached face
            // after the first lookup.
            get { return owner.GetDWriteFontFace(this); }
        }

        DWriteFactory IDWriteFontInfo.Factory
        {
            get { return owner.Factory; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && owner != null)
            {
                owner.OnDisposeFontInfo(this);
                owner = null;
            }
            base.Dispose(disposing);
        }
    }
}
