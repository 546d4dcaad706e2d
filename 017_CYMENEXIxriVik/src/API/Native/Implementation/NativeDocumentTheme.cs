/*
 * Exposes the document model's theme fonts as six typeface strings, headings from the major font
 * scheme part and body text from the minor one, and writes them back through Apply. Apply copies
 * only the non-null typefaces of the given theme into the current parts, then calls
 * ApplyThemeChanged, all inside one BeginUpdate/EndUpdate pair.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    #region NativeDocumentTheme
    public class NativeDocumentTheme : IDocumentTheme {
        readonly DocumentModel documentModel;
        #region Initialize
        internal NativeDocumentTheme(DocumentModel documentModel) {
            this.documentModel = documentModel;
        }
        #endregion
        /// <summary>
        /// Read through documentModel.OfficeTheme on every access, so a replaced theme object is
        /// reflected without any caching here.
        /// </summary>
        ThemeFontSchemePart FontMajor { get { return documentModel.OfficeTheme.FontScheme.MajorFont; } }
        ThemeFontSchemePart FontMinor { get { return documentModel.OfficeTheme.FontScheme.MinorFont; } }

        #region IDocumentTheme implementation
        public string HeadingsLatin { get { return FontMajor.Latin.Typeface; } }
        public string HeadingsComplexScript { get { return FontMajor.ComplexScript.Typeface; } }
        public string HeadingsEastAsia { get { return FontMajor.EastAsian.Typeface; } }

        public string BodyLatin { get { return FontMinor.Latin.Typeface; } }
        public string BodyComplexScript { get { return FontMinor.ComplexScript.Typeface; } }
        public string BodyEastAsia { get { return FontMinor.EastAsian.Typeface; } }

        /// <summary>
        /// A null typeface keeps the current one, while an empty string is not null and is written.
        /// Passing this instance itself works, because each slot is read just before it is written.
        /// </summary>
        public void Apply(IDocumentTheme theme) {
            documentModel.BeginUpdate();
            try {
                ThemeFontSchemePart majorFont = FontMajor;
                if(theme.HeadingsLatin != null)
                    majorFont.Latin.Typeface = theme.HeadingsLatin;
                if(theme.HeadingsComplexScript != null)
                    majorFont.ComplexScript.Typeface = theme.HeadingsComplexScript;
                if(theme.HeadingsEastAsia != null)
                    majorFont.EastAsian.Typeface = theme.HeadingsEastAsia;

                ThemeFontSchemePart minorFont = FontMinor;
                if(theme.BodyLatin != null)
                    minorFont.Latin.Typeface = theme.BodyLatin;
                if(theme.BodyComplexScript != null)
                    minorFont.ComplexScript.Typeface = theme.BodyComplexScript;
                if(theme.BodyEastAsia != null)
                    minorFont.EastAsian.Typeface = theme.BodyEastAsia;

                // Called before EndUpdate, so it falls within the same update batch as the
                // typeface changes.
                documentModel.ApplyThemeChanged();
            } finally {
                documentModel.EndUpdate();
            }
        }
        #endregion
    }
    #endregion
}
