/*
 * Collection of SvgColor items that reports inserts, removals, replacements, clears and property
 * changes of contained colors through a plain Changed event and the IBindingList ListChanged
 * event. Each overridden mutator keeps the PropertyChanged subscriptions in step with the items
 * the list holds, then raises Changed followed by ListChanged. Handlers are stored in an
 * EventHandlerList under two static keys. Binding gets change notification only; adding new rows,
 * sorting, searching and indexes throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.Utils.Svg {
	public class SvgColorNotifyList : System.Collections.ObjectModel.Collection<SvgColor>, IBindingList {
		static readonly object changed = new object();
		static readonly object listChanged = new object();

		readonly EventHandlerList Events = new System.ComponentModel.EventHandlerList();
		/// <summary>
		/// Index of the color that last raised PropertyChanged, or -1, so repeated changes skip
		/// IndexOf. For example, a color at index 3 changes twice: the first change finds 3 with
		/// IndexOf, and the second sees that this[3] equals the sender and reuses 3.
		/// </summary>
		int lastChangeIndexCore = -1;

		public SvgColorNotifyList() {
			Initialize();
		}
		public SvgColorNotifyList(IList<SvgColor> list) : base(list) {
			Initialize();
		}
		/// <summary>
		/// Items passed to the constructor never go through InsertItem, so their PropertyChanged
		/// events are hooked here.
		/// </summary>
		void Initialize() {
			foreach(SvgColor item in Items)
				SubscribeOnPropertyChanged(item);
		}

		bool IBindingList.AllowNew { get { return false; } }
		bool IBindingList.AllowEdit { get { return true; } }
		bool IBindingList.AllowRemove { get { return true; } }
		bool IBindingList.SupportsChangeNotification { get { return true; } }
		bool IBindingList.SupportsSearching { get { return false; } }
		bool IBindingList.SupportsSorting { get { return false; } }
		bool IBindingList.IsSorted { get { return false; } }
		PropertyDescriptor IBindingList.SortProperty { get { return null; } }
		ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }


		public event EventHandler Changed {
			add { Events.AddHandler(changed, value); }
			remove { Events.RemoveHandler(changed, value); }
		}

		event ListChangedEventHandler IBindingList.ListChanged {
			add { Events.AddHandler(listChanged, value); }
			remove { Events.RemoveHandler(listChanged, value); }
		}
		public void ResetBindings() {
			RaiseListChanged(ListChangedType.Reset, -1);
		}


		void RaiseChanged() {
			EventHandler changed = Events[SvgColorNotifyList.changed] as EventHandler;
			if(changed != null)
				changed(this, System.EventArgs.Empty);
		}
		void RaiseListChanged(ListChangedType type, int index) {
			var listChanged = Events[SvgColorNotifyList.listChanged] as ListChangedEventHandler;
			if(listChanged != null) {
				listChanged(this, new ListChangedEventArgs(type, index));
			}
		}
		protected override void ClearItems() {
			// Handlers are detached before base.ClearItems empties Items, because the items can't
			// be reached afterwards.
			foreach(SvgColor item in Items)
				UnsubscribeOnPropertyChanged(item);
			base.ClearItems();
			RaiseChanged();
			RaiseListChanged(ListChangedType.Reset, -1);
		}
		protected override void InsertItem(int index, SvgColor item) {
			base.InsertItem(index, item);
			SubscribeOnPropertyChanged(item);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemAdded, index);
		}
		protected override void RemoveItem(int index) {
			// Unsubscribes before removal, while this[index] still refers to the outgoing color.
			UnsubscribeOnPropertyChanged(this[index]);
			base.RemoveItem(index);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemDeleted, index);
		}
		protected override void SetItem(int index, SvgColor item) {
			UnsubscribeOnPropertyChanged(this[index]);
			base.SetItem(index, item);
			SubscribeOnPropertyChanged(item);
			RaiseChanged();
			RaiseListChanged(ListChangedType.ItemChanged, index);
		}
		void SubscribeOnPropertyChanged(SvgColor item) {
			INotifyPropertyChanged inotify = item;
			if(inotify != null)
				inotify.PropertyChanged += OnChildPropertyChanged;
		}
		void UnsubscribeOnPropertyChanged(SvgColor item) {
			INotifyPropertyChanged inotify = item;
			if(inotify != null)
				inotify.PropertyChanged -= OnChildPropertyChanged;
		}
		void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e) {
			SvgColor ss = sender as SvgColor;
			// Without a sender color or a property name the change can't be mapped to a row, so
			// only Changed is raised.
			if(ss == null || e == null || string.IsNullOrEmpty(e.PropertyName)) {
				RaiseChanged();
				return;
			}
			int index = lastChangeIndexCore;
			// The cached index is used only when it is in range and still holds the sender,
			// because inserts and removals can make it stale.
			if(index < 0 || index >= Count || !this[index].Equals(ss))
				lastChangeIndexCore = index = IndexOf(ss);
			// -1 means the color is no longer in the list, so its handler is dropped instead of a
			// row change being reported.
			if(index == -1)
				UnsubscribeOnPropertyChanged(ss);
			else
				RaiseListChanged(ListChangedType.ItemChanged, index);
			RaiseChanged();
		}

		object IBindingList.AddNew() {
			throw new NotSupportedException();
		}
		void IBindingList.AddIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			throw new NotSupportedException();
		}
		int IBindingList.Find(PropertyDescriptor property, object key) {
			throw new NotSupportedException();
		}
		void IBindingList.RemoveIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}
		void IBindingList.RemoveSort() {
			throw new NotSupportedException();
		}
	}
}
