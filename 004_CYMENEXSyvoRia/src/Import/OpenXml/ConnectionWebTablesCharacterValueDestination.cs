/*
 * Appends one WebTableID to the list owned by ConnectionWebPropertiesTablesDestination. The ID is
 * built from the element's "v" attribute after XML character decoding.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionWebTablesCharacterValueDestination
	public class ConnectionWebTablesCharacterValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly List<IWebTable> tables;
		public ConnectionWebTablesCharacterValueDestination(SpreadsheetMLBaseImporter importer, List<IWebTable> tables)
			: base(importer) {
			this.tables = tables;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			tables.Add(new WebTableID(Importer.GetWpSTXStringDecodeXmlChars(reader, "v")));
		}
	}
	#endregion
}
