/*
 * Fills one ConnectionTextImportationFieldInfo from a text field element's "position" and "type"
 * attributes. The parent fields destination creates that object and has already added it to its
 * list.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Utils;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionTextFieldDestination
	public class ConnectionTextFieldDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Built from CreateFieldTypeTable through LazyDictionary, and shared by every instance as
		/// a static field.
		/// </summary>
		internal static LazyDictionary<TextImportationFieldType, string> FieldTypeTable = new LazyDictionary<TextImportationFieldType, string>(CreateFieldTypeTable);
		readonly ConnectionTextImportationFieldInfo fieldInfo;
		/// <summary>
		/// Pairs each enum value with its attribute text. Case differs by entry: General maps to
		/// "general" while YMD maps to "YMD".
		/// </summary>
		static Dictionary<TextImportationFieldType, string> CreateFieldTypeTable() {
			return new Dictionary<TextImportationFieldType, string>() {
				{ TextImportationFieldType.DMY, "DMY" },
				{ TextImportationFieldType.DYM, "DYM" },
				{ TextImportationFieldType.EMD, "EMD" },
				{ TextImportationFieldType.General, "general" },
				{ TextImportationFieldType.MDY, "MDY" },
				{ TextImportationFieldType.MYD, "MYD" },
				{ TextImportationFieldType.Skip, "skip" },
				{ TextImportationFieldType.Text, "text" },
				{ TextImportationFieldType.YDM, "YDM" },
				{ TextImportationFieldType.YMD, "YMD" }
			};
		}
		public ConnectionTextFieldDestination(SpreadsheetMLBaseImporter importer, ConnectionTextImportationFieldInfo fieldInfo)
			: base(importer) {
			this.fieldInfo = fieldInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
				// Passes 0 as the default for "position" and TextImportationFieldType.General as
				// the default for "type".
				fieldInfo.FieldStart = Importer.GetIntegerValue(reader, "position", 0);
				fieldInfo.FieldType = Importer.GetWpEnumValue<TextImportationFieldType>(reader, "type", FieldTypeTable.Value, TextImportationFieldType.General);
			}
		}
	#endregion
}
