/*
 * A marquee tag that adds nothing to SupportRtlTagBase behavior.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region MarqueeTag
    public class MarqueeTag : SupportRtlTagBase {
        public MarqueeTag(HtmlImporter importer)
            : base(importer) {
        }
    }
    #endregion
}
