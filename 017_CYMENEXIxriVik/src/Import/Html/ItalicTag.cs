/*
 * Sets italic on the importer's current character formatting for text inside the tag, after the
 * base properties are applied.
 */
namespace CYMENEX.IxriVik.Import.Html {
    #region ItalicTag (i, em)
    public class ItalicTag : SupportRtlTagBase {
        public ItalicTag(HtmlImporter importer) : base(importer) {
        }

        protected internal override void ApplyTagProperties() {
            base.ApplyTagProperties();
            Importer.Position.CharacterFormatting.FontItalic = true;
        }
    }
    #endregion
}
