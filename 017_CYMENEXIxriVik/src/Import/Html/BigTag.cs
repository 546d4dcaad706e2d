/*
 * Makes text inside a big tag one HTML size step larger, and undoes that step on close.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region BigTag (big)
    public class BigTag : TextSizeTagBase {
        public BigTag(HtmlImporter importer) : base(importer) {
        }

        protected override bool GetNextFontSizeValue() {
            return Importer.HtmlFontSize.IncreaseFontSize();
        }

        /// <summary>
        /// Called on close only when the increase on open reported a change.
        /// </summary>
        protected override bool GetPrevFontSize() {
            return Importer.HtmlFontSize.DecreaseFontSize();
        }
    }
    #endregion
}
