/*
 * Subscription-based event hub: each method takes a handler for one event-args interface and
 * returns a Subscription. The events cover property discovery, adorners and mouse feedback, editor
 * showing, item changes, document and image loading, hiding and showing subordinates, connection
 * changes, cloning, adding, deleting, connection-point queries, moving, and bounds changes.
 */
using System;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramEvents {
		Subscription SubscribeCustomGetSerializableItemProperties(Action<IDiagramCustomGetSerializableItemPropertiesEventArgs> handler);
		Subscription SubscribeCustomGetEditableItemProperties(Action<IDiagramCustomGetEditableItemPropertiesEventArgs> handler);
		Subscription SubscribeCustomGetEditableItemPropertiesCacheKey(Action<IDiagramCustomGetEditableItemPropertiesCacheKeyEventArgs> handler);
		Subscription SubscribeCustomItemAdorners(Action<IDiagramCustomItemAdornersEventArgs> handler);
		Subscription SubscribeCustomMouseMoveFeedback(Action<IDiagramCustomMouseMoveFeedbackEventArgs> handler);
		Subscription SubscribeContainerShowHeaderChanged(Action<IDiagramContainerShowHeaderChangedEventArgs> handler);
		Subscription SubscribeShowingEditor(Action<IDiagramShowingEditorEventArgs> handler);
		Subscription SubscribeItemsChanged(Action<IDiagramItemsChangedEventArgs> handler);
		Subscription SubscribeHasChangesChangedInternal(Action<IDiagramHasChangesChangedInternalEventArgs> handler);
		Subscription SubscribeDocumentLoaded(Action<IDiagramDocumentLoadedEventArgs> handler);
		Subscription SubscribeCustomLoadImage(Action<IDiagramCustomLoadImageEventArgs> handler);
		Subscription SubscribeCustomGetCollapseButtonState(Action<IDiagramCustomGetCollapseButtonStateEventArgs> handler);
		/// <summary>
		/// Hiding and Showing args expose a settable RecreateSubordinatesCollection flag; Hidden
		/// and Shown args only report the item and its subordinates.
		/// </summary>
		Subscription SubscribeSubordinatesHiding(Action<IDiagramSubordinatesHidingEventArgs> handler);
		Subscription SubscribeSubordinatesHiddenInternal(Action<IDiagramSubordinatesHiddenInternalEventArgs> handler);
		Subscription SubscribeSubordinatesShowingInternal(Action<IDiagramSubordinatesShowingInternalEventArgs> handler);
		Subscription SubscribeSubordinatesShownInternal(Action<IDiagramSubordinatesShownInternalEventArgs> handler);
		/// <summary>
		/// The Changing args carry a Cancel flag, while the Changed args report the same fields
		/// without it.
		/// </summary>
		Subscription SubscribeConnectionChangedInternal(Action<IDiagramConnectionChangedInternalEventArgs> handler);
		Subscription SubscribeConnectionChangingInternal(Action<IDiagramConnectionChangingInternalEventArgs> handler);
		/// <summary>
		/// BeforeCloneItems, CloneItem and AfterCloneItems together cover a clone operation;
		/// CloneItem handlers may attach Store and Restore callbacks.
		/// </summary>
		Subscription SubscribeBeforeCloneItems(Action<IDiagramBeforeCloneItemsEventArgs> handler);
		Subscription SubscribeCloneItem(Action<IDiagramCloneItemEventArgs> handler);
		Subscription SubscribeAfterCloneItems(Action<IDiagramAfterCloneItemsEventArgs> handler);
		Subscription SubscribeBeforeAddItems(Action<IDiagramBeforeAddItemsEventArgs> handler);
		Subscription SubscribeItemsDeletingInternal(Action<IDiagramItemsDeletingInternalEventArgs> handler);
		Subscription SubscribeAddingNewItem(Action<IDiagramAddingNewItemEventArgs> handler);
		Subscription SubscribeQueryConnectionPointsInternal(Action<IDiagramQueryConnectionPointsInternalEventArgs> handler);
		Subscription SubscribeConnectorRelationsRestored(Action<IDiagramConnectorRelationsRestoredEventArgs> handler);
		Subscription SubscribeItemsMovingInternal(Action<IDiagramItemsMovingInternalEventArgs> handler);
		Subscription SubscribeItemBoundsChangedInternal(Action<IDiagramItemBoundsChangedInternalEventArgs> handler);
	}
}
