/*
 * Reads table-level properties from OpenDocument XML into a TablePropertiesInfo that the caller
 * supplies. When the element opens it starts a batched update of TableProperties. It then runs the
 * left-indent, width, alignment, vertical-margin and layout imports in that order. When the
 * element closes it ends the update. The import steps are virtual so derived destinations can
 * change how single attributes are read.
 */
using CYMENEX.Utils;
using CYMENEX.Xml;
using CYMENEX.Xml.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Export.OpenDocument;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region TablePropertiesDestination
	public class TablePropertiesDestination : LeafElementDestination {
		#region Fields
		readonly TablePropertiesInfo tableInfo;
		#endregion
		public TablePropertiesDestination(OpenDocumentTextImporter importer, TablePropertiesInfo tableInfo)
			: base(importer) {
			Guard.ArgumentNotNull(tableInfo, "TablePropertiesInfo");
			this.tableInfo = tableInfo;
		}
		public CYMENEX.IxriVik.Model.TableProperties TableProperties { get { return tableInfo.TableProperties; } }
		public ParagraphBreaksInfo Breaks { get { return tableInfo.Breaks; } }
		protected TablePropertiesInfo TableInfo { get { return tableInfo; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// BeginUpdate here is paired with EndUpdate in ProcessElementClose, so the property
			// changes made by the import steps below fall inside one update.
			TableProperties.BeginUpdate();
			ImportLeftIndent(reader);
			ImportWidth(reader);
			ImportAlign(reader);
			ImportVerticalMargins(reader);
			ImportTableLayout(reader);
		}
		protected internal virtual void ImportWidth(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetStyleAttributeInfo(reader, "width");
			if (!vi.IsEmpty) {
				int readValue = GetPositiveIntegerDocumentValue(vi);
				// A width that converts to 0 is treated as automatic. For example, width="0cm"
				// gives PreferredWidth Auto with value 0, while a nonzero width is kept in model
				// units.
				if (IsSupposedAutoPreferedWidth(readValue)) {
					TableProperties.PreferredWidth.Value = 0;
					TableProperties.PreferredWidth.Type = CYMENEX.IxriVik.Model.WidthUnitType.Auto;
				}
				else {
					TableProperties.PreferredWidth.Value = readValue;
					TableProperties.PreferredWidth.Type = CYMENEX.IxriVik.Model.WidthUnitType.ModelUnits;
				}
			}
		}
		bool IsSupposedAutoPreferedWidth(int readValue) {
			return readValue == 0;
		}
		protected internal virtual void ImportLeftIndent(System.Xml.XmlReader reader) {
			ValueInfo vi = ImportHelper.GetFoAttributeInfo(reader, "margin-left");
			// Without margin-left the table indent keeps its previous value.
			if (!vi.IsEmpty) {
				TableProperties.TableIndent.Value = GetIntegerDocumentValue(vi);
				TableProperties.TableIndent.Type = CYMENEX.IxriVik.Model.WidthUnitType.ModelUnits;
			}
		}
		protected internal virtual void ImportAlign(System.Xml.XmlReader reader) {
			string value = ImportHelper.GetTableStringAttribute(reader, "align");
			OpenDocumentTableAlignment align = OfficeOpenDocumentHelper.TableRowAlignmentTable.GetEnumValue(value, OpenDocumentTableAlignment.Default);
			// A missing or unrecognized align value maps to Default and leaves RowAlignment
			// untouched.
			if (align != OpenDocumentTableAlignment.Default)
				TableInfo.RowAlignment = align;
		}
		protected internal virtual void ImportBackgroundColor(System.Xml.XmlReader reader) {
			string value = ImportHelper.GetFoStringAttribute(reader, "background-color");
			if (!string.IsNullOrEmpty(value)) {
			}
		}
		void ImportVerticalMargins(System.Xml.XmlReader reader) {
			ValueInfo viTop = ImportHelper.GetFoAttributeInfo(reader, "margin-top");
			if (!viTop.IsEmpty) {
				// Percentage margins are skipped and leave the distance from text unchanged; only
				// non-percent values are converted.
				if (viTop.Unit != "%")
					TableProperties.FloatingPosition.TopFromText = GetIntegerDocumentValue(viTop);
			}
			ValueInfo viBottom = ImportHelper.GetFoAttributeInfo(reader, "margin-bottom");
			if (!viBottom.IsEmpty) {
				if (viBottom.Unit != "%")
					TableProperties.FloatingPosition.BottomFromText = GetIntegerDocumentValue(viBottom);
			}
		}
		protected internal virtual void ImportTableLayout(System.Xml.XmlReader reader) {
			// Layout is always set to Autofit, and no attribute is read for it.
			TableProperties.TableLayout = TableLayoutType.Autofit;
		}
		protected internal virtual void ImportTableLook(System.Xml.XmlReader reader) {
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			TableProperties.EndUpdate();
		}
	}
	#endregion
}
