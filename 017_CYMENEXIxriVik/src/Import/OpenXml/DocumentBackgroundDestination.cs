/*
 * Imports a page background color by reading the color attribute as a WordprocessingML color value
 * and writing it straight into the document settings.
 */
#region Using Directives

using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office.IxriVik.Import.Rtf;
using CYMENEX.Office.Model;
using CYMENEX.Drawing;
using CYMENEX.Utils;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class DocumentBackgroundDestination : LeafElementDestination {
		public DocumentBackgroundDestination(WordProcessingMLBaseImporter importer) : base(importer) {
        }
        DocumentSettings GetProperties() {
            return Importer.DocumentModel.DocumentSettings;
        }
        public override void ProcessElementOpen(XmlReader reader) {
            System.Drawing.Color color = Importer.GetWpSTColorValue(reader, "color");
            // DXColor.Empty means no color was read; skipping it keeps whatever page background
            // color the settings already held.
            if (color != DXColor.Empty) {
                Importer.DocumentModel.DocumentSettings.PageBackColor = color;
            }
        }
    }
}
