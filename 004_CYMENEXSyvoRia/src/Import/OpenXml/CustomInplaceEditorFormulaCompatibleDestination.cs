/*
 * Reads a custom in-place editor's expression and number format from one element's attributes and
 * applies them to the editor info. Open only stores the values in fields, and close then sets the
 * expression and afterwards the number format. Open must therefore run first on the same instance.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Export.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region  CustomInplaceEditorFormulaCompatibleDestination
	public class CustomInplaceEditorFormulaCompatibleDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly CustomCellInplaceEditorInfo customInplaceEditor;
		string textExpression;
		CustomCellInplaceEditorExpressionType expressionType;
		int numberFormatIndex;
		string numberFormatCode;
		public CustomInplaceEditorFormulaCompatibleDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo customInplaceEditor) : base(importer) {
			this.customInplaceEditor = customInplaceEditor;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			textExpression = Importer.GetWpSTXString(reader, "expression");
			// Formula is passed as the fallback expression type.
			expressionType = Importer.GetWpEnumValue<CustomCellInplaceEditorExpressionType>(reader, "expressionType", RelationBasedExporter.CustomCellInplaceEditorExpressionTypeTable.Value, CustomCellInplaceEditorExpressionType.Formula);
			numberFormatIndex = Importer.GetWpSTIntegerValue(reader, "numberFormatIndex");
			numberFormatCode = Importer.GetWpSTXString(reader, "numberFormatCode");
		}
		public override void ProcessElementClose(XmlReader reader) {
			SetExpression();
			SetNumberFormat();
		}
		void SetExpression() {
			// Without an expression attribute, the editor's expression is left as is.
			if (textExpression != null) {
				customInplaceEditor.SetExpression(textExpression, expressionType, Importer.DocumentModel, true);
			}
		}
		void SetNumberFormat() {
			// int.MinValue marks a missing index, and then the index comes from the stored format
			// code instead.
			if (numberFormatIndex != int.MinValue)
				customInplaceEditor.NumberFormatIndex= numberFormatIndex;
			else
				customInplaceEditor.NumberFormatIndex = Importer.DocumentModel.DataContext.GetNumberFormatIndexSafe(numberFormatCode);
		}
	}
	#endregion  CustomInplaceEditorFormulaCompatibleDestination
}
