/*
 * Replaces the expression of an existing calculated cache field. The cache then notifies its
 * related pivot tables with the CalculatedCache out-of-date state.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class PivotUpdateCalculatedFieldExpressionCommand : PivotCalculatedFieldCommandBase {
		readonly int fieldIndex;
		public PivotUpdateCalculatedFieldExpressionCommand(PivotTable pivotTable, int fieldIndex, string formula, IErrorHandler errorHandler)
			: base(pivotTable, formula, errorHandler) {
			this.fieldIndex = fieldIndex;
		}
		public PivotUpdateCalculatedFieldExpressionCommand(PivotTable pivotTable, int fieldIndex, ParsedExpression expression, IErrorHandler errorHandler)
			: base(pivotTable, expression, errorHandler) {
			this.fieldIndex = fieldIndex;
		}
		protected internal override void ExecuteCore() {
			// A field that is not calculated throws here instead of having its expression
			// replaced.
			if (!PivotTable.Cache.CacheFields[fieldIndex].IsCalculated)
				throw new InvalidOperationException("The specified field is not calculated and it's expression can not be changed.");
			UpdateCalculatedPivotCacheField();
			PivotTable.Cache.NotifyRelatedPivotTables(ErrorHandler, PivotTableOutOfDateState.CalculatedCache);
		}
		void UpdateCalculatedPivotCacheField() {
			PivotTable.Cache.CacheFields[fieldIndex].Expression = Expression;
		}
		/// <summary>
		/// Supplies the edited field's position to the base class.
		/// </summary>
		protected override int GetFieldIndex() {
			return fieldIndex;
		}
	}
}
