/*
 * Reads a form control's settings from the attributes of one element into an existing
 * FormControlProperties object. Every scalar attribute is read with a fixed default, so an absent
 * attribute still sets the field. The linked-cell and list-source formulas are parsed through the
 * document's data context and stored with their setters only when present. The multi-selection
 * list is applied only when present. The contents of the item list child element are not read.
 */
using System;
using System.Xml;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region FormControlPropertiesDestination
	public class FormControlPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly FormControlProperties properties;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("itemLst", OnItemList);
			return result;
		}
		public FormControlPropertiesDestination(SpreadsheetMLBaseImporter importer, FormControlProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string objectType = Importer.ReadAttribute(reader, "objectType");
			// The exact string "CheckBox" is matched before the table lookup; any other string
			// goes through ObjectTypeTable, with Button passed as the fallback.
			if (objectType == "CheckBox")
				properties.ObjectType = ObjectType.Checkbox;
			else
				properties.ObjectType = Importer.GetWpEnumValueCore<ObjectType>(objectType, RelationBasedExporter.ObjectTypeTable.Value, ObjectType.Button);
			properties.Checked = Importer.GetWpEnumValue<CheckedState>(reader, "checked", RelationBasedExporter.CheckedStateTable.Value, CheckedState.Unchecked);
			// Defaults applied when attributes are absent include 8 drop lines, dx of 80 and an
			// increment of 1; min, max, page, sel and val default to 0.
			properties.DropLines = Importer.GetIntegerValue(reader, "dropLines", 8);
			properties.DropStyle = Importer.GetWpEnumValue<DropStyle>(reader, "dropStyle", RelationBasedExporter.DropStyleTable.Value, DropStyle.Combo);
			properties.DX = Importer.GetIntegerValue(reader, "dx", 80);
			properties.FirstButton = Importer.GetWpSTOnOffValue(reader, "firstButton", false);
			// With no fmlaLink or fmlaRange attribute, the setter is not called and the existing
			// formula is left as it was.
			ReadAndParseFormula(reader, "fmlaLink", properties.SetLinkedFormulaCore);
			ReadAndParseFormula(reader, "fmlaRange", properties.SetListItemsSourceRangeFormulaCore);
			properties.Increment = Importer.GetIntegerValue(reader, "inc", 1);
			properties.LockText = Importer.GetWpSTOnOffValue(reader, "lockText", false);
			properties.Max = Importer.GetIntegerValue(reader, "max", 0);
			properties.Min = Importer.GetIntegerValue(reader, "min", 0);
			string selectedItems = Importer.ReadAttribute(reader, "multiSel");
			// An absent or empty multiSel attribute leaves the selected items as they were.
			if (!String.IsNullOrEmpty(selectedItems))
				properties.SetSelectedItems(VmlMultiSelectedItems.FromString(selectedItems));
			properties.NoThreeD = Importer.GetWpSTOnOffValue(reader, "noThreeD", false);
			properties.NoThreeD2 = Importer.GetWpSTOnOffValue(reader, "noThreeD2", false);
			properties.MultiLine = Importer.GetWpSTOnOffValue(reader, "multiLine", false);
			// The orientation is set through SetHorizontalCore rather than by assigning a
			// property.
			properties.SetHorizontalCore(Importer.GetWpSTOnOffValue(reader, "horiz", false));
			properties.Page = Importer.GetIntegerValue(reader, "page", 0);
			properties.Selection = Importer.GetIntegerValue(reader, "sel", 0);
			properties.SelectionType = Importer.GetWpEnumValue<SelectionType>(reader, "seltype", RelationBasedExporter.SelectionTypeTable.Value, SelectionType.Single);
			properties.Value = Importer.GetIntegerValue(reader, "val", 0);
			properties.TextHAlign = Importer.GetWpEnumValue(reader, "textHAlign", RelationBasedExporter.VmlTextHAlignTable.Value, XlHorizontalAlignment.Left);
			properties.TextVAlign = Importer.GetWpEnumValue(reader, "textVAlign", RelationBasedExporter.VmlTextVAlignTable.Value, XlVerticalAlignment.Top);
		}
		void ReadAndParseFormula(XmlReader reader, string attr, Action<ParsedExpression> setter) {
			string formula = Importer.ReadAttribute(reader, attr);
			if (string.IsNullOrEmpty(formula))
				return;
			// Parsed with OperandDataType.Default, and the resulting ParsedExpression is passed
			// straight to the given setter.
			setter(Importer.DocumentModel.DataContext.ParseExpression(formula, OperandDataType.Default, false));
		}
		static Destination OnItemList(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The item list element and all its children are consumed without being read.
			return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
		}
	}
	#endregion
}
