/*
 * Sets the page background color from a WordML "background" element.
 * BackgroundPictureInformationDestination routes that element through its static handler table to
 * DocumentBackgroundDestination. That destination reads the "bgcolor" attribute as soon as the
 * element opens.
 */
using System.Drawing;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Api.Native.Implementation;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.WordML {
    #region BackgroundPictureInformationDestination
    public class BackgroundPictureInformationDestination : ElementDestination {
        #region Fields
        static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
        #endregion
        static ElementHandlerTable CreateElementHandlerTable() {
            ElementHandlerTable result = new ElementHandlerTable();
            // This is the only child element handled, so other children of this element are not
            // routed anywhere.
            result.Add("background", OnDocumentBackground);
            return result;
        }
        public BackgroundPictureInformationDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
        static Destination OnDocumentBackground(WordProcessingMLBaseImporter importer, XmlReader reader) {
            return new DocumentBackgroundDestination(importer);
        }
    }
    #endregion
    #region DocumentBackgroundDestination
    public class DocumentBackgroundDestination : LeafElementDestination {
        public DocumentBackgroundDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        public override void ProcessElementOpen(XmlReader reader) {
            Color color = Importer.GetWpSTColorValue(reader, "bgcolor");
            // An empty color, such as when the attribute cannot be read as a color, leaves the
            // page back color as it was.
            if (color != DXColor.Empty)
                Importer.DocumentModel.DocumentSettings.PageBackColor = color;
        }
    }
    #endregion
}
