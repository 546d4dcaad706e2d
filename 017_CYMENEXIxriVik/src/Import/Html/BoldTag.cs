/*
 * Sets bold on the importer's current character formatting, after the base class has applied its
 * own properties.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region BoldTag
    public class BoldTag : SupportRtlTagBase {
        public BoldTag(HtmlImporter importer) : base(importer) {
        }

        protected internal override void ApplyTagProperties() {
            base.ApplyTagProperties();
            Importer.Position.CharacterFormatting.FontBold = true;
        }
    }
    #endregion
}
