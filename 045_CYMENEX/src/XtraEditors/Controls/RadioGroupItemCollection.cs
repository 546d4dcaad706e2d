/*
 * A list of RadioGroupItem objects that raises CollectionChanged on inserts, removals,
 * replacements and clears, and whenever an item raises its own Changed event. It subscribes to an
 * item's Changed event when the item enters the list and unsubscribes when it leaves. BeginUpdate
 * and EndUpdate nest through a counter. While the counter is nonzero, every notification is
 * dropped, and the EndUpdate that brings it back to zero sends one Refresh. Assign, AddEnum,
 * AddRange and Clear wrap their work in this pair.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Controls {
	[ListBindable(false)]
	public class RadioGroupItemCollection : CollectionBase, IEnumerable<RadioGroupItem> {
		int lockUpdate;
		public event CollectionChangeEventHandler CollectionChanged;
		public RadioGroupItemCollection() {
			this.lockUpdate = 0;
		}
		[Description("Gets or sets an item at the specified position.")]
		public RadioGroupItem this[int index] {
			get { return List[index] as RadioGroupItem; }
			set { List[index] = value; }
		}
		public RadioGroupItem GetItemByValue(object value) {
			foreach(RadioGroupItem item in List) {
				// A null item value matches only a null argument; otherwise Equals decides, so
				// equal boxed values match here. No match returns null.
				if(item.Value == null) {
					if(value != null) continue;
					return item;
				}
				if(item.Value.Equals(value)) return item;
			}
			return null;
		}
		/// <summary>
		/// Same matching rule as GetItemByValue, returning the position of the first match or -1.
		/// </summary>
		public int GetItemIndexByValue(object value) {
			for(int n = 0; n < Count; n++) {
				RadioGroupItem item = this[n];
				if(item.Value == null) {
					if(value == null) return n;
				}
				else if(item.Value.Equals(value)) return n;
			}
			return -1;
		}
		/// <summary>
		/// Fills this collection with clones, so the two collections never share item instances. A
		/// null source leaves the contents as they are.
		/// </summary>
		public virtual void Assign(RadioGroupItemCollection collection) {
			if(collection == null) return;
			BeginUpdate();
			try {
				Clear();
				for(int n = 0; n < collection.Count; n++) {
					Add(collection[n].Clone() as RadioGroupItem);
				}
			} finally {
				EndUpdate();
			}
		}
		public void AddEnum(Type enumType) {
			AddEnum(enumType, (Converter<object, string>)null);
		}
		public void AddEnum<TEnum>() {
			AddEnum<TEnum>((Converter<TEnum, string>)null);
		}
		/// <summary>
		/// Without a converter, captions come from EnumDisplayTextHelper.GetDisplayText. One item
		/// is added for each value the helper returns, in its order, and listeners get a single
		/// Refresh.
		/// </summary>
		public void AddEnum(Type enumType, Converter<object, string> displayTextConverter) {
			if(displayTextConverter == null)
				displayTextConverter = v => EnumDisplayTextHelper.GetDisplayText(v);
			BeginUpdate();
			try {
				foreach(object value in EnumDisplayTextHelper.GetEnumValues(enumType)) {
					Add(new RadioGroupItem(value, displayTextConverter(value)));
				}
			} finally {
				EndUpdate();
			}
		}
		public void AddEnum<TEnum>(Converter<TEnum, string> displayTextConverter) {
			if(displayTextConverter == null)
				displayTextConverter = v => EnumDisplayTextHelper.GetDisplayText(v);
			BeginUpdate();
			try {
				foreach(TEnum value in EnumDisplayTextHelper.GetEnumValues<TEnum>()) {
					Add(new RadioGroupItem(value, displayTextConverter(value)));
				}
			} finally {
				EndUpdate();
			}
		}
		public virtual void AddRange(RadioGroupItem[] items) {
			BeginUpdate();
			try {
				foreach(RadioGroupItem item in items) {
					Add(item);
				}
			} finally {
				EndUpdate();
			}
		}
		public virtual void Add(RadioGroupItem item) {
			List.Add(item);
		}
		public virtual void Insert(int index, RadioGroupItem item) {
			List.Insert(index, item);
		}
		public virtual void Remove(RadioGroupItem item) {
			List.Remove(item);
		}
		public int IndexOf(RadioGroupItem item) {
			return List.IndexOf(item);
		}
		public virtual void BeginUpdate() {
			lockUpdate++;
		}
		public virtual void EndUpdate() {
			// Only the call that brings the counter back to zero notifies. Example: Begin, Begin,
			// End, End raises one Refresh with a null element.
			if(--lockUpdate == 0)
				RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		/// <summary>
		/// Every item that enters the list, including through Add, Insert, AddRange or Assign, is
		/// hooked here so its later edits reach CollectionChanged.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			(value as RadioGroupItem).Changed += new EventHandler(OnItemChanged);
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
		}
		protected override void OnRemoveComplete(int index, object value) {
			(value as RadioGroupItem).Changed -= new EventHandler(OnItemChanged);
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value));
		}
		/// <summary>
		/// Replacing an item unhooks the old one and hooks the new one, then reports Refresh with
		/// the new item.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue) {
			(oldValue as RadioGroupItem).Changed -= new EventHandler(OnItemChanged);
			(newValue as RadioGroupItem).Changed += new EventHandler(OnItemChanged);
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, newValue));
		}
		/// <summary>
		/// Removes the items one at a time from the end, so each removal goes through
		/// OnRemoveComplete and unhooks its handler. The lock folds those Remove events into one
		/// Refresh, and OnClearComplete then sends a second Refresh. An empty collection returns at
		/// once.
		/// </summary>
		protected override void OnClear() {
			if(Count == 0) return;
			BeginUpdate();
			try {
				for(int n = Count - 1; n >= 0; n--) {
					RemoveAt(n);
				}
			} finally {
				EndUpdate();
			}
		}
		protected override void OnClearComplete() {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}
		/// <summary>
		/// An item's own edit is reported as a Refresh, with that item as the element.
		/// </summary>
		protected virtual void OnItemChanged(object sender, EventArgs e) {
			RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, sender));
		}
		protected virtual void RaiseCollectionChanged(CollectionChangeEventArgs e) {
			if(lockUpdate != 0) return;
			if(CollectionChanged != null) CollectionChanged(this, e);
		}
		/// <summary>
		/// The typed enumerator reads InnerList directly and yields the items in list order.
		/// </summary>
		IEnumerator<RadioGroupItem> IEnumerable<RadioGroupItem>.GetEnumerator() {
			foreach(RadioGroupItem item in InnerList)
				yield return item;
		}
	}
}
