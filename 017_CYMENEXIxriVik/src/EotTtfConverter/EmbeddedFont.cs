/*
 * Stores one font's bytes in either eot or ttf form, chosen by the constructor flag. The other
 * form is produced on first request through EotTtfFontConverter and cached. If conversion throws,
 * an empty array is returned and nothing is cached, so a later call tries again.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.EotTtfConverter
{
    /// <summary>
    /// Handles an embedded font.
    /// This class both works with ttf fonts and eot ones, and converts
    /// between them if needed.
    /// </summary>
    public class EmbeddedFont : IEmbeddedFont
    {
        /// <summary>
        /// Held only for callers; neither conversion reads it.
        /// </summary>
        private string realTtfFontName;
        readonly string fontName;

        byte[] ttfData;
        byte[] eotData;

        public EmbeddedFont(byte[] fontData, string fontName, bool dataIsCompressed)
        {
            this.fontName = fontName;
            if (dataIsCompressed)
                this.eotData = fontData;
            else
                this.ttfData = fontData;
        }

        public string RealTtfFontName
        {
            get { return this.realTtfFontName; }
            set { this.realTtfFontName = value; }
        }

        public string FontName
        {
            get { return this.fontName; }
        }

        public byte[] GetEotData()
        {
            try
            {
                if (this.eotData == null)
                {
                    this.eotData = new EotTtfFontConverter().ConvertToEot(this.ttfData);
                }

                return this.eotData;
            }
            catch
            {
                // Any exception, including one from converting missing ttf data, ends here;
                // eotData stays null.
                return EmptyArray<byte>.Instance;
            }
        }

        public byte[] GetTtfData()
        {
            try
            {
                if (this.ttfData == null)
                {
                    this.ttfData = new EotTtfFontConverter().ConvertToTtf(this.eotData);
                }

                return this.ttfData;
            }
            catch
            {
                // The failed conversion leaves ttfData null, so the next call repeats it.
                return EmptyArray<byte>.Instance;
            }
        }
    }
}
