/*
 * Reads a smartTag element, which only wraps content, by sending nested smartTag elements to a new
 * SmartTagDestination and run elements to the importer's run destination. As a result, the runs
 * inside a smart tag, at any depth of nesting, are imported as ordinary runs.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using CYMENEX.Office.XmlUtils;
	using System.Xml;

	#region SmartTagDestination
	public class SmartTagDestination : ElementDestination {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("smartTag", new ElementHandler(OnSmartTag));
			handlerTable.Add("r", new ElementHandler(OnRun));
			return handlerTable;
		}
		#endregion
		public SmartTagDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Each nested smartTag gets its own destination, which uses the same shared table.
		/// </summary>
		protected static CYMENEX.Office.Destination OnSmartTag(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SmartTagDestination(importer);
		}
		protected static CYMENEX.Office.Destination OnRun(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateRunDestination();
		}
	}
	#endregion
}
