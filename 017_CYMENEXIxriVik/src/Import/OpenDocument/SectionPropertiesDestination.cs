/*
 * Reads section properties from OpenDocument XML into a SectionStyleInfo that the caller supplies.
 * When the element opens it stores the left and right margins. A columns child goes to a
 * ColumnsStyleDestination, which writes into the Columns of the same info object.
 */
using CYMENEX.Utils;
using CYMENEX.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenDocument;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region SectionPropertiesDestination
	public class SectionPropertiesDestination : ElementDestination {
		readonly SectionStyleInfo sectionStyleInfo;
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("columns", OnColumns);
			return result;
		}
		public SectionPropertiesDestination(OpenDocumentTextImporter importer, SectionStyleInfo styleInfo)
			: base(importer) {
			Guard.ArgumentNotNull(styleInfo, "styleInfo");
			this.sectionStyleInfo = styleInfo;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public SectionStyleInfo SectionStyleInfo { get { return sectionStyleInfo; } }
		/// <summary>
		/// Static handlers reach the instance by casting the importer's current destination. They
		/// only work while this destination is the one being processed; otherwise the cast throws.
		/// </summary>
		static SectionPropertiesDestination GetThis(OpenDocumentTextImporter importer) {
			return (SectionPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnColumns(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			ColumnStyles styles = GetThis(importer).SectionStyleInfo.Columns;
			return new ColumnsStyleDestination(importer, styles);
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetFoAttributeInfo(reader, "margin-left");
			ValueInfo vr = ImportHelper.GetFoAttributeInfo(reader, "margin-right");
			// Both margins are assigned whether or not the attributes are present, using the
			// inherited GetIntegerDocumentValue conversion.
			SectionStyleInfo.LeftMargin = GetIntegerDocumentValue(vi);
			SectionStyleInfo.RightMargin = GetIntegerDocumentValue(vr);
		}
	}
	#endregion
}
