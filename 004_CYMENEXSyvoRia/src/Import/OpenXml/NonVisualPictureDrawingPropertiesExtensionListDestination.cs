/*
 * Walks a picture's non-visual drawing properties extension list, creating a
 * NonVisualPictureDrawingPropertiesExtensionDestination for each ext child, all sharing the same
 * Picture. Together with that class it forms the chain list, then ext, then cameraTool, which
 * carries the picture down to PictureCameraToolDestination. Only ext has an entry in the handler
 * table.
 */
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class NonVisualPictureDrawingPropertiesExtensionListDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		#region Fields
		readonly Picture picture;
		#endregion

		#region Properties
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		#endregion

		private static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("ext", OnExtension);
			return result;
		}

		public NonVisualPictureDrawingPropertiesExtensionListDestination(SpreadsheetMLBaseImporter importer, Picture picture)
			: base(importer) {
			this.picture = picture;
		}

		/// <summary>
		/// Static handlers reach their instance by peeking the importer's destination stack, so the
		/// cast requires this list destination to be the top one when OnExtension runs.
		/// </summary>
		private static NonVisualPictureDrawingPropertiesExtensionListDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (NonVisualPictureDrawingPropertiesExtensionListDestination)importer.PeekDestination();
		}
		static Destination OnExtension(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new NonVisualPictureDrawingPropertiesExtensionDestination(importer, GetThis(importer).picture);
		}
	}
}
