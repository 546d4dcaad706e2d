/*
 * Makes text inside a small tag one HTML size step smaller, and steps back up on close.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region SmallTag (small)
    public class SmallTag : TextSizeTagBase {
        public SmallTag(HtmlImporter importer) : base(importer) {
        }

        protected override bool GetNextFontSizeValue() {
            return Importer.HtmlFontSize.DecreaseFontSize();
        }

        /// <summary>
        /// Runs on close only when the decrease on open reported a change, so a step that never
        /// happened is not undone.
        /// </summary>
        protected override bool GetPrevFontSize() {
            return Importer.HtmlFontSize.IncreaseFontSize();
        }
    }
    #endregion
}
