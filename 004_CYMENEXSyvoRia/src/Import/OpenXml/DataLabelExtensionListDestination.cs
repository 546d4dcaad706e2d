/*
 * Reads the extension list of a single chart data label. Every ext child gets a new
 * DataLabelExtDestination bound to the same DataLabel, so each extension checks its own uri and
 * only a matching one changes the label.
 */
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System.Xml;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DataLabelExtensionListDestination
	public class DataLabelExtensionListDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		readonly DataLabel dataLabel;

		#region CreateElementHandlerTable
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("ext", new ElementHandler<SpreadsheetMLBaseImporter>(OnExt));
			return table;
		}
		#endregion
		static DataLabelExtensionListDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (DataLabelExtensionListDestination)importer.PeekDestination();
		}

		public DataLabelExtensionListDestination(SpreadsheetMLBaseImporter importer, DataLabel dataLabel)
			: base(importer) {
			this.dataLabel = dataLabel;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		/// <summary>
		/// Handler for ext: GetThis takes the list destination from the top of the importer's stack
		/// to reach the stored label, and several ext elements may all write to that one label.
		/// </summary>
		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			DataLabelExtensionListDestination thisDestination = GetThis(importer);
			return new DataLabelExtDestination(importer, thisDestination.dataLabel);
		}
	}
	#endregion
}
