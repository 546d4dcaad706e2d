/*
 * Adapts a WinForms items control to the dialog core's item-view interface. The constructor gets a
 * window presenter provider from the factory and passes it to a drag-drop handler that finds the
 * item under the cursor through the subclass's CalcHitItem. It also builds a context-menu paint
 * provider from the subclass's look-and-feel. Events are kept in the inherited Events list, and
 * the protected Raise methods turn WinForms arguments into the core's native argument types before
 * calling handlers. DPI scale comes from a non-public ScaleDPI property and ScaleDpiChanged event
 * found by reflection, so InitializeControl must have run before SubscribeEvents,
 * UnsubscribeEvents or ScaleFactor on a created handle use them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using CYMENEX.XtraDialogs.Base;
using CYMENEX.Dialogs.Core.Base;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.DragDrop;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraDialogs.FileExplorerExtensions;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.XtraDialogs.Base.DragDrop;
using CYMENEX.XtraDialogs.IconsExtender;
using CYMENEX.Utils.Collections;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.DataModel;
using InternalUtils = CYMENEX.Utils.Internal.Utils;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;
using CYMENEX.Dialogs.Shell.Services;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraDialogs.Adapters {
	public abstract class BaseItemsViewAdapter<TControl> : BaseAdapter<TControl>, IBaseItemsViewAdapter where TControl : Control {
		/// <summary>
		/// Each key is a distinct object whose identity stores and finds one event's delegate in
		/// Events; the three view events use keys from BaseViewWrapper instead.
		/// </summary>
		static readonly object queryItemImageEntryEventKey = new object();
		static readonly object mouseUpEventKey = new object();
		static readonly object mouseCaptureChangedEventKey = new object();
		static readonly object mouseDownEventKey = new object();
		static readonly object mouseDoubleClickEventKey = new object();
		static readonly object keyDownEventKey = new object();
		static readonly object requestRenameEventKey = new object();
		static readonly object doDragDropEventKey = new object();
		static readonly object selectedItemsChangedEventKey = new object();
		static readonly object focusedItemChangedEventKey = new object();
		static readonly object queryItemDataEventKey = new object();
		static readonly object queryCompareItemsResultEventKey = new object();
		static readonly object startSortingEventKey = new object();
		static readonly object endSortingEventKey = new object();
		static readonly object queryShowMenuEventKey = new object();
		static readonly object queryFilterItemEventKey = new object();
		static readonly object scaleFactorChangedEventKey = new object();

		/// <summary>
		/// One handler is created per adapter, returned by every CreateDragDropHandler call and
		/// disposed in DisposeCore.
		/// </summary>
		readonly ControlDragDropHandler<TControl> dragDropHandler;
		readonly IContextMenuPaintProvider contextMenuPaintProvider;
		readonly IWindowPresenterProviderStrategy strategy;

		/// <summary>
		/// Set by InitializeControl through reflection, and set back to null by DisposeCore; until
		/// then or after that, code that reads them fails.
		/// </summary>
		PropertyInfo scaleDPIHelperPropertyInfo;
		EventInfo scaleDpiChangedEventInfo;

		/// <summary>
		/// Backing fields for FocusedItem and SelectedItems; both stay null until a subclass
		/// assigns the properties.
		/// </summary>
		object focusedItemCore;
		IEnumerable<object> selectedItemsCore;
		string typeName;
		/// <summary>
		/// The strategy has to exist before the drag-drop handler, which takes its provider.
		/// GetLookAndFeel is abstract and is called here, so an override runs before the subclass
		/// constructor body and must not depend on fields that body sets.
		/// </summary>
		protected BaseItemsViewAdapter(TControl control) : base(control) {
			strategy = WindowPresenterProviderStrategyFactory.Create(control);
			dragDropHandler = new ControlDragDropHandler<TControl>(control, strategy.Provider, CalcHitItem);
			contextMenuPaintProvider = new ContextMenuPaintProvider(GetLookAndFeel());
			typeName = Control.GetType().Name;
		}
		/// <summary>
		/// Uses the global ScaleUtils factor when the handle does not exist yet or when the
		/// control's helper is ScaleHelper.NoScale, and the control's own helper factor otherwise.
		/// </summary>
		public SizeF ScaleFactor {
			get {
				if(!Control.IsHandleCreated) {
					return ScaleUtils.ScaleFactor;
				}
				// Reads the non-public property by reflection; the cast throws if the value is not
				// a ScaleHelper.
				ScaleHelper helper = (ScaleHelper)scaleDPIHelperPropertyInfo.GetValue(Control);
				if(helper == ScaleHelper.NoScale) {
					return ScaleUtils.ScaleFactor;
				}
				else {
					return helper.ScaleFactor;
				}
			}
		}
		/// <summary>
		/// Both lookups search non-public instance members by name on the runtime type, so each
		/// returns null when that type does not declare the member.
		/// </summary>
		protected override void InitializeControl() {
			Type type = (Control).GetType();
			scaleDPIHelperPropertyInfo = type.GetProperty("ScaleDPI", BindingFlags.NonPublic | BindingFlags.Instance);
			scaleDpiChangedEventInfo = type.GetEvent("ScaleDpiChanged", BindingFlags.NonPublic | BindingFlags.Instance);
		}
		protected override void SubscribeEvents() {
			base.SubscribeEvents();
			// Because the event is non-public, the handler is attached by calling its add accessor
			// through reflection; the array holds that accessor's one delegate argument.
			scaleDpiChangedEventInfo.AddMethod.Invoke(Control, new EventHandler[]{ OnScaleDpiChanged});
		}
		protected override void UnsubscribeEvents() {
			// Detaches with the same handler method before base cleanup, in the reverse order of
			// SubscribeEvents.
			scaleDpiChangedEventInfo.RemoveMethod.Invoke(Control, new EventHandler[] { OnScaleDpiChanged });
			base.UnsubscribeEvents();
		}
		/// <summary>
		/// Passes a DPI change on as ScaleFactorChanged, so listeners can read ScaleFactor again.
		/// </summary>
		void OnScaleDpiChanged(object sender, EventArgs args) {
			RaiseScaleFactorChanged();
		}
		#region IFileExplorerExtensionsAdapter
		public IWindowPresenterProvider WindowPresenterProvider { get { return strategy.Provider; } }
		/// <summary>
		/// Focuses the item first, then returns the result of the subclass's parameterless
		/// ProcessRename.
		/// </summary>
		public bool ProcessRename(object item) {
			FocusItem(item);
			return ProcessRename();
		}
		/// <summary>
		/// Invalidates the whole control instead of one item, so images are requested again when
		/// the control is next painted.
		/// </summary>
		public void UpdateItemImage(object item) {
			UpdateItemImageCore();
		}
		void UpdateItemImageCore() {
			if(CanInvalidate) {
				Control.Invalidate();
			}
		}
		void InvalidateControl() {
			if(CanInvalidate) {
				Control.Invalidate();
			}
		}
		/// <summary>
		/// Invalidation is skipped while the control is disposing or disposed, or has no handle
		/// yet.
		/// </summary>
		bool CanInvalidate { get { return !Control.IsDisposed && !Control.Disposing && Control.IsHandleCreated; } }
		protected Size IconSize { get; private set; }
		/// <summary>
		/// The explicit conversion turns the platform SIZE into a System.Drawing.Size. That value
		/// is also the size DrawDataItemImage requests, and subclasses react through
		/// OnIconSizeChanged.
		/// </summary>
		public void UpdateIconSize(SIZE iconSize) {
			IconSize = (Size)iconSize;
			OnIconSizeChanged();
		}
		protected virtual void OnIconSizeChanged() {
		}
		#endregion IFileExplorerExtensionsAdapter
		#region Events
		public event EventHandler<QueryItemImageEntryEventArgs> QueryItemImageEntry {
			add { Events.AddHandler(queryItemImageEntryEventKey, value); }
			remove { Events.RemoveHandler(queryItemImageEntryEventKey, value); }
		}
		public event EventHandler MouseCaptureChanged {
			add { Events.AddHandler(mouseCaptureChangedEventKey, value); }
			remove { Events.RemoveHandler(mouseCaptureChangedEventKey, value); }
		}
		public event EventHandler<NativeMouseEventArgs> MouseDown {
			add { Events.AddHandler(mouseDownEventKey, value); }
			remove { Events.RemoveHandler(mouseDownEventKey, value); }
		}
		public event EventHandler<NativeMouseEventArgs> MouseUp {
			add { Events.AddHandler(mouseUpEventKey, value); }
			remove { Events.RemoveHandler(mouseUpEventKey, value); }
		}
		public event EventHandler<NativeMouseEventArgs> MouseDoubleClick {
			add { Events.AddHandler(mouseDoubleClickEventKey, value); }
			remove { Events.RemoveHandler(mouseDoubleClickEventKey, value); }
		}
		public event EventHandler<NativeKeyEventArgs> KeyDown {
			add { Events.AddHandler(keyDownEventKey, value); }
			remove { Events.RemoveHandler(keyDownEventKey, value); }
		}
		public event EventHandler<ItemRenamedEventArgs> RequestRename {
			add { Events.AddHandler(requestRenameEventKey, value); }
			remove { Events.RemoveHandler(requestRenameEventKey, value); }
		}
		public event EventHandler<DoDragDropEventArgs> DoDragDrop {
			add { Events.AddHandler(doDragDropEventKey, value); }
			remove { Events.RemoveHandler(doDragDropEventKey, value); }
		}
		public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged {
			add { Events.AddHandler(selectedItemsChangedEventKey, value); }
			remove { Events.RemoveHandler(selectedItemsChangedEventKey, value); }
		}
		public event EventHandler<FocusedItemChangedEventArgs> FocusedItemChanged {
			add { Events.AddHandler(focusedItemChangedEventKey, value); }
			remove { Events.RemoveHandler(focusedItemChangedEventKey, value); }
		}
		public event EventHandler<QueryItemDataEventArgs> QueryItemData {
			add { Events.AddHandler(queryItemDataEventKey, value); }
			remove { Events.RemoveHandler(queryItemDataEventKey, value); }
		}
		public event EventHandler<QueryCompareItemsResultEventArgs> QueryCompareItemsResult {
			add { Events.AddHandler(queryCompareItemsResultEventKey, value); }
			remove { Events.RemoveHandler(queryCompareItemsResultEventKey, value); }
		}
		public event EventHandler<StartSortingEventArgs> StartSorting {
			add { Events.AddHandler(startSortingEventKey, value); }
			remove { Events.RemoveHandler(startSortingEventKey, value); }
		}
		public event EventHandler EndSorting {
			add { Events.AddHandler(endSortingEventKey, value); }
			remove { Events.RemoveHandler(endSortingEventKey, value); }
		}
		public event EventHandler<QueryShowMenuEventArgs> QueryShowMenu {
			add { Events.AddHandler(queryShowMenuEventKey, value); }
			remove { Events.RemoveHandler(queryShowMenuEventKey, value); }
		}
		/// <summary>
		/// These three events use keys owned by BaseViewWrapper rather than this class's statics,
		/// and the matching Raise methods read the same keys.
		/// </summary>
		public event EventHandler<QueryViewEventArgs> QueryView {
			add { Events.AddHandler(BaseViewWrapper.queryViewEventKey, value); }
			remove { Events.RemoveHandler(BaseViewWrapper.queryViewEventKey, value); }
		}
		public event EventHandler<ViewEventArgs> InitializeView {
			add { Events.AddHandler(BaseViewWrapper.initializeViewEventKey, value); }
			remove { Events.RemoveHandler(BaseViewWrapper.initializeViewEventKey, value); }
		}
		public event EventHandler<ViewEventArgs> ReleaseView {
			add { Events.AddHandler(BaseViewWrapper.releaseViewEventKey, value); }
			remove { Events.RemoveHandler(BaseViewWrapper.releaseViewEventKey, value); }
		}
		public event EventHandler<QueryFilterItem> QueryFilterItem {
			add { Events.AddHandler(queryFilterItemEventKey, value); }
			remove { Events.RemoveHandler(queryFilterItemEventKey, value); }
		}
		public event EventHandler ScaleFactorChanged {
			add { Events.AddHandler(scaleFactorChangedEventKey, value); }
			remove { Events.RemoveHandler(scaleFactorChangedEventKey, value); }
		}
		/// <summary>
		/// Calls handlers from the last subscribed to the first and stops as soon as one sets
		/// ImageEntry. For example, if A and then B subscribed, B runs first; if B supplies an
		/// image, A is never called.
		/// </summary>
		protected void RaiseQueryItemImageEntry(QueryItemImageEntryEventArgs args) {
			EventHandler<QueryItemImageEntryEventArgs> queryItemImageEntryEvent = Events[queryItemImageEntryEventKey] as EventHandler<QueryItemImageEntryEventArgs>;
			if(queryItemImageEntryEvent != null) {
				var invocList = queryItemImageEntryEvent.GetInvocationList();
				for(int i = invocList.Length - 1; i >= 0; --i) {
					((EventHandler<QueryItemImageEntryEventArgs>)invocList[i])(this, args);
					if(args.ImageEntry != null) return;
				}
			}
		}
		/// <summary>
		/// With no subscribers the lookup is null and the null-conditional call does nothing.
		/// </summary>
		protected void RaiseMouseCaptureChanged() {
			((EventHandler)Events[mouseCaptureChangedEventKey])?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Only the mouse button is carried into the native arguments; position, click count and
		/// wheel delta are dropped.
		/// </summary>
		protected void RaiseMouseDown(MouseEventArgs args) {
			((EventHandler<NativeMouseEventArgs>)Events[mouseDownEventKey])?.Invoke(this, ConvertNativeMouseEventArgs(args));
		}
		protected void RaiseMouseUp(MouseEventArgs args) {
			((EventHandler<NativeMouseEventArgs>)Events[mouseUpEventKey])?.Invoke(this, ConvertNativeMouseEventArgs(args));
		}
		protected void RaiseMouseDoubleClick(MouseEventArgs args) {
			((EventHandler<NativeMouseEventArgs>)Events[mouseDoubleClickEventKey])?.Invoke(this, ConvertNativeMouseEventArgs(args));
		}
		/// <summary>
		/// A handler that sets Handled on the converted native arguments marks the WinForms
		/// arguments handled too. The return value is that Handled flag.
		/// </summary>
		protected bool RaiseKeyDown(KeyEventArgs args) {
			EventHandler<NativeKeyEventArgs> keyDown = Events[keyDownEventKey] as EventHandler<NativeKeyEventArgs>;
			NativeKeyEventArgs eventArgs = ConvertToNativeKeyEventArgs(args);
			keyDown?.Invoke(this, eventArgs);
			// Only a true result is copied back, so a Handled flag the caller had already set is
			// never cleared.
			if(eventArgs.Handled)
				args.Handled = true;
			return eventArgs.Handled;
		}
		protected void RaiseRequestRename(ItemRenamedEventArgs args) {
			((EventHandler<ItemRenamedEventArgs>)Events[requestRenameEventKey])?.Invoke(this, args);
		}
		protected void RaiseDoDragDropInternal(DoDragDropEventArgs args) {
			((EventHandler<DoDragDropEventArgs>)Events[doDragDropEventKey])?.Invoke(this, args);
		}
		protected void RaiseDoDragDrop(DragDropEffects effects, IEnumerable<object> items) {
			// The mouse position is read when this is raised, not taken from an event, and the
			// WinForms effects are mapped to shell effects.
			RaiseDoDragDropInternal(new DoDragDropEventArgs(strategy.Provider, KeyboardAndMouseHelper.GetMousePosition(), DragAndDropHelper.ConvertToShellEffects(effects), items));
		}
		protected void RaiseSelectedItemsChanged(IEnumerable<object> selectedItems) {
			((EventHandler<SelectedItemsChangedEventArgs>)Events[selectedItemsChangedEventKey])?.Invoke(this, new SelectedItemsChangedEventArgs(selectedItems));
		}
		protected void RaiseFocusedItemChanged(object focusedItem) {
			((EventHandler<FocusedItemChangedEventArgs>)Events[focusedItemChangedEventKey])?.Invoke(this, new FocusedItemChangedEventArgs(focusedItem));
		}
		protected void RaiseQueryItemData(QueryItemDataEventArgs args) {
			((EventHandler<QueryItemDataEventArgs>)Events[queryItemDataEventKey])?.Invoke(this, args);
		}
		protected void RaiseQueryCompareItemsResult(QueryCompareItemsResultEventArgs args) {
			((EventHandler<QueryCompareItemsResultEventArgs>)Events[queryCompareItemsResultEventKey])?.Invoke(this, args);
		}
		protected void RaiseStartSorting(StartSortingEventArgs e) {
			((EventHandler<StartSortingEventArgs>)Events[startSortingEventKey])?.Invoke(this, e);
		}
		protected void RaiseEndSorting() {
			((EventHandler)Events[endSortingEventKey])?.Invoke(this, EventArgs.Empty);
		}
		protected void RaiseQueryShowMenu(QueryShowMenuEventArgs args) {
			((EventHandler<QueryShowMenuEventArgs>)Events[queryShowMenuEventKey])?.Invoke(this, args);
		}
		protected void RaiseQueryView(QueryViewEventArgs args) {
			((EventHandler<QueryViewEventArgs>)Events[BaseViewWrapper.queryViewEventKey])?.Invoke(this, args);
		}
		protected void RaiseInitializeView(ViewEventArgs args) {
			((EventHandler<ViewEventArgs>)Events[BaseViewWrapper.initializeViewEventKey])?.Invoke(this, args);
		}
		protected void RaiseReleaseView(ViewEventArgs args) {
			((EventHandler<ViewEventArgs>)Events[BaseViewWrapper.releaseViewEventKey])?.Invoke(this, args);
		}
		protected void RaiseQueryFilterItem(QueryFilterItem args) {
			((EventHandler<QueryFilterItem>)Events[queryFilterItemEventKey])?.Invoke(this, args);
		}
		void RaiseScaleFactorChanged() {
			((EventHandler)Events[scaleFactorChangedEventKey])?.Invoke(this, EventArgs.Empty);
		}
		#endregion Events
		#region Properties
		public object FocusedItem {
			get {
				return focusedItemCore;
			}
			// Raises FocusedItemChanged on every assignment, even when the new value equals the
			// current one.
			protected set {
				focusedItemCore = value;
				RaiseFocusedItemChanged(value);
			}
		}
		public IEnumerable<object> SelectedItems {
			get {
				return selectedItemsCore;
			}
			// Raises SelectedItemsChanged on every assignment and passes the same enumerable
			// reference to listeners.
			protected set {
				selectedItemsCore = value;
				RaiseSelectedItemsChanged(value);
			}
		}
		#endregion Properties
		#region Drawing
		protected void DrawDataItemImage(object item, GraphicsCache cache, Rectangle bounds) {
			// A null item draws nothing and raises no query. Otherwise the request carries the
			// current IconSize and the reply's IsHidden flag.
			if(item != null) {
				QueryItemImageEntryEventArgs args = new QueryItemImageEntryEventArgs(item, (SIZE)IconSize);
				RaiseQueryItemImageEntry(args);
				DrawDataItemCore(cache, bounds, args.ImageEntry, args.IsHidden);
			}
		}
		/// <summary>
		/// Matrix33 scales alpha, so hidden items are drawn at 60% opacity and others at full
		/// opacity.
		/// </summary>
		ColorMatrix transparentImageColorMatrix = new ColorMatrix {Matrix33 = 0.6f};
		ColorMatrix normalMatrix = new ColorMatrix { Matrix33 = 1f };
		void DrawDataItemCore(GraphicsCache cache, Rectangle bounds, IImageEntry imageEntry, bool isHidden) {
			if(imageEntry == null || imageEntry.Image == null) return;
			try {
				ColorMatrix matrix = isHidden ? transparentImageColorMatrix : normalMatrix;
				// Centers the image in bounds. For example, X=10, width 40 and image width 16 give
				// 10+(24>>1)=22. If the image is larger than bounds, the difference is negative
				// and the arithmetic shift rounds toward negative infinity (-5>>1 is -3), so the
				// image spills over both sides.
				Point imagePos = new Point(
					bounds.X + ((bounds.Width - imageEntry.Image.Width) >> 1),
					bounds.Y + ((bounds.Height - imageEntry.Image.Height) >> 1)
				);
				Rectangle outRect = new Rectangle(imagePos, imageEntry.Image.Size);
				cache.DrawImage(imageEntry.Image, outRect,
					0, 0, outRect.Width, outRect.Height, matrix);
			} finally {
				// The entry is disposed even if drawing throws, so each entry a handler supplies
				// belongs to this call and must not be reused by that handler.
				imageEntry.Dispose();
			}
		}
		#endregion Drawing
		#region IBaseItemsViewAdapter implementation
		public IDataObject ConvertTo(IDataObject dataObject) {
			// Each call wraps the given object in a new DataObject.
			return new DataObject(dataObject);
		}
		public IContextMenuPlatformProvider CreateContextMenuProvider(IServiceProvider serviceProvider) {
			// Each call creates a new provider, but all of them share this adapter's presenter
			// provider and paint provider.
			return new ContextMenuPlatformProvider(serviceProvider, strategy.Provider, contextMenuPaintProvider);
		}
		public IDragDropHandler CreateDragDropHandler() {
			return dragDropHandler;
		}
		/// <summary>
		/// Starts an asynchronous operation on the thread on which the associated UI control was created.
		/// </summary>
		/// <typeparam name="TArg">Type of the argument that is passed to the action method to perform.</typeparam>
		/// <param name="action">Action that will be performed on the thread on which the associated UI control was created.</param>
		/// <param name="arg">Argument passed to control to perform.</param>
		public void DoPostponedAction<TArg>(Action<TArg> action, TArg arg) {
			// BeginInvoke needs the control's handle, returns without waiting, and boxes arg into
			// the argument array for the action.
			Control.BeginInvoke(action, new object[] { arg });
		}
		#endregion IBaseItemsViewAdapter implementation
		#region Protected
		/// <summary>
		/// Passed to the drag-drop handler in the constructor as its hit test.
		/// </summary>
		protected abstract object CalcHitItem(TControl control, DragEventArgs args);
		/// <summary>
		/// Called from this class's constructor, before the subclass constructor body runs.
		/// </summary>
		protected abstract LookAndFeel.UserLookAndFeel GetLookAndFeel();
		protected abstract void FocusItem(object item);
		protected abstract bool ProcessRename();
		#endregion Protected
		#region ConvertHelpers
		static NativeMouseEventArgs ConvertNativeMouseEventArgs(MouseEventArgs args) {
			return new NativeMouseEventArgs(KeyboardAndMouseHelper.ConvertToShellMouseButtons(args.Button));
		}
		static NativeKeyEventArgs ConvertToNativeKeyEventArgs(KeyEventArgs args) {
			// KeyData is passed through unchanged, while the modifier keys are mapped to shell
			// modifiers separately.
			return new NativeKeyEventArgs(args.KeyData, KeyboardAndMouseHelper.ConvertToShellKeyboardModifiers(args.Modifiers));
		}
		#endregion ConvertHelpers
		#region Dispose
		protected override void DisposeCore() {
			// Disposes the drag-drop handler before the base cleanup. The reflected members are
			// cleared afterwards, so ScaleFactor on a created handle and further subscribe or
			// unsubscribe calls no longer work.
			dragDropHandler.Dispose();
			base.DisposeCore();
			scaleDpiChangedEventInfo = null;
			scaleDPIHelperPropertyInfo = null;
		}
		#endregion Dispose
		#region IBaseItemsViewAdapter abstract members
		public abstract void RefreshFilters();
		public abstract void SetDataSource(object dataSource, IColumnInfoProvider columnInfoProvider);
		public abstract void DisableSort();
		public abstract void EnableSort(bool resort);
		public abstract void SelectItems(IEnumerable<object> items);
		public abstract void StartBatchUpdate();
		public abstract void EndBatchUpdate();
		#endregion IBaseItemsViewAdapter abstract members
	}
	/// <summary>
	/// Carries a read-only list of per-column sort entries; the type parameters let each adapter
	/// use its own column and sort-order types.
	/// </summary>
	public class AdapterStartSortingEventArgs<TColumn, TSortOrder, TAdapterSortColumnInfo>: EventArgs
		where TAdapterSortColumnInfo : AdapterSortColumnInfo<TColumn, TSortOrder>{
		public AdapterStartSortingEventArgs(IReadOnlyList<TAdapterSortColumnInfo> columnsSortInfo) {
			ColumnsSortInfo = columnsSortInfo;
		}
		public IReadOnlyList<TAdapterSortColumnInfo> ColumnsSortInfo { get; private set; }
	}
	/// <summary>
	/// An immutable pair of a column and its sort order, both set only through the constructor.
	/// </summary>
	public class AdapterSortColumnInfo<TColumn, TSortOrder> {
		public AdapterSortColumnInfo(TColumn column, TSortOrder sortOrder){
			Column = column;
			SortOrder = sortOrder;
		}
		public TColumn Column { get; private set; }
		public TSortOrder SortOrder { get; private set; }
	}
}
