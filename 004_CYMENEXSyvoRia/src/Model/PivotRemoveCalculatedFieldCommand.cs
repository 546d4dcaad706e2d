/*
 * Removes one calculated field, chosen by its original cache position, by reusing the
 * clear-calculated-fields loop.
 */
using System;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class PivotRemoveCalculatedFieldCommand : PivotClearCalculatedFieldsCommand {
		readonly int fieldIndex;
		public PivotRemoveCalculatedFieldCommand(PivotCache pivotCache, int fieldIndex, IErrorHandler errorHandler)
			: base(pivotCache, errorHandler) {
			this.fieldIndex = fieldIndex;
		}
		protected internal override bool Validate() {
			// A field that is not calculated is rejected with an exception rather than a false
			// result.
			if (!PivotCache.CacheFields[fieldIndex].IsCalculated)
				throw new InvalidOperationException("The specified field is not calculated and can not be deleted.");
			return true;
		}
		protected override void CorrectFormula(IPivotCacheField cacheField) {
			// Each calculated field's formula, including the one being removed, passes through a
			// move visitor built from the removed index before the removal happens.
			if (cacheField.IsCalculated)
				cacheField.UpdateFormula(new PivotSxNameThingMoveVisitor(fieldIndex, DataContext));
		}
		protected override bool ShouldRemoveField(IPivotCacheField cacheField, int fieldIndex) {
			return 	this.fieldIndex == fieldIndex;
		}
	}
}
