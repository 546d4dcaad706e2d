/*
 * Copies two attributes of an extension element onto the Connection shared with its parent
 * destination: "culture" goes to Culture and "embeddedDataId" goes to ClientCubeUrn. Its handler
 * table has no entries.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using System.Xml;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class ConnectionExt14Destination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly Connection connection;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			return result;
		}
		public ConnectionExt14Destination(SpreadsheetMLBaseImporter importer, Connection connection) : base(importer) {
			this.connection = connection;
		}

		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public Connection Connection { get { return connection; } }

		public override void ProcessElementOpen(XmlReader reader) {
			// Both values are read with GetWpSTXString. The attribute names differ from the
			// property names, so each pair must be kept together when editing.
			connection.Culture = Importer.GetWpSTXString(reader, "culture");
			connection.ClientCubeUrn = Importer.GetWpSTXString(reader, "embeddedDataId");
		}
	}
}
