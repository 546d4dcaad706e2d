/*
 * Turns each named-range element into a defined name scoped to the given sheet id, keeps its
 * RefersTo text in the importer's DefinedNameReferences and adds the name to the document model.
 */
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public class NamedRangeDestination : CYMENEX.Office.LeafElementDestination<XmlSpreadsheet2003Importer> {
		readonly int scopedSheetId;
		public NamedRangeDestination(XmlSpreadsheet2003Importer importer, int scopedSheetId) : base(importer) {
			this.scopedSheetId = scopedSheetId;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string name = Importer.DecodeXmlChars(Importer.ReadAttribute(reader, "Name", Importer.SpreadsheetNamespace));
			string refersTo = Importer.DecodeXmlChars(Importer.ReadAttribute(reader, "RefersTo", Importer.SpreadsheetNamespace));
			// An empty or missing Name drops the element, so no defined name is created.
			if(string.IsNullOrEmpty(name)) return;
			// Names recognised as built-in are stored with the "_xlnm." prefix.
			if(CYMENEX.SyvoRia.Utils.XlBuiltInDefinedNames.IsBuiltIn(name))
				name = "_xlnm." + name;
			// The reference is left empty here; the RefersTo text is kept in DefinedNameReferences
			// instead.
			CYMENEX.SyvoRia.Model.DefinedName newName = new CYMENEX.SyvoRia.Model.DefinedName(Importer.DocumentModel, name, string.Empty, scopedSheetId);
			newName.SetIsHiddenCore(Importer.GetOnOffValue(reader, "Hidden", false, Importer.SpreadsheetNamespace));
			Importer.DefinedNameReferences.Add(newName, refersTo);
			Importer.DocumentModel.DefinedNames.AddWithoutHistoryAndNotifications(newName);
		}
	}
}
