/*
 * Replaces the expression of an existing calculated item in a pivot cache. One way to locate the
 * item is by its index in the cache's calculated items, whose area references become item
 * references. The other is to match the given references against every calculated item when the
 * command executes. After the expression is set, the base notifies pivot tables sharing the cache.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region PivotUpdateCalculatedItemCommand
	public class PivotUpdateCalculatedItemCommand : PivotCalculatedItemCommandBase {
		/// <summary>
		/// -1 means the index is not known yet; ExecuteCore then looks the item up from References.
		/// </summary>
		int calculatedItemIndex = -1;
		public PivotUpdateCalculatedItemCommand(PivotTable table, int fieldIndex, int sharedItemIndex, string formula, IErrorHandler errorHandler)
			: base(table, fieldIndex, sharedItemIndex, formula, errorHandler) {
		}
		public PivotUpdateCalculatedItemCommand(PivotTable table, int fieldIndex, int sharedItemIndex, ParsedExpression expression, IErrorHandler errorHandler)
			: base(table, fieldIndex, sharedItemIndex, expression, errorHandler) {
		}
		public PivotUpdateCalculatedItemCommand(PivotTable table, int calculatedItemIndex, string formula, IErrorHandler errorHandler)
			: base(table, GetPivotItemReferences(table.Cache, calculatedItemIndex), formula, errorHandler) {
			this.calculatedItemIndex = calculatedItemIndex;
		}
		public PivotUpdateCalculatedItemCommand(PivotTable table, int calculatedItemIndex, ParsedExpression expression, IErrorHandler errorHandler)
			: base(table, GetPivotItemReferences(table.Cache, calculatedItemIndex), expression, errorHandler) {
			this.calculatedItemIndex = calculatedItemIndex;
		}
		public PivotUpdateCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, string formula, IErrorHandler errorHandler)
			: base(table, references, formula, errorHandler) {
		}
		public PivotUpdateCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, ParsedExpression expression, IErrorHandler errorHandler)
			: base(table, references, expression, errorHandler) {
		}

		/// <summary>
		/// This is an iterator, so the range check and reads run when the base constructor copies
		/// the sequence into its list. Each area reference yields its field and first shared item
		/// index.
		/// </summary>
		public static IEnumerable<PivotItemReference> GetPivotItemReferences(PivotCache cache, int calculatedItemIndex) {
			ValueChecker.CheckValue(calculatedItemIndex, 0, cache.CalculatedItems.Count - 1);
			foreach (PivotAreaReference reference in cache.CalculatedItems[calculatedItemIndex].PivotArea.References)
				yield return new PivotItemReference((int)reference.Field.Value, (int)reference.SharedItemsIndex[0]);
		}
		/// <summary>
		/// Calculated and grouped fields cannot hold calculated items, so reaching either hook
		/// raises an exception.
		/// </summary>
		protected override bool ValidateCalculatedField() {
			Exceptions.ThrowInvalidOperationException("Calculated field has no calculated items.");
			return false;
		}
		protected override bool ValidateGroupedField() {
			Exceptions.ThrowInvalidOperationException("Grouped field has no calculated items.");
			return false;
		}
		protected internal override void ExecuteCore() {
			if (calculatedItemIndex < 0)
				calculatedItemIndex = GetCalculatedItemIndex(PivotTable.Cache, References);
			PivotCacheCalculatedItem calculatedItem = PivotTable.Cache.CalculatedItems[calculatedItemIndex];
			calculatedItem.Expression = Expression;
			base.ExecuteCore();
		}
		/// <summary>
		/// Returns the first calculated item that has exactly one area reference, on fieldIndex,
		/// whose first shared item index equals itemIndex.
		/// </summary>
		public static int GetCalculatedItemIndex(PivotCache cache, int fieldIndex, int itemIndex) {
			for (int i = 0; i < cache.CalculatedItems.Count; i++) {
				PivotCacheCalculatedItem calculatedItem = cache.CalculatedItems[i];
				if (calculatedItem.PivotArea.References.Count != 1)
					continue;
				PivotAreaReference reference = calculatedItem.PivotArea.References[0];
				if (reference.Field == fieldIndex && reference.SharedItemsIndex[0] == itemIndex)
					return i;
			}
			Exceptions.ThrowInvalidOperationException("Cannot find calculated item.");
			return -1;
		}
		/// <summary>
		/// Matches by count and membership, ignoring order. References (1, 4) and (3, 0) match an
		/// item whose area references are (3, 0) then (1, 4). Each area reference is compared by
		/// its first shared item index only.
		/// </summary>
		public static int GetCalculatedItemIndex(PivotCache cache, List<PivotItemReference> references) {
			for (int i = 0; i < cache.CalculatedItems.Count; i++) {
				PivotCacheCalculatedItem calculatedItem = cache.CalculatedItems[i];
				PivotAreaReferenceCollection calcItemReferences = calculatedItem.PivotArea.References;
				if (calcItemReferences.Count != references.Count)
					continue;
				int j;
				for (j = 0; j < calcItemReferences.Count; ++j) {
					PivotAreaReference reference = calcItemReferences[j];
					if (references.FindIndex((x) => x.FieldIndex == reference.Field && x.ItemIndex == reference.SharedItemsIndex[0]) < 0)
						break;
				}
				if (j == calcItemReferences.Count)
					return i;
			}
			Exceptions.ThrowInvalidOperationException("Cannot find calculated item.");
			return -1;
		}
	}
	#endregion
}
