/*
 * Dispatches the entries of a drawing object's non-visual extension list. An entry named
 * decorative gets a destination that sets the Decorative flag on the shared properties object. Any
 * other entry goes to an empty destination, and the extension's namespace uri is not consulted.
 */
using CYMENEX.Sparkline.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.DataVisualization.Charts.Model;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region NonVisualDrawingObjectPropertiesExtensionListDestination
	public class NonVisualDrawingObjectPropertiesExtensionListDestination : ExtensionListDestination {
		readonly IDrawingObjectNonVisualProperties drawingObjectProperties;

		public NonVisualDrawingObjectPropertiesExtensionListDestination(DestinationAndXmlBasedImporter importer, IDrawingObjectNonVisualProperties drawingObjectProperties)
			: base(importer) {
			this.drawingObjectProperties = drawingObjectProperties;
		}

		public override Destination ProcessCurrentExtension(string localName, string uri) {
			// The cast throws InvalidCastException unless the importer is a
			// SpreadsheetMLBaseImporter, even though the constructor accepts the broader base
			// type.
			SpreadsheetMLBaseImporter importer = (SpreadsheetMLBaseImporter)Importer;
			if (localName == "decorative")
				return new DecorativeDestination(importer, drawingObjectProperties);
			else
				return new EmptyDestination<DestinationAndXmlBasedImporter>(importer);
		}
	}
	#endregion
}
