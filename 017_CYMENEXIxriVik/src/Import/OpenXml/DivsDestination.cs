/*
 * Maps each child element named "div" to a new DivDestination through one static handler table,
 * built once and shared by every instance.
 */
#region Using Directives

using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Model;
using CYMENEX.Office.OpenXml;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region DivsDestination
	public class DivsDestination : ElementDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("div", new ElementHandler(OnDiv));
			return table;
		}
		/// <summary>
		/// Each div gets its own destination; the reader is not consulted here.
		/// </summary>
		static Destination OnDiv(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DivDestination(importer);
		}
		static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public DivsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
