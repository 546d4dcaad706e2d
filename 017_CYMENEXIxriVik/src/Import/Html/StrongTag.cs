/*
 * Sets bold on the importer's current character formatting, with the same effect as the bold tag.
 */
namespace CYMENEX.IxriVik.Import.Html {
    public class StrongTag : SupportRtlTagBase {
        public StrongTag(HtmlImporter importer) : base(importer) {
        }

        protected internal override void ApplyTagProperties() {
            base.ApplyTagProperties();
            Importer.Position.CharacterFormatting.FontBold = true;
        }
    }
}
