/*
 * Sets single underline on the importer's current character formatting for text inside the u tag,
 * after the base properties are applied.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Html {
    #region UnderlineTag (u)
    public class UnderlineTag : SupportRtlTagBase {
        public UnderlineTag(HtmlImporter importer) : base(importer) {
        }

        protected internal override void ApplyTagProperties() {
            base.ApplyTagProperties();
            Importer.Position.CharacterFormatting.FontUnderlineType = UnderlineType.Single;
        }
    }
    #endregion
}
