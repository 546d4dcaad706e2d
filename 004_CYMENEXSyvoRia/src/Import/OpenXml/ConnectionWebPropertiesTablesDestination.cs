/*
 * Builds the ordered list of web tables for a ConnectionWebProperties. Opening the element creates
 * an empty list, each "m", "s" or "x" child appends one IWebTable entry to it, and closing stores
 * the list on the properties. For example, children m, then s with v="a", then x with v="2" give
 * WebTableMissing.Instance, WebTableID("a") and WebTableIndex(2) in that order.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionWebPropertiesTablesDestination
	public class ConnectionWebPropertiesTablesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly ConnectionWebProperties properties;
		List<IWebTable> tables;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("m", new ElementHandler<SpreadsheetMLBaseImporter>(OnMissingValue));
			result.Add("s", new ElementHandler<SpreadsheetMLBaseImporter>(OnCharacterValue));
			result.Add("x", new ElementHandler<SpreadsheetMLBaseImporter>(OnItemIndex));
			return result;
		}
		public ConnectionWebPropertiesTablesDestination(SpreadsheetMLBaseImporter importer, ConnectionWebProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Null until ProcessElementOpen runs, and all three handlers reach it through GetThis, so
		/// they depend on that order.
		/// </summary>
		List<IWebTable> Tables { get { return tables; } }
		static ConnectionWebPropertiesTablesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionWebPropertiesTablesDestination)importer.PeekDestination();
		}
		static Destination OnMissingValue(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// Adds the shared WebTableMissing.Instance object rather than a new one, and sends the
			// element's content to an EmptyDestination.
			GetThis(importer).Tables.Add(WebTableMissing.Instance);
			return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
		static Destination OnCharacterValue(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The "s" and "x" children pass this same list to their leaf destinations, which do
			// the appending, so entries stay in element order.
			return new ConnectionWebTablesCharacterValueDestination(importer, GetThis(importer).Tables);
		}
		static Destination OnItemIndex(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ConnectionWebTablesSharedItemIndexValueDestination(importer, GetThis(importer).Tables);
		}
		public override void ProcessElementOpen(XmlReader reader) {
				tables = new List<IWebTable>();
			}
		public override void ProcessElementClose(XmlReader reader) {
			// Assigns the list object itself, not a copy.
			properties.WebTables = Tables;
		}
		}
	#endregion
}
