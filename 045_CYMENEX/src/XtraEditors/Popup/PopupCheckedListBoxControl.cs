/*
 * Defines the helpers behind a checked list box shown in a popup. The popup list box takes its
 * context buttons and their events from the owner item of its PopupContainerControl parent when
 * that exists. Its sorting comes from a comparer provider. Popup items are copies of source items
 * that remember their source. Two comparers sort items by value or through a custom handler. Both
 * always place the ShowAllElement entry first.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.TextEditController;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Filtering;
using CYMENEX.Utils.HitTest;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.ViewInfo;


namespace CYMENEX.XtraEditors.Popup {
	internal class PopupCheckedListBoxControl : CheckedListBoxControl {
		readonly XtraEditors.Repository.IItemsComparerProvider itemsComparerProvider;
		public PopupCheckedListBoxControl(XtraEditors.Repository.IItemsComparerProvider itemsComparerProvider) {
			this.itemsComparerProvider = itemsComparerProvider;
		}
		public override Utils.ContextItemCollection ContextButtons {
			get {
				// When the parent is a PopupContainerControl with an owner item, that item's
				// context buttons are used. Otherwise the list's own are used. HasContextButtons
				// and ContextButtonOptions follow the same rule.
				var PopupContainerControl = Parent as PopupContainerControl;
				if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
					return PopupContainerControl.OwnerItem.ContextButtons;
				return base.ContextButtons;
			}
		}
		protected internal override bool HasContextButtons {
			get {
				var PopupContainerControl = Parent as PopupContainerControl;
				if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
					return PopupContainerControl.OwnerItem.HasContextButtons;
				return base.HasContextButtons;
			}
		}
		public override Utils.SimpleContextItemCollectionOptions ContextButtonOptions {
			get {
				var PopupContainerControl = Parent as PopupContainerControl;
				if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
					return PopupContainerControl.OwnerItem.ContextButtonOptions;
				return base.ContextButtonOptions;
			}
		}
		protected internal override void RaiseContextButtonClick(Utils.ContextItemClickEventArgs e) {
			// The list's own event is raised first, then the same arguments go to the owner item
			// if there is one. The other two Raise overrides work the same way.
			base.RaiseContextButtonClick(e);
			var PopupContainerControl = Parent as PopupContainerControl;
			if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
				PopupContainerControl.OwnerItem.RaiseContextButtonClick(e);
		}
		protected internal override void RaiseContextButtonValueChanged(Utils.ContextButtonValueEventArgs e) {
			base.RaiseContextButtonValueChanged(e);
			var PopupContainerControl = Parent as PopupContainerControl;
			if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
				PopupContainerControl.OwnerItem.RaiseContextButtonValueChanged(e);
		}
		protected internal override void RaiseCustomizeContextItem(ViewInfo.ListBoxControlContextButtonCustomizeEventArgs e) {
			base.RaiseCustomizeContextItem(e);
			var PopupContainerControl = Parent as PopupContainerControl;
			if(PopupContainerControl != null && PopupContainerControl.OwnerItem != null)
				PopupContainerControl.OwnerItem.RaiseCustomizeContextItem(e);
		}
		protected internal override System.Collections.IComparer GetItemsComparer() {
			// Sorting is delegated to the provider given at construction, so the comparer can
			// change between calls without replacing the control.
			return itemsComparerProvider.GetItemsComparer();
		}
	}
	internal class PopupCheckedListBoxItem : CheckedListBoxItem {
		public PopupCheckedListBoxItem(CheckedListBoxItem sourceItem)
			: base(sourceItem.Value, sourceItem.Description, sourceItem.CheckState, sourceItem.Enabled) {
			SourceItem = sourceItem;
		}
		public CheckedListBoxItem SourceItem { get; private set; }
	}
	internal class PopupListBoxItemSortOrderComparer : IComparer, IComparer<object> {
		readonly SortOrder sortOrder;
		public PopupListBoxItemSortOrderComparer(SortOrder sortOrder) {
			this.sortOrder = sortOrder;
		}
		public int Compare(object item1, object item2) {
			// With SortOrder.None every pair compares equal.
			if(sortOrder == SortOrder.None) return 0;
			item1 = (item1 as CheckedListBoxItem).Value;
			// The ShowAllElement check runs before the sort direction is applied, so that entry
			// stays first in both ascending and descending order.
			if(item1 is XtraEditors.Controls.ShowAllElement) return -1;
			item2 = (item2 as CheckedListBoxItem).Value;
			if(item2 is XtraEditors.Controls.ShowAllElement) return 1;
			int order = ListBoxItemSortOrderComparer.InternalCompare(item1, item2);
			// Descending order negates the result. For example, values 1 and 2 give a negative
			// order ascending, which becomes positive, so 2 comes before 1.
			return sortOrder == SortOrder.Ascending ? order : -order;
		}
	}
	internal class PopupListBoxItemCustomSortComparer : ListBoxItemCustomSortComparer<CheckedListBoxCustomSortEventArgs> {
		public PopupListBoxItemCustomSortComparer(Action<CheckedListBoxCustomSortEventArgs> customSortHandler)
			: base(new CheckedListBoxCustomSortEventArgs(), args => HandleSort(args, customSortHandler)) { }
		static void HandleSort(CheckedListBoxCustomSortEventArgs eventArgs, Action<CheckedListBoxCustomSortEventArgs> eventHandler) {
			// The ShowAllElement entry gets a fixed result, and the custom handler is called only
			// for pairs that do not include it.
			if(eventArgs.Value1 is XtraEditors.Controls.ShowAllElement) { eventArgs.Result = -1; return; }
			if(eventArgs.Value2 is XtraEditors.Controls.ShowAllElement) { eventArgs.Result = 1; return; }
			eventHandler(eventArgs);
		}
	}
}
