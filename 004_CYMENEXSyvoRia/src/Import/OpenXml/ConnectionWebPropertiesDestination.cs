/*
 * Reads a connection's web query settings into the ConnectionWebProperties given to the
 * constructor. ProcessElementOpen maps the element's attributes onto properties as on/off values,
 * XML-decoded strings and one enum looked up through HtmlFormattingTable. A "tables" child is
 * handed to ConnectionWebPropertiesTablesDestination with the same properties object, which then
 * fills WebTables.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionWebPropertiesDestination
	public class ConnectionWebPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Static and shared by every instance; the factory named CreateDatabaseTypeTable is what
		/// builds it.
		/// </summary>
		internal static LazyDictionary<HTMLFormatting, string> HtmlFormattingTable = new LazyDictionary<HTMLFormatting, string>(CreateDatabaseTypeTable);
		static ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly ConnectionWebProperties properties;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("tables", new ElementHandler<SpreadsheetMLBaseImporter>(OnTables));
			return result;
		}
		/// <summary>
		/// Maps each HTMLFormatting value to its attribute text: AllHTML to "all", None to "none"
		/// and RichText to "rtf".
		/// </summary>
		static Dictionary<HTMLFormatting, string> CreateDatabaseTypeTable() {
			return new Dictionary<HTMLFormatting, string>() {
				{ HTMLFormatting.AllHTML, "all" },
				{ HTMLFormatting.None, "none" },
				{ HTMLFormatting.RichText, "rtf" }
			};
		}
		public ConnectionWebPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionWebProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {  get { return handlerTable; } }
		protected ConnectionWebProperties Properties { get { return properties; } }
		static ConnectionWebPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionWebPropertiesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Static handler that takes the properties from the instance found by GetThis, so the
		/// tables destination writes into the same object this one fills.
		/// </summary>
		static Destination OnTables(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new ConnectionWebPropertiesTablesDestination(importer, GetThis(importer).Properties);
		}
		public override void ProcessElementOpen(XmlReader reader) {
				// Every on/off attribute here defaults to false. Several attribute names differ
				// from the property they set: "firstRow" sets SameSettings, "textDates" sets
				// NoDateRecog and "xl2000" sets RefreshedInXL9, so each pair must be kept together
				// when editing.
				Properties.IsXML = Importer.GetOnOffValue(reader, "xml", false);
				Properties.ImportSourceData = Importer.GetOnOffValue(reader, "sourceData", false);
				Properties.ParsePreFormatted = Importer.GetOnOffValue(reader, "parsePre", false);
				Properties.ConsecDelim = Importer.GetOnOffValue(reader, "consecutive", false);
				Properties.SameSettings = Importer.GetOnOffValue(reader, "firstRow", false);
				Properties.XL97Format = Importer.GetOnOffValue(reader, "xl97", false);
				Properties.NoDateRecog = Importer.GetOnOffValue(reader, "textDates", false);
				Properties.RefreshedInXL9 = Importer.GetOnOffValue(reader, "xl2000", false);
				// The URL, post and edit-page strings are read with GetWpSTXStringDecodeXmlChars
				// rather than GetWpSTXString.
				Properties.URL = Importer.GetWpSTXStringDecodeXmlChars(reader, "url");
				Properties.WebPost = Importer.GetWpSTXStringDecodeXmlChars(reader, "post");
				Properties.TablesOnlyHTML = Importer.GetOnOffValue(reader, "htmlTables", false);
				// Falls back to HTMLFormatting.None as the default.
				Properties.Formatting = Importer.GetWpEnumValue<HTMLFormatting>(reader, "htmlFormat", HtmlFormattingTable.Value, HTMLFormatting.None);
				Properties.EditWebPage = Importer.GetWpSTXStringDecodeXmlChars(reader, "editPage");
			}
		}
	#endregion
}
