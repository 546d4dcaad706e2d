/*
 * Reads a style color reference into a ChartExColorStyleReference. The base class collects nested
 * transform elements into the reference's Transforms. The required val attribute is either a
 * non-negative index or anything else, which marks the reference as automatic.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
    public class ChartColorStyleReferenceDestination : ChartColorsStyleTransformDestinationBase {
        #region Fields
        readonly ChartExColorStyleReference reference;
        #endregion

        public ChartColorStyleReferenceDestination(SpreadsheetMLBaseImporter importer, ChartExColorStyleReference reference)
            : base(importer, reference.Transforms) {
            this.reference = reference;
        }

        public override void ProcessElementOpen(XmlReader reader) {
            base.ProcessElementOpen(reader);
            string? val = Importer.ReadAttribute(reader, "val");
            if (val == null)
                Importer.ThrowInvalidFile();
            // For example, "2" sets Index to 2, while "-1" or any non-numeric text leaves Index
            // unset and sets Auto to true.
            if (int.TryParse(val, out int idx) && idx >= 0)
                reference.Index = idx;
            else reference.Auto = true;
        }

    }
}
