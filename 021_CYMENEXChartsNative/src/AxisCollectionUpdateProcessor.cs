/*
 * Turns axis collection changes into update actions. Each processor first takes the base
 * CollectionUpdateProcessor actions, then adds one group action per affected axis. The single-item
 * processor puts its new and old axis in a list. The batch processor passes its new item
 * collection and then its old one, with the same operation.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native { 
	class AxisCollectionBatchUpdateProcessor : AxisCollectionUpdateProcessorBase<AxisCollectionBatchUpdateInfo> {
		protected override IList<IUpdateAction> TypedProcess(AxisCollectionBatchUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			actions.AddRange(UpdateAxesCollection(updateInfo.NewItem, updateInfo.Operation));
			// Old items are processed with the same operation as the new ones; with no old item,
			// only the new axes are handled.
			if(updateInfo.OldItem != null)
				actions.AddRange(UpdateAxesCollection(updateInfo.OldItem, updateInfo.Operation));
			return actions;
		}
	}
	class AxisCollectionUpdateProcessor : AxisCollectionUpdateProcessorBase<AxisCollectionUpdateInfo> {
		protected override IList<IUpdateAction> TypedProcess(AxisCollectionUpdateInfo updateInfo) {
			var axesList = new List<IAxisData> { updateInfo.NewItem };
			if(updateInfo.OldItem != null)
				axesList.Add(updateInfo.OldItem);
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			actions.AddRange(UpdateAxesCollection(axesList, updateInfo.Operation));
			return actions;
		}
	}
	abstract class AxisCollectionUpdateProcessorBase<T> : CollectionUpdateProcessor<T> where T : CollectionUpdateInfo {
		/// <summary>
		/// Reset, InsertItem and RemoveItem map to clean, insert and remove group actions; any
		/// other operation, such as UpdateItem, yields null and so no axis action.
		/// </summary>
		IUpdateAction UpdateAxis(IAxisData axis, ChartCollectionOperation operation) {
			switch(operation) { 
				case ChartCollectionOperation.Reset:
					return new UpdateGroupAction(axis, CollectionActionType.CleanCollection);
				case ChartCollectionOperation.InsertItem:
					return new UpdateGroupAction(axis, CollectionActionType.InsertInCollection);
				case ChartCollectionOperation.RemoveItem:
					return new UpdateGroupAction(axis, CollectionActionType.RemoveFromCollection);
				default:
					return null;
			}
		}
		/// <summary>
		/// Null actions are dropped, so an unmapped operation gives an empty list rather than null
		/// entries.
		/// </summary>
		protected IList<IUpdateAction> UpdateAxesCollection(IEnumerable<IAxisData> axesList, ChartCollectionOperation operation) {
			var actions = new List<IUpdateAction>();
			foreach(var axis in axesList) {
				var action = UpdateAxis(axis, operation);
				if(action != null)
					actions.Add(action);
			}
			return actions;
		}
	}
}
