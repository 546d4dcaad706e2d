/*
 * Holds six theme font names as settable properties: headings and body, each for Latin,
 * complex-script and East Asian text. The copying constructor fills them from any IDocumentTheme
 * through CopyFrom, which guards against a null source. Later changes to this instance do not
 * reach the source.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native {
    public class DocumentTheme : IDocumentTheme{
        public DocumentTheme() {
        }

        public DocumentTheme(IDocumentTheme theme) {
            CopyFrom(theme);
        }
        #region IDocumentTheme Members

        public string HeadingsLatin { get; set; }
        
        public string HeadingsComplexScript { get; set; }
            
        public string HeadingsEastAsia { get; set; }
            
        public string BodyLatin { get; set; }
            
        public string BodyComplexScript { get; set; }
            
        public string BodyEastAsia { get; set; }

        #endregion

        void CopyFrom(IDocumentTheme theme) {
            // All six values are copied one by one; a null name in the source stays null here.
            Guard.ArgumentNotNull(theme, "theme");
            this.HeadingsLatin = theme.HeadingsLatin;
            this.HeadingsComplexScript = theme.HeadingsComplexScript;
            this.HeadingsEastAsia = theme.HeadingsEastAsia;
            this.BodyLatin = theme.BodyLatin;
            this.BodyComplexScript = theme.BodyComplexScript;
            this.BodyEastAsia = theme.BodyEastAsia;
        }
    }
}
