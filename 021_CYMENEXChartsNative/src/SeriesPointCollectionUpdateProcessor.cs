/*
 * Base and point-collection processors for collection updates. CollectionUpdateProcessor supplies
 * one AggregatorUpdateAction. It combines AdditionalUpdates (crosshair by default) with
 * measure-unit, selection-reset and animation flags, and subclasses append their own actions after
 * it. The two series point processors set AdditionalUpdates to Empty. They turn single or batch
 * point changes into SeriesPointsCollectionAction instances and report through
 * ICollectionUpdateProcessor whether an insert or remove was seen.
 */
using System.Collections.Generic;
namespace CYMENEX.Charts.Native {
	abstract class CollectionUpdateProcessor<T> : TypedUpdateProcessor<T> where T : CollectionUpdateInfo {
		/// <summary>
		/// Subclasses override this to change the extra flag; returning Empty drops the crosshair
		/// refresh.
		/// </summary>
		protected virtual CommonActionType AdditionalUpdates { get { return CommonActionType.UpdateCrosshair; } }
		protected override IList<IUpdateAction> TypedProcess(T updateInfo) {
			return new IUpdateAction[] {
				new AggregatorUpdateAction(AdditionalUpdates | CommonActionType.UpdateMeasureUnits | CommonActionType.ResetSelectedItems | CommonActionType.AnimateChart),
			};
		}
	}
	class SeriesPointCollectionUpdateProcessor : CollectionUpdateProcessor<SeriesPointCollectionUpdateInfo>, ICollectionUpdateProcessor {
		/// <summary>
		/// These flags are set but never cleared in this class, so once an insert or remove is seen
		/// it is still reported for later updates handled by the same instance.
		/// </summary>
		bool hasInsertUpdates, hasRemoveUpdates;
		protected override CommonActionType AdditionalUpdates { get { return CommonActionType.Empty; } }
		bool ICollectionUpdateProcessor.HasInsertUpdates { get { return hasInsertUpdates; } }
		bool ICollectionUpdateProcessor.HasRemoveUpdates { get { return hasRemoveUpdates; } }
		/// <summary>
		/// Single points are wrapped in one-element lists so the same factory methods serve single
		/// and batch updates.
		/// </summary>
		internal IList<SeriesPointsCollectionAction> GenerateAction(SeriesPointCollectionUpdateInfo updateInfo) {
			IList<SeriesPointsCollectionAction> actions = new List<SeriesPointsCollectionAction>();
			switch(updateInfo.Operation) {
				case ChartCollectionOperation.Reset:
					actions.Add(SeriesPointsCollectionAction.CreateCleanInfo(updateInfo.Series));
					break;
				case ChartCollectionOperation.InsertItem:
					hasInsertUpdates = true;
					actions.Add(SeriesPointsCollectionAction.CreateInsertInfo(updateInfo.Series, new List<IDataPoint> { updateInfo.NewItem }, updateInfo.NewIndex));
					break;
				case ChartCollectionOperation.RemoveItem:
					hasRemoveUpdates = true;
					actions.Add(SeriesPointsCollectionAction.CreateRemoveInfo(updateInfo.Series, new List<IDataPoint> { updateInfo.OldItem }, updateInfo.OldIndex));
					break;
				// A replacement is a remove followed by an insert at OldIndex, and it sets neither
				// the insert nor the remove flag.
				case ChartCollectionOperation.UpdateItem:
					actions.Add(SeriesPointsCollectionAction.CreateRemoveInfo(updateInfo.Series, new List<IDataPoint> { updateInfo.OldItem }, updateInfo.OldIndex));
					actions.Add(SeriesPointsCollectionAction.CreateInsertInfo(updateInfo.Series, new List<IDataPoint> { updateInfo.NewItem }, updateInfo.OldIndex));
					break;
				case ChartCollectionOperation.MoveItem:
					// For move and swap the constructor receives NewIndex before OldIndex.
					actions.Add(new SeriesPointsCollectionAction(updateInfo.Series, updateInfo.NewIndex, updateInfo.OldIndex, CollectionActionType.MoveInCollection));
					break;
				case ChartCollectionOperation.SwapItem:
					actions.Add(new SeriesPointsCollectionAction(updateInfo.Series, updateInfo.NewIndex, updateInfo.OldIndex, CollectionActionType.SwapInCollection));
					break;
			}
			return actions;
		}
		/// <summary>
		/// The base aggregator action comes first, followed by the point collection actions.
		/// </summary>
		protected override IList<IUpdateAction> TypedProcess(SeriesPointCollectionUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			actions.AddRange(GenerateAction(updateInfo));
			return actions;
		}
	}
	class SeriesPointCollectionBatchUpdateProcessor : CollectionUpdateProcessor<SeriesPointCollectionBatchUpdateInfo>, ICollectionUpdateProcessor {
		bool hasInsertUpdates, hasRemoveUpdates;
		protected override CommonActionType AdditionalUpdates { get { return CommonActionType.Empty; } }
		bool ICollectionUpdateProcessor.HasInsertUpdates { get { return hasInsertUpdates; } }
		bool ICollectionUpdateProcessor.HasRemoveUpdates { get { return hasRemoveUpdates; } }
		/// <summary>
		/// Same mapping as the single-point version, but item collections are passed straight
		/// through; move and swap have no case here and yield an empty list.
		/// </summary>
		internal IList<SeriesPointsCollectionAction> GenerateAction(SeriesPointCollectionBatchUpdateInfo updateInfo) {
			IList<SeriesPointsCollectionAction> actions = new List<SeriesPointsCollectionAction>();
			switch(updateInfo.Operation) {
				case ChartCollectionOperation.Reset:
					actions.Add(SeriesPointsCollectionAction.CreateCleanInfo(updateInfo.Series));
					break;
				case ChartCollectionOperation.InsertItem:
					hasInsertUpdates = true;
					actions.Add(SeriesPointsCollectionAction.CreateInsertInfo(updateInfo.Series, updateInfo.NewItem, updateInfo.NewIndex));
					break;
				case ChartCollectionOperation.RemoveItem:
					hasRemoveUpdates = true;
					actions.Add(SeriesPointsCollectionAction.CreateRemoveInfo(updateInfo.Series, updateInfo.OldItem, updateInfo.OldIndex));
					break;
				case ChartCollectionOperation.UpdateItem:
					actions.Add(SeriesPointsCollectionAction.CreateRemoveInfo(updateInfo.Series, updateInfo.OldItem, updateInfo.OldIndex));
					actions.Add(SeriesPointsCollectionAction.CreateInsertInfo(updateInfo.Series, updateInfo.NewItem, updateInfo.OldIndex));
					break;
			}
			return actions;
		}
		protected override IList<IUpdateAction> TypedProcess(SeriesPointCollectionBatchUpdateInfo updateInfo) {
			var actions = new List<IUpdateAction>();
			actions.AddRange(base.TypedProcess(updateInfo));
			actions.AddRange(GenerateAction(updateInfo));
			return actions;
		}
	}
}
