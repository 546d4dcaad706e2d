/*
 * Handles one extension element of a picture's non-visual drawing properties, routing a cameraTool
 * child to a PictureCameraToolDestination bound to the same Picture. The handler table is static
 * and shared by every instance, so its handler cannot read fields directly. Instead it recovers
 * the current instance from the importer's destination stack and passes that instance's picture
 * along.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class NonVisualPictureDrawingPropertiesExtensionDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		#region Fields
		readonly Picture picture;
		#endregion

		#region Properties
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#endregion

		private static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("cameraTool", OnCameraTool);
			return result;
		}

		public NonVisualPictureDrawingPropertiesExtensionDestination(SpreadsheetMLBaseImporter importer, Picture picture)
			: base(importer) {
			this.picture = picture;
		}

		/// <summary>
		/// Assumes this destination is on top of the importer's stack when a child handler runs;
		/// the cast fails otherwise.
		/// </summary>
		private static NonVisualPictureDrawingPropertiesExtensionDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (NonVisualPictureDrawingPropertiesExtensionDestination)importer.PeekDestination();
		}
		static Destination OnCameraTool(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new PictureCameraToolDestination(importer, GetThis(importer).picture);
		}
	}
}
