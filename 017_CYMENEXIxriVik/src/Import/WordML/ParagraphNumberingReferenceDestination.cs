/*
 * Maps WordML's list elements onto the OpenXml numbering reference logic. "ilvl" goes to the
 * inherited level handler and "ilfo" to the numbering id handler. Because the table is created
 * empty rather than copied from a base, these two are the only children handled.
 */
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.WordML {
	#region ParagraphNumberingReferenceDestination
	public class ParagraphNumberingReferenceDestination : OpenXml.ParagraphNumberingReferenceDestination {
		#region CreateElementHandlerTable
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlers = new ElementHandlerTable();
			// The OnLevel and OnNumberingId handlers are inherited statics from the OpenXml base
			// class.
			handlers.Add("ilvl", new ElementHandler(ParagraphNumberingReferenceDestination.OnLevel));
			handlers.Add("ilfo", new ElementHandler(ParagraphNumberingReferenceDestination.OnNumberingId));
			return handlers;
		}
		#endregion
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public ParagraphNumberingReferenceDestination(WordProcessingMLBaseImporter importer, ParagraphPropertiesBaseDestination paragraphPropertiesDestination)
			: base(importer, paragraphPropertiesDestination) {
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
	}
	#endregion
}
