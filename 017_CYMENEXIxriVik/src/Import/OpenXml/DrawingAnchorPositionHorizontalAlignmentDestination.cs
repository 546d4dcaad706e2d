/*
 * Reads the text of a horizontal position alignment element and stores the matching enum value on
 * the drawing container properties.
 */
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DrawingAnchorPositionHorizontalAlignmentDestination
	public class DrawingAnchorPositionHorizontalAlignmentDestination : LeafElementDestination {
		#region Fields
		readonly Model.DrawingObjectContainerProperties drawingObjectContainerProperties;
		#endregion
		public DrawingAnchorPositionHorizontalAlignmentDestination(WordProcessingMLBaseImporter importer, Model.DrawingObjectContainerProperties drawingObjectContainerProperties) : base(importer) {
			Guard.ArgumentNotNull(drawingObjectContainerProperties, "drawingObjectContainerProperties");
			this.drawingObjectContainerProperties = drawingObjectContainerProperties;
		}
		public override bool ProcessText(System.Xml.XmlReader reader) {
			string value = reader.Value;
			if (!string.IsNullOrEmpty(value)) {
				// Looks the string up in the exporter's
				// drawingObjectHorizontalPositionAlignmentTable, so import and export share one
				// mapping; Left is passed as the default value argument.
				Model.DrawingObjectHorizontalPositionAlignment alignment = Importer.GetWpEnumValueCore<Model.DrawingObjectHorizontalPositionAlignment>(value, Export.OpenXml.WordProcessingMLBaseExporter.drawingObjectHorizontalPositionAlignmentTable.Value, Model.DrawingObjectHorizontalPositionAlignment.Left);
				// The setter runs only when the parsed value differs from the current one, and
				// empty text skips parsing entirely.
				if(drawingObjectContainerProperties.HorizontalPositionAlignment != alignment)
					drawingObjectContainerProperties.HorizontalPositionAlignment = alignment;
			}
			return true;
		}
	}
	#endregion
}
