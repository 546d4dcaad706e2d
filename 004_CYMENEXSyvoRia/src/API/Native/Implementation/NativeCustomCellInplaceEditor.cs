/*
 * Wraps a model custom cell in-place editor for one worksheet and exposes its range, editor type,
 * value and visible-data flag. Every public member calls CheckValid before touching the model. The
 * Value getter first tries to build a value from the parsed expression, then falls back to the
 * stored formula text. The setter picks a model call by the kind of value: clearing, literal,
 * formula or range.
 */
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using System.Globalization;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	internal class NativeCustomCellInplaceEditor : NativeObjectBase, CustomCellInplaceEditor {
		readonly NativeWorksheet nativeWorksheet;
		readonly CustomCellInplaceEditorInfo modelEditorInfo;
		public NativeCustomCellInplaceEditor(NativeWorksheet nativeWorksheet, CustomCellInplaceEditorInfo modelEditorInfo) {
			Guard.ArgumentNotNull(nativeWorksheet, "worksheet");
			Guard.ArgumentNotNull(modelEditorInfo, "modelEditorInfo");
			this.nativeWorksheet = nativeWorksheet;
			this.modelEditorInfo = modelEditorInfo;
		}
		private WorkbookDataContext DataContext { get { return nativeWorksheet.ModelWorkbook.DataContext; } }
		public CellRange Range {
			get {
				CheckValid();
				return new NativeRange(modelEditorInfo.Range, nativeWorksheet);
			}
		}
		public CustomCellInplaceEditorType EditorType {
			get {
				CheckValid();
				return (CustomCellInplaceEditorType)modelEditorInfo.Type;
			}
		}
		public ValueObject Value {
			get {
				CheckValid();
				ParsedExpression expression = modelEditorInfo.Expression;
				ValueObject valueObject = CreateValueObject(expression);
				// A non-null result from ValueObjectCreator wins, and the stored formula text is
				// read only when it returns null.
				if (valueObject != null)
					return valueObject;
				if (modelEditorInfo.FormulaData == null || string.IsNullOrEmpty(modelEditorInfo.FormulaData.FormulaBody))
					return ValueObject.Empty;
				// The stored body carries no leading '=', so one is added; a body of SUM(A1)
				// becomes =SUM(A1).
				string newFormatFormula = '=' + modelEditorInfo.FormulaData.FormulaBody;
				// With no parsed tokens, only the stored text is available, so it goes in the
				// second constructor argument and the first is empty.
				if (expression == null || expression.Count < 1)
					return new ValueObject(string.Empty, newFormatFormula);
				WorkbookDataContext dataContext = DataContext;
				// The expression is rebuilt under the invariant culture, and the finally restores
				// the context culture even if building throws.
				dataContext.PushCulture(CultureInfo.InvariantCulture);
				try {
					return new ValueObject(newFormatFormula, "=" + expression.BuildExpressionString(dataContext));
				}
				finally {
					dataContext.PopCulture();
				}
			}
			set {
				CheckValid();
				CustomCellInplaceEditorArgumentsChecker.CheckComboBoxValue(EditorType, value);
				if (value == null || value.IsEmpty)
					modelEditorInfo.InvalidateExpression();
				else if (value.IsText || value.IsNumeric || value.IsBoolean)
					modelEditorInfo.SetValue(value.ModelValue, nativeWorksheet.ModelWorkbook);
				else if (value.IsFormula) {
					// An empty Formula means the caller supplied only the invariant form, so
					// SetFormula gets FormulaInvariant with the invariant flag set.
					bool invariant = string.IsNullOrEmpty(value.Formula);
					modelEditorInfo.SetFormula(invariant ? value.FormulaInvariant : value.Formula, invariant, nativeWorksheet.ModelWorkbook);
				}
				else if (value.IsRange) {
					CellRange range = value.RangeValue;
					// The range may belong to another sheet, so that sheet's own wrapper converts
					// it to a model range.
					NativeWorksheet sheet = (NativeWorksheet)range.Worksheet;
					modelEditorInfo.SetRange(sheet.GetModelRange(range), nativeWorksheet.ModelWorkbook);
				}
			}
		}
		public bool UseOnlyVisibleDataRange {
			get {
				CheckValid();
				return modelEditorInfo.UseOnlyVisibleDataRange;
			}
			set {
				CheckValid();
				// The check is given the current Value and EditorType, so whether the flag can
				// change depends on the editor's existing state.
				CustomCellInplaceEditorArgumentsChecker.CheckUseOnlyVisibleDataRangeProperty(EditorType, Value, value);
				modelEditorInfo.UseOnlyVisibleDataRange = value;
			}
		}
		ValueObject CreateValueObject(ParsedExpression expression) {
			return ValueObjectCreator.Create(expression, modelEditorInfo.Range.TopLeft, nativeWorksheet.NativeWorkbook);
		}
		/// <summary>
		/// The API range is converted through this editor's worksheet before the overlap test.
		/// </summary>
		internal bool IsRangeIntersects(CellRange range) {
			CellRangeBase cellRangeBase = nativeWorksheet.GetModelRange(range);
			return modelEditorInfo.Range.Intersects(cellRangeBase);
		}
	}
}
