/*
 * Keeps the set of selected source objects in step with the on-screen elements and the selected
 * groups. UpdateSelection expands the clicked element into the leaf sources beneath it and chooses
 * an action from the selection mode and the modifier keys. It then edits the item collection and
 * calls UpdateActualItemsSelection, which marks the leaves, rebuilds the selected groups and
 * raises the container's selection-changed notice. OnSelectedGroupChanged copies group add, remove
 * and clear into the item collection and refreshes the leaf flags without rebuilding the groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;

namespace CYMENEX.XtraTreeMap.Native {
	public class SelectionController {
		protected enum SelectionAction { None, Clear, Add, Remove, ReplaceAll }
		protected IEnumerable<IInteractiveElement> ActualItems { get { return container.ActualItems; } }
		readonly ISupportSelectionContainer container;
		readonly SelectedGroupCollection selectedGroups;
		readonly SelectedItemsCollection selectedItems;
		readonly GroupInfoManager groupInfoManager;
		ElementSelectionMode selectionMode;
		public ElementSelectionMode SelectionMode { 
			get { return selectionMode; } 
			set { selectionMode = value; }
		}
		public SelectedItemsCollection SelectedItems { get { return selectedItems; } }
		public SelectedGroupCollection SelectedGroups { get { return selectedGroups; } }
		public SelectionController(ISupportSelectionContainer container) {
			this.container = container;
			groupInfoManager = container.GroupInfoManager;
			selectedItems = new SelectedItemsCollection();
			// A change raised by the item collection itself refreshes the leaf flags and rebuilds
			// the selected groups.
			selectedItems.CollectionChanged += OnSelectedItemsChanged;
			selectedGroups = new SelectedGroupCollection(this);
		}
		void OnSelectedItemsChanged(object sender, CollectionChangedEventArgs<object> e) {
			UpdateActualItemsSelection(true);
		}
		void SynchronizeSelectedItems(CollectionChangedEventArgs<IList<object>> e) {
			switch(e.Action) {
				case CollectionChangedAction.Remove:
					selectedItems.RemoveRangeInternal(groupInfoManager.GetGroupChildren(e.Element));
					break;
				case CollectionChangedAction.Add:
					selectedItems.AddRangeInternal(groupInfoManager.GetGroupChildren(e.Element));
					break;
				case CollectionChangedAction.Clear:
					selectedItems.ClearInternal();
					break;
			}
		}
		/// <summary>
		/// isItemSelected is true only when every leaf source under the clicked element is already
		/// selected. In Extended mode Shift adds, Control toggles and no modifier replaces; Shift
		/// wins when both keys are held.
		/// </summary>
		SelectionAction CalculateSelectionAction(ElementSelectionMode selectionMode, PortableKeys keyModifiers, bool isItemSelected, IInteractiveElement selectedItem) {
			switch(selectionMode) {
				case ElementSelectionMode.Single: return CalculateActionOnSingleModeSelection(selectedItem);
				case ElementSelectionMode.Multiple:
					return !isItemSelected ? SelectionAction.Add : SelectionAction.Remove;
				case ElementSelectionMode.Extended:
					if((keyModifiers & PortableKeys.Shift) == PortableKeys.Shift)
						return SelectionAction.Add;
					if((keyModifiers & PortableKeys.Control) == PortableKeys.Control)
						return !isItemSelected ? SelectionAction.Add : SelectionAction.Remove;
					return SelectionAction.ReplaceAll;
				default: return SelectionAction.None;
			}
		}
		List<object> FillSelectedTreeMapItems(IEnumerable<IInteractiveElement> children) {
			List<object> result = new List<object>();
			foreach(IInteractiveElement element in children) {
				result.AddRange(GetSelectedItems(element));
			}
			return result;
		}
		List<object> GetSelectedItems(IInteractiveElement item) {
			List<object> result = new List<object>();
			if(item == null) return result;
			// A group contributes the sources of all its leaves, recursively. Leaves with a null
			// Source contribute nothing, so such elements yield an empty list.
			if(item.IsGroup)
				result.AddRange(FillSelectedTreeMapItems(item.Children));
			else {
				if(item.Source != null)
					result.Add(item.Source);
			}
			return result;
		}
		bool IsAllItemsSelected(List<object> items) {
			// An empty list counts as not selected, so toggling an element that has no sources
			// chooses Add, which then adds nothing.
			if(items.Count <= 0) return false;
			foreach(object o in items) {
				if(!selectedItems.Contains(o)) 
					return false;
			}
			return true;
		}
		void UpdateActualItemsSelection(bool needUpdateSelectedGroups) {
			UpdateItemsSelection(container.ActualItems);
			if(needUpdateSelectedGroups) {
				// The groups are rebuilt from scratch. The walk stops at each group already marked
				// selected, so that group's subgroups are not added separately.
				selectedGroups.ClearInternal();
				foreach(IInteractiveElement groupItem in GetSelectedGroupItems(container.ActualItems))
					groupInfoManager.FillSelectedGroup(selectedGroups, groupItem);
			}
			container.RaiseSelectionChanged();
		}
		List<IInteractiveElement> GetSelectedGroupItems(IEnumerable<IInteractiveElement> items) {
			List<IInteractiveElement> result = new List<IInteractiveElement>();
			FillSelectedGroups(items, result);
			return result;
		}
		void FillSelectedGroups(IEnumerable<IInteractiveElement> items, List<IInteractiveElement> target) {
			foreach(IInteractiveElement item in items) {
				if(item.IsGroup) {
					if(item.IsSelected)
						target.Add(item);
					else
						FillSelectedGroups(item.Children, target);
				}
			}
		}
		void UpdateItemsSelection(IEnumerable<IInteractiveElement> itemCollection) {
			if(itemCollection is null) return;
			foreach(IInteractiveElement item in itemCollection) {
				if(item.IsGroup) {
					UpdateItemsSelection(item.Children);
					continue;
				}
				object source = item.Source;
				// Only leaves get a flag here: a leaf is selected when its non-null source is in
				// the selected items.
				item.IsSelected = source != null && selectedItems.Contains(source);
			}
		}
		/// <summary>
		/// The comparison is by reference and by order, so the same objects in a different order
		/// count as a change.
		/// </summary>
		bool IsSelectionChanged(IList<object> newSelectedItems) {
			if(selectedItems.Count != newSelectedItems.Count)
				return true;
			for(int i = 0; i < selectedItems.Count; i++) {
				if(!ReferenceEquals(selectedItems[i], newSelectedItems[i]))
					return true;
			}
			return false;
		}
		public void OnSelectedGroupChanged(CollectionChangedEventArgs<IList<object>> e) {
			SynchronizeSelectedItems(e);
			UpdateActualItemsSelection(false);
		}
		protected virtual SelectionAction CalculateActionOnSingleModeSelection(IInteractiveElement selectedItem) {
			if(selectedItem == null || selectedItem.IsGroup)
				return SelectionAction.None;
			return !selectedItem.IsSelected ? SelectionAction.ReplaceAll : SelectionAction.Remove;
		}
		public void UpdateSelection(IInteractiveElement selectedItem, PortableKeys keyModifiers) {
			List<object> selectedElements = GetSelectedItems(selectedItem);
			bool isAllSelectedElementsSelected = IsAllItemsSelected(selectedElements);
			SelectionAction selectionAction = selectedItem == null ? SelectionAction.Clear : CalculateSelectionAction(SelectionMode, keyModifiers, isAllSelectedElementsSelected, selectedItem);
			bool selectionChanged = false;
			switch(selectionAction) {
				case SelectionAction.ReplaceAll: 
					// When the clicked sources match the current selection exactly, the selection
					// is cleared instead of replaced. For example, in Extended mode with only leaf
					// a selected, a plain click on a leaves nothing selected.
					bool itemsChanged = IsSelectionChanged(selectedElements);
					selectedItems.ClearInternal();
					if(itemsChanged)
						selectedItems.AddRangeInternal(selectedElements);
					selectionChanged = true;
					break;
				case SelectionAction.Add:
					foreach(object item in selectedElements) {
						if(!selectedItems.Contains(item)) {
							selectedItems.AddInternal(item);
							selectionChanged = true;
						}
					}
					break;
				case SelectionAction.Remove:
					foreach(object item in selectedElements)
						selectedItems.RemoveInternal(item);
					// Remove always reports a change, even when none of the items was selected.
					selectionChanged = true;
					break;
				case SelectionAction.Clear:
					selectedItems.ClearInternal();
					selectionChanged = true;
					break;
				case SelectionAction.None:
					// Returns without refreshing the flags or raising the selection-changed
					// notice.
					return;
			}
			if(selectionChanged)
				UpdateActualItemsSelection(true);
		}
	}
	/// <summary>
	/// In Single mode the sunburst always replaces, even for groups or elements that are already
	/// selected. Because of ReplaceAll's match check, clicking the element that holds exactly the
	/// current selection clears it.
	/// </summary>
	public class SunburstSelectionController : SelectionController {
		public SunburstSelectionController(ISupportSelectionContainer container) : base(container) {
		}
		protected override SelectionAction CalculateActionOnSingleModeSelection(IInteractiveElement selectedItem) {
			return selectedItem == null ? SelectionAction.None : SelectionAction.ReplaceAll;
		}
	}
	/// <summary>
	/// These internal edits write straight to the inner list. AddInternal skips duplicates with a
	/// linear Contains check, so adding a range costs one scan per item.
	/// </summary>
	public class SelectedItemsCollection : NotificationCollection<object> {
		internal void AddInternal(object item) {
			if(InnerList.Contains(item)) return;
			InnerList.Add(item);
		}
		internal void AddRangeInternal(IEnumerable<object> collection) {
			foreach(object item in collection)
				AddInternal(item);
		}
		internal void RemoveInternal(object item) {
			InnerList.Remove(item);
		}
		internal void RemoveRangeInternal(IEnumerable<object> collection) {
			foreach(object item in collection)
				RemoveInternal(item);
		}
		internal void ClearInternal() {
			InnerList.Clear();
		}
	}
}
