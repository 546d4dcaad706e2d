/*
 * Declares the head and title tags, whose ApplyTagProperties overrides are empty, so neither tag
 * applies any properties of its own.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region Head
    public class HeadTag : TagBase {
        public HeadTag(HtmlImporter importer)
            : base(importer) {
        }
        protected internal override void ApplyTagProperties() {
        }
    }
    #endregion

    #region TitleTag
    public class TitleTag : TagBase {
        public TitleTag(HtmlImporter importer)
            : base(importer) {
        }
        protected internal override void ApplyTagProperties() {
        }
    }
    #endregion
}
