/*
 * Turns series collection changes into SeriesCollectionAction objects, placed after the base
 * actions. Both processors set AdditionalUpdates to Empty, so the base aggregator action has no
 * crosshair flag. The single-item processor maps each operation. The batch processor accepts only
 * insert and remove and throws for anything else.
 */
using System.Collections.Generic;
using System;
namespace CYMENEX.Charts.Native {
	class SeriesCollectionBatchUpdateProcessor : CollectionUpdateProcessor<SeriesCollectionBatchUpdateInfo> {
		protected override CommonActionType AdditionalUpdates { get { return CommonActionType.Empty; } }
		protected override IList<IUpdateAction> TypedProcess(SeriesCollectionBatchUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			switch(updateInfo.Operation) {
				case ChartCollectionOperation.InsertItem:
					// Batch inserts get consecutive indices: with NewIndex 3 and two items, they
					// go to 3 and 4.
					int i = 0;
					foreach(var item in updateInfo.NewItem)
						actions.Add(new SeriesCollectionAction(updateInfo.NewIndex + i++, item, CollectionActionType.InsertInCollection));
					break;
				case ChartCollectionOperation.RemoveItem:
					// A remove with a negative OldIndex or no old items adds nothing beyond the
					// base actions.
					if(updateInfo.OldIndex >= 0 && updateInfo.OldItem != null) {
						foreach(var item in updateInfo.OldItem)
							actions.Add(new SeriesCollectionAction(item, CollectionActionType.RemoveFromCollection));
					}
					break;
				default:
					// Reset, UpdateItem, MoveItem and SwapItem on a batch raise
					// NotSupportedException, and the partly built list is discarded.
					throw new NotSupportedException("The batch " + updateInfo.Operation + " operation doesn't supported");
			}
			return actions;
		}
	}
    class SeriesCollectionUpdateProcessor : CollectionUpdateProcessor<SeriesCollectionUpdateInfo> {
		protected override CommonActionType AdditionalUpdates { get { return CommonActionType.Empty; } }
		protected override IList<IUpdateAction> TypedProcess(SeriesCollectionUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			// An operation without a case here adds only the base actions.
			switch(updateInfo.Operation) {
				case ChartCollectionOperation.Reset:
					actions.Add(new SeriesCollectionAction(CollectionActionType.CleanCollection));
					break;
				case ChartCollectionOperation.InsertItem:
					actions.Add(new SeriesCollectionAction(updateInfo.NewIndex, updateInfo.NewItem, CollectionActionType.InsertInCollection));
					break;
				case ChartCollectionOperation.RemoveItem:
					actions.Add(new SeriesCollectionAction(updateInfo.OldItem, CollectionActionType.RemoveFromCollection));
					break;
				case ChartCollectionOperation.UpdateItem:
					// A replacement is a remove of the old series followed by an insert of the new
					// one at the old index.
					actions.Add(new SeriesCollectionAction(updateInfo.OldItem, CollectionActionType.RemoveFromCollection));
					actions.Add(new SeriesCollectionAction(updateInfo.OldIndex, updateInfo.NewItem, CollectionActionType.InsertInCollection));
					break;
				case ChartCollectionOperation.MoveItem:
					actions.Add(new SeriesCollectionAction(updateInfo.OldIndex, updateInfo.NewIndex, CollectionActionType.MoveInCollection));
					break;
				case ChartCollectionOperation.SwapItem:
					actions.Add(new SeriesCollectionAction(updateInfo.OldIndex, updateInfo.NewIndex, CollectionActionType.SwapInCollection));
					break;
			}
			return actions;
		}
	}
}
