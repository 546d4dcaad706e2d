/*
 * Moves one calculated item within the cache's calculated item list by a signed offset, clamped to
 * the list bounds. It then invalidates the calculated cache of every pivot table that uses this
 * cache.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Model.History;
using System;
namespace CYMENEX.SyvoRia.Model {
	#region PivotMoveCalculatedItemCommand
	public class PivotMoveCalculatedItemCommand : PivotCacheErrorHandledCommand {
		readonly int offset;
		readonly int calculatedItemIndex;
		public PivotMoveCalculatedItemCommand(PivotCache cache, int calculatedItemIndex, int offset, IErrorHandler errorHandler)
			: base(errorHandler, cache) {
			ValueChecker.CheckValue(calculatedItemIndex, 0, cache.CalculatedItems.Count);
			this.offset = offset;
			this.calculatedItemIndex = calculatedItemIndex;
		}
		protected internal override void ExecuteCore() {
			PivotCacheCalculatedItemCollection items = PivotCache.CalculatedItems;
			int newIndex = calculatedItemIndex + offset;
			// The target is clamped: with 5 items, index 3 and offset 4 give 7, which becomes 4,
			// and offset -10 gives 0.
			if (newIndex < 0)
				newIndex = 0;
			else if (newIndex >= items.Count)
				newIndex = items.Count - 1;
			// A move that lands on the same index changes nothing and skips the notification.
			if (newIndex != calculatedItemIndex) {
				items.Move(calculatedItemIndex, newIndex);
				NotifyRelatedPivotTables();
			}
		}
		void NotifyRelatedPivotTables() {
			foreach (Worksheet sheet in DocumentModel.Sheets) {
				PivotTableCollection tables = sheet.PivotTables;
				foreach (PivotTable table in tables) {
					if (table.Cache == PivotCache) {
						// Each table's invalidation runs in its own transaction, and finally
						// ensures EndTransaction runs even if invalidation throws.
						table.BeginTransaction(ErrorHandler);
						try {
							table.CalculationInfo.InvalidateCalculatedCache();
						}
						finally {
							table.EndTransaction();
						}
					}
				}
			}
		}
	}
	#endregion
}
