/*
 * Removes one calculated item from a pivot cache, found either by its position in the calculated
 * item list or by the field and shared item references it is defined on. If the item sits on a
 * single field, its shared item is also removed from that cache field. Remaining calculated item
 * references, formulas and pivot item indices above it then shift down by one. If the item spans
 * several fields, related pivot tables are only marked as having an out-of-date calculated cache.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.History;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Pdf.Internal;

namespace CYMENEX.SyvoRia.Model {
	#region PivotRemoveCalculatedItemCommand
	public class PivotRemoveCalculatedItemCommand : PivotCacheErrorHandledCommand {
		readonly List<PivotItemReference> references;
		public PivotRemoveCalculatedItemCommand(PivotCache pivotCache, int fieldIndex, int sharedItemIndex, IErrorHandler errorHandler)
			: this(pivotCache, new List<PivotItemReference>() { new PivotItemReference(fieldIndex, sharedItemIndex) }, errorHandler) {
		}
		/// <summary>
		/// References are derived from the calculated item at that index, and the index itself is
		/// kept so Validate needs no lookup.
		/// </summary>
		public PivotRemoveCalculatedItemCommand(PivotCache pivotCache, int calculatedItemIndex, IErrorHandler errorHandler)
			: this(pivotCache, PivotUpdateCalculatedItemCommand.GetPivotItemReferences(pivotCache, calculatedItemIndex), errorHandler) {
			this.calculatedItemIndex = calculatedItemIndex;
		}
		/// <summary>
		/// -1 means the index is still unknown. With constructor chaining, this initializer runs
		/// before the chained constructor bodies, so the value set by the index constructor is
		/// kept.
		/// </summary>
		int calculatedItemIndex = -1;
		public PivotRemoveCalculatedItemCommand(PivotCache pivotCache, IEnumerable<PivotItemReference> references, IErrorHandler errorHandler)
			: base(errorHandler, pivotCache) {
			this.references = new List<PivotItemReference>(references);
		}
		protected internal override bool Validate() {
			// A single reference means the item is defined on one field, which must not be a
			// calculated or grouped field. Those cases throw rather than going through the error
			// handler.
			if (references.Count == 1) {
				int fieldIndex = references[0].FieldIndex;
				IPivotCacheField field = PivotCache.CacheFields[fieldIndex];
				if (field.IsCalculated)
					Exceptions.ThrowInvalidOperationException("Calculated field has no calculated items.");
				if (field.FieldGroup.Initialized)
					Exceptions.ThrowInvalidOperationException("Grouped field has no calculated items.");
			}
			if (calculatedItemIndex == -1)
				calculatedItemIndex = PivotUpdateCalculatedItemCommand.GetCalculatedItemIndex(PivotCache, references);
			return true;
		}
		protected internal override void ExecuteCore() {
			PivotCache.CalculatedItems.RemoveAt(calculatedItemIndex);
			if (references.Count == 1) {
				PivotItemReference reference = references[0];
				int fieldIndex = reference.FieldIndex;
				int sharedItemIndex = reference.ItemIndex;
				// Other calculated items are re-indexed before the shared item itself is removed
				// from the cache field.
				CorrectSharedItemIndices(fieldIndex, sharedItemIndex);
				HistoryHelper.ApplyHistory(new PivotCacheRemoveSharedItemHistoryItem(DocumentModel, PivotCache.CacheFields[fieldIndex].SharedItems, sharedItemIndex));
				RemoveItemFromAllRelatedPivotTables(fieldIndex, sharedItemIndex);
			}
			else {
				// The predicate returns true only for tables where every referenced field is on
				// some axis.
				PivotCache.NotifyRelatedPivotTables(ErrorHandler, PivotTableOutOfDateState.CalculatedCache,
					x => {
						foreach (PivotItemReference reference in references) {
							if (x.Fields[reference.FieldIndex].Axis == PivotTableAxis.None)
								return false;
						}
						return true;
					}
				);
			}
		}
		void RemoveItemFromAllRelatedPivotTables(int fieldIndex, int sharedItemIndex) {
			foreach (Worksheet sheet in DocumentModel.Sheets) {
				PivotTableCollection tables = sheet.PivotTables;
				foreach (PivotTable table in tables) {
					if (table.Cache == PivotCache) {
						table.BeginTransaction(ErrorHandler);
						try {
							PivotField field = table.Fields[fieldIndex];
							PivotItemCollection items = field.Items;
							int count = items.DataItemsCount;
							// Walking backwards over the data items lets RemoveAt run without
							// skipping. Items pointing at the removed shared item are dropped, and
							// higher ones shift down: with shared item 2 removed, indices 0, 1, 2,
							// 3 become 0, 1, 2.
							for (int j = count - 1; j >= 0; j--) {
								PivotItem item = items[j];
								int currentSharedItemIndex = item.ItemIndex;
								if (currentSharedItemIndex == sharedItemIndex) {
									items.RemoveAt(j);
								}
								else if (currentSharedItemIndex > sharedItemIndex) {
									item.ItemIndex = currentSharedItemIndex - 1;
								}
							}
							// Only a field placed on an axis affects calculated results.
							if (field.Axis != PivotTableAxis.None)
								table.CalculationInfo.InvalidateCalculatedCache();
						}
						finally {
							table.EndTransaction();
						}
					}
				}
			}
		}
		void CorrectSharedItemIndices(int fieldIndex, int sharedItemIndex) {
			for (int calculatedItemIndex = 0; calculatedItemIndex < PivotCache.CalculatedItems.Count; calculatedItemIndex++) {
				PivotCacheCalculatedItem calculatedItem = PivotCache.CalculatedItems[calculatedItemIndex];
				foreach (PivotAreaReference reference in calculatedItem.PivotArea.References) {
					long refIndex = reference.Field.GetValueOrDefault();
					// Only references to the affected field with an index above the removed one
					// need to move down by one.
					if (refIndex == fieldIndex && reference.Field.HasValue) {
						int itemInd = (int)reference.SharedItemsIndex[0];
						if (itemInd > sharedItemIndex) {
							// The single slot is replaced by removing and re-adding, leaving one
							// entry that holds the decreased index.
							reference.SharedItemsIndex.RemoveAt(0);
							reference.SharedItemsIndex.Add(itemInd - 1);
						}
					}
				}
				// Every remaining calculated item's formula is also updated by the visitor, which
				// is given the field and the removed shared item index.
				PivotSxNameThingItemMoveVisitor visitor = new PivotSxNameThingItemMoveVisitor(fieldIndex, sharedItemIndex, this.DataContext);
				calculatedItem.UpdateFormula(visitor);
			}
		}
	}
	#endregion
}
