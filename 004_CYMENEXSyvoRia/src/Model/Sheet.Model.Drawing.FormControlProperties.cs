/*
 * Undo and redo records for the three formula-valued settings of FormControlProperties: the macro,
 * the list items source range and the linked cell formula. Each record holds the properties
 * object, and its base class keeps the old and new expressions. Redo applies the new expression
 * and undo the old one, through the matching Core setter on the properties. GetTargetObject
 * reports the properties object as the target of the change.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	public class FormControlPropertiesFormulaMacroHistoryItem : SpreadsheetParsedExpressionHistoryItem {
		readonly FormControlProperties properties;
		/// <summary>
		/// The document model handed to the base class is read from properties, so properties must
		/// not be null when a record is built.
		/// </summary>
		public FormControlPropertiesFormulaMacroHistoryItem(FormControlProperties properties, ParsedExpression oldValue, ParsedExpression newValue)
			: base(properties.DocumentModel, oldValue, newValue) {
			this.properties = properties;
		}
		public FormControlProperties Properties { get { return properties; } }
		/// <summary>
		/// Redo and undo call SetFormulaMacroCore directly, not the FormulaMacro property of the
		/// properties object.
		/// </summary>
		protected override void RedoCore() {
			properties.SetFormulaMacroCore(NewExpression);
		}
		protected override void UndoCore() {
			properties.SetFormulaMacroCore(OldExpression);
		}
		public override object GetTargetObject() {
			return properties;
		}
	}
	/// <summary>
	/// Same pattern as the macro record, applied to the list items source range formula.
	/// </summary>
	public class FormControlPropertiesListItemsSourceRangeFormulaHistoryItem : SpreadsheetParsedExpressionHistoryItem {
		readonly FormControlProperties properties;
		public FormControlPropertiesListItemsSourceRangeFormulaHistoryItem(FormControlProperties properties, ParsedExpression oldValue, ParsedExpression newValue)
			: base(properties.DocumentModel, oldValue, newValue) {
			this.properties = properties;
		}
		public FormControlProperties ConditionalFormatting { get { return properties; } }
		protected override void RedoCore() {
			properties.SetListItemsSourceRangeFormulaCore(NewExpression);
		}
		protected override void UndoCore() {
			properties.SetListItemsSourceRangeFormulaCore(OldExpression);
		}
		public override object GetTargetObject() {
			return properties;
		}
	}
	/// <summary>
	/// Same pattern again, applied to the linked cell formula.
	/// </summary>
	public class FormControlPropertiesLinkedFormulaHistoryItem : SpreadsheetParsedExpressionHistoryItem {
		readonly FormControlProperties properties;
		public FormControlPropertiesLinkedFormulaHistoryItem(FormControlProperties properties, ParsedExpression oldValue, ParsedExpression newValue)
			: base(properties.DocumentModel, oldValue, newValue) {
			this.properties = properties;
		}
		public FormControlProperties ConditionalFormatting { get { return properties; } }
		protected override void RedoCore() {
			properties.SetLinkedFormulaCore(NewExpression);
		}
		protected override void UndoCore() {
			properties.SetLinkedFormulaCore(OldExpression);
		}
		public override object GetTargetObject() {
			return properties;
		}
	}
}
