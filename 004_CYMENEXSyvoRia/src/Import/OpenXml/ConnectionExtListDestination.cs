/*
 * Entry point for a connection's extension list. Each "ext" child gets its own
 * ConnectionExtDestination bound to the same Connection, which this destination only passes along
 * and never changes.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionExtListDestination
	public class ConnectionExtListDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly Connection connection;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("ext", new ElementHandler<SpreadsheetMLBaseImporter>(OnExt));
			return result;
		}
		public ConnectionExtListDestination(SpreadsheetMLBaseImporter importer, Connection connection)
			: base(importer) {
			this.connection = connection;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public Connection Connection { get { return connection; } }
		static ConnectionExtListDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionExtListDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Creates a new destination for each "ext" element, so the uri saved by one extension does
		/// not carry over to the next.
		/// </summary>
		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ConnectionExtDestination(importer, GetThis(importer).Connection);
		}
	}
	#endregion
}
