/*
 * Appends one WebTableIndex to the list owned by ConnectionWebPropertiesTablesDestination. The
 * index is the element's "v" attribute read as an integer, and unlike the other integer reads in
 * these destinations, no default value is passed.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionWebTablesSharedItemIndexValueDestination
	public class ConnectionWebTablesSharedItemIndexValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly List<IWebTable> tables;
		public ConnectionWebTablesSharedItemIndexValueDestination(SpreadsheetMLBaseImporter importer, List<IWebTable> tables)
			: base(importer) {
			this.tables = tables;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			tables.Add(new WebTableIndex(Importer.GetIntegerValue(reader, "v")));
		}
	}
	#endregion
}
