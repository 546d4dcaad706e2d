/*
 * Handles the element that marks a drawing object as decorative, copying its val attribute onto
 * the object's non-visual properties when the element opens.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class DecorativeDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly IDrawingObjectNonVisualProperties drawingObjectProperties;

		/// <summary>
		/// drawingObjectProperties must be non-null, because ProcessElementOpen writes to it
		/// directly.
		/// </summary>
		public DecorativeDestination(SpreadsheetMLBaseImporter importer, IDrawingObjectNonVisualProperties drawingObjectProperties)
			: base(importer) {
			this.drawingObjectProperties = drawingObjectProperties;
		}

		public override void ProcessElementOpen(XmlReader reader) {
			this.drawingObjectProperties.Decorative = Importer.GetOnOffValue(reader, "val", false);
		}
	}
}
