/*
 * Reads the text of a vertical position alignment element and stores the matching enum value on
 * the drawing container properties.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorPositionVerticalAlignmentDestination
	public class DrawingAnchorPositionVerticalAlignmentDestination : LeafElementDestination {
		#region Fields
		readonly Model.DrawingObjectContainerProperties drawingObjectContainerProperties;
		#endregion
		public DrawingAnchorPositionVerticalAlignmentDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectContainerProperties drawingObjectContainerProperties) : base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(System.Xml.XmlReader reader) {
			string value = reader.Value;
			if (!string.IsNullOrEmpty(value)) {
				// Looks the string up in the exporter's
				// drawingObjectVerticalPositionAlignmentTable, so import and export share one
				// mapping; Top is passed as the default value argument.
				Model.DrawingObjectVerticalPositionAlignment alignment = Importer.GetWpEnumValueCore<Model.DrawingObjectVerticalPositionAlignment>(value, Export.OpenXml.WordProcessingMLBaseExporter.drawingObjectVerticalPositionAlignmentTable.Value, Model.DrawingObjectVerticalPositionAlignment.Top);
				// The setter runs only when the parsed value differs from the current one, and
				// empty text skips parsing entirely.
				if (drawingObjectContainerProperties.VerticalPositionAlignment != alignment)
					drawingObjectContainerProperties.VerticalPositionAlignment = alignment;
			}
			return true;
		}
	}
	#endregion
}
