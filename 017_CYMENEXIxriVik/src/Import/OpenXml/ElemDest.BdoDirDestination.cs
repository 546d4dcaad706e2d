/*
 * Maps only child elements named "r" to the run destination the importer creates, so no other
 * child has a handler in this table.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region BdoDirDestination
	public class BdoDirDestination : ElementDestination {
		/// <summary>
		/// Built once per type and shared by every instance; FillElementHandlerTable is protected
		/// static so a derived table can reuse the same entries.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			FillElementHandlerTable(result);
			return result;
		}
		protected static void FillElementHandlerTable(ElementHandlerTable handlerTable) {
			handlerTable.Add("r", OnRun);
		}
		static Destination OnRun(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateRunDestination();
		}
		public BdoDirDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
