/*
 * Validates formulas for calculated cache fields. The formula must pass the calculated-field
 * validation visitor, and it must not reach the field being defined through other calculated
 * fields.
 */
using CYMENEX.SyvoRia.Model.History;
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public abstract class PivotCalculatedFieldCommandBase : PivotCalculatedObjectCommandBase {
		protected PivotCalculatedFieldCommandBase(PivotTable pivotTable, string formula, IErrorHandler errorHandler)
			: base(pivotTable, formula, errorHandler) {
		}
		protected PivotCalculatedFieldCommandBase(PivotTable pivotTable, ParsedExpression expression, IErrorHandler errorHandler)
			: base(pivotTable, expression, errorHandler) {
		}
		protected override ModelErrorType ValidateExpression() {
			PivotCalculatedFieldValidationVisitor visitor = new PivotCalculatedFieldValidationVisitor();
			visitor.Process(Expression);
			if (!visitor.IsValid)
				return ModelErrorType.InvalidFormula;
			return ModelErrorType.None;
		}
		/// <summary>
		/// By default the field being defined takes the index just past the last cache field, the
		/// slot a new field would occupy.
		/// </summary>
		protected virtual int GetFieldIndex() {
			return PivotTable.Cache.CacheFields.Count;
		}
		protected override IExpressionFilter GetExpressionFilter() {
			return PivotCacheFieldFormulaExpressionFilter.Instance;
		}
		/// <summary>
		/// Breadth-first walk over calculated fields reachable from this formula. Reaching any
		/// calculated field that leads back to the field being defined counts as circular.
		/// </summary>
		protected override bool ExpressionHasCircularReferences() {
			HashSet<int> fieldsUsed = new HashSet<int>();
			List<int> checkList = new List<int>();
			int fieldIndex = GetFieldIndex();
			fieldsUsed.Add(fieldIndex);
			checkList.Add(fieldIndex);
			int i = 0;
			do {
				int index = checkList[i];
				ParsedExpression expr;
				// The field being defined is read from the formula under edit, not from the cache,
				// because its new expression is not stored there.
				if (index == fieldIndex)
					expr = Expression;
				else
					expr = PivotTable.Cache.CacheFields[index].Expression;
				IList<int> calcRefIndices = PivotCacheField.GetCalculatedFieldAffectedFieldIndices(expr);
				foreach (int refIndex in calcRefIndices) {
					// Non-calculated fields end the chain; only calculated ones can lead back.
					if (PivotTable.Cache.CacheFields[refIndex].IsCalculated) {
						if (refIndex == fieldIndex)
							return true;
						// HashSet.Add returns false for a field already queued, so each calculated
						// field is expanded once and unrelated cycles cannot loop forever. For
						// example, if the new field at index 5 refers to calculated field 2, and
						// field 2's formula refers to 5, the second pass finds 5 and returns true.
						if (fieldsUsed.Add(refIndex))
							checkList.Add(refIndex);
					}
				}
				i++;
			}
			while (i < checkList.Count);
			return false;
		}
	}
}
