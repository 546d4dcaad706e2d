/*
 * Builds tab stops from OpenDocument XML into a TabFormattingInfo that the caller supplies.
 * TabStopsDestination holds the target collection and the paragraph's left indent. It passes both
 * to a new TabStopDestination for each tab-stop child. Each TabStopDestination reads position,
 * leader and alignment when its element opens and appends one TabInfo when it closes.
 */
using CYMENEX.Utils;
using CYMENEX.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenDocument;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region TabStopsDestination
	public class TabStopsDestination : ElementDestination {
		readonly TabFormattingInfo tabs;
		readonly int leftIndent;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tab-stop", OnTabStop);
			return result;
		}
		public TabStopsDestination(OpenDocumentTextImporter importer, TabFormattingInfo tabs, int leftIndent)
			: base(importer) {
			Guard.ArgumentNotNull(tabs, "tabs");
			this.tabs = tabs;
			this.leftIndent = leftIndent;
		}
		/// <summary>
		/// Static handlers recover the instance by casting the importer's current destination. They
		/// rely on this destination being current when tab-stop children arrive.
		/// </summary>
		static TabStopsDestination GetThis(OpenDocumentTextImporter importer) {
			return (TabStopsDestination)importer.PeekDestination();
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static TabFormattingInfo GetTabs(OpenDocumentTextImporter importer) {
			return GetThis(importer).tabs;
		}
		static int GetLeftIndent(OpenDocumentTextImporter importer) {
			return GetThis(importer).leftIndent;
		}
		static Destination OnTabStop(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return new TabStopDestination(importer, GetTabs(importer), GetLeftIndent(importer));
		}
	}
	#endregion
	#region TabStopDestination
	public class TabStopDestination : LeafElementDestination {
		#region Fields
		readonly TabFormattingInfo tabs;
		readonly int leftIndent;
		/// <summary>
		/// Set on open and used on close. Leader and alignment start as None and Left so that
		/// missing attributes still give a usable tab.
		/// </summary>
		int position;
		TabLeaderType leader = TabLeaderType.None;
		TabAlignmentType alignment = TabAlignmentType.Left;
		#endregion
		public TabStopDestination(OpenDocumentTextImporter importer, TabFormattingInfo tabs, int leftIndent)
			: base(importer) {
			this.tabs = tabs;
			this.leftIndent = leftIndent;
		}
		public TabFormattingInfo Tabs { get { return tabs; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetStyleAttributeInfo(reader, "position");
			// The converted position is shifted by the left indent. A stop given as 2 cm with
			// leftIndent L is stored at the model-unit value of 2 cm plus L.
			position = (int)UnitsConverter.ValueUnitToModelUnitsF(vi, false) + leftIndent;
			leader = OfficeOpenDocumentHelper.GetEnumValue<TabLeaderType>(reader, "leader-text", "urn:oasis:names:tc:opendocument:xmlns:style:1.0",
				Export.OpenDocument.OpenDocumentHelper.TabLeaderSymbolTable, TabLeaderType.None);
			alignment = OfficeOpenDocumentHelper.GetEnumValue<TabAlignmentType>(reader, "type", "urn:oasis:names:tc:opendocument:xmlns:style:1.0",
				Export.OpenDocument.OpenDocumentHelper.TabAlignmentTypeTable, TabAlignmentType.Left);
			string alignmentChar = ImportHelper.GetStyleStringAttribute(reader, "char");
			// Decimal alignment is kept only when the alignment character is a comma. Any other
			// character, or a missing one, turns it into a left tab.
			if (alignment == TabAlignmentType.Decimal && alignmentChar != ",")
				alignment = TabAlignmentType.Left; 
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			// Appending on close, after open has filled the fields, adds exactly one TabInfo for
			// each tab-stop element.
			Tabs.Add(new TabInfo(position, alignment, leader));
		}
	}
	#endregion
}
