/*
 * Routes a connection "ext" element to the destination that reads it. ProcessElementOpen saves the
 * "uri" attribute. When a "connection" child appears, the static OnConnection finds this instance
 * through importer.PeekDestination() and compares the saved uri with two fixed identifiers. It
 * returns a destination bound to the same Connection, and any other uri yields an
 * EmptyDestination.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using System.Xml;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionExtDestination
	public class ConnectionExtDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly Connection connection;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("connection", new ElementHandler<SpreadsheetMLBaseImporter>(OnConnection));
			return result;
		}
		public ConnectionExtDestination(SpreadsheetMLBaseImporter importer, Connection connection) : base(importer) {
			this.connection = connection;
		}

		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }

		public Connection Connection { get { return connection; } }
		/// <summary>
		/// Written only by ProcessElementOpen and read by OnConnection, so the routing depends on
		/// the open step having run for the current element.
		/// </summary>
		protected string Uri { get; set; }

		public override void ProcessElementOpen(XmlReader reader) {
			Uri = Importer.ReadAttribute(reader, "uri");
		}
		/// <summary>
		/// Handlers in the static table receive only the importer, so they recover the instance by
		/// casting what PeekDestination returns; a different type there would throw
		/// InvalidCastException.
		/// </summary>
		static ConnectionExtDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionExtDestination)importer.PeekDestination();
		}
		static Destination OnConnection(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExtDestination thisObj = GetThis(importer);
			// A result of 0 from CompareInvariantCultureIgnoreCase counts as a match. The first
			// identifier selects ConnectionExt14Destination and the second selects
			// ConnectionExt15Destination.
			if (thisObj.Uri.CompareInvariantCultureIgnoreCase("{D79990A0-CA42-45e3-83F4-45C500A0EAA5}") == 0)
				return new ConnectionExt14Destination(importer, thisObj.Connection);
			else
				if (thisObj.Uri.CompareInvariantCultureIgnoreCase("{DE250136-89BD-433C-8126-D09CA5730AF9}") == 0)
					return new ConnectionExt15Destination(importer, thisObj.Connection);
			// Reached for any uri that matches neither identifier, so that extension's content
			// goes to an EmptyDestination instead of a typed one.
			return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
	}
	#endregion
}
