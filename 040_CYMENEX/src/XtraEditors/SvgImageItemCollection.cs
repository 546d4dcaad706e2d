/*
 * Holds the SvgImageItem children of one owner, either an SvgImageBox or a parent SvgImageItem,
 * and keeps each item's parent link in step with membership. Insert, set, remove and clear each
 * set or clear the affected item's parent and raise CollectionChanged with Add or Remove for it.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors {
	public class SvgImageItemCollection : DXCollectionBase<SvgImageItem>, IDisposable {
		SvgImageItem[] itemsRemovedOnClear;
		object ownerCore;
		SvgImageItemCollection(object owner) {
			this.ownerCore = owner;
		}
		internal SvgImageItemCollection(SvgImageBox owner) : this((object)owner) { }
		public SvgImageItemCollection(SvgImageItem owner) : this((object)owner) { }
		/// <summary>
		/// Clear runs first so every item is detached and its removal reported while the owner
		/// reference is still set.
		/// </summary>
		public void Dispose() {
			this.Clear();
			this.ownerCore = null;
		}
		public new SvgImageItem this[int index] {
			get { return GetItem(index); }
			set { SetItem(index, value); }
		}
		internal SvgImageItem Owner {
			// Null when the owner is an SvgImageBox rather than an item.
			get { return ownerCore as SvgImageItem; }
		}
		internal event CollectionChangedEventHandler<SvgImageItem> CollectionChanged;
		protected void RaiseCollectionChanged(SvgImageItem item, CollectionChangedAction action) {
			if (CollectionChanged != null) CollectionChanged(this, new CollectionChangedEventArgs<SvgImageItem>(action, item));
		}
		/// <summary>
		/// The old item is detached and reported before the new one is attached, so listeners see
		/// Remove, then Add.
		/// </summary>
		protected override void OnSetComplete(int index, SvgImageItem oldValue, SvgImageItem newValue) {
			base.OnSetComplete(index, oldValue, newValue);
			if(oldValue != null) {
				oldValue.SetParentCore(null);
				RaiseCollectionChanged(oldValue, CollectionChangedAction.Remove);
			}
			if(newValue != null) {
				newValue.SetParentCore(ownerCore);
				RaiseCollectionChanged(newValue, CollectionChangedAction.Add);
			}
		}
		protected override void OnInsertComplete(int index, SvgImageItem value) {
			base.OnInsertComplete(index, value);
			value.SetParentCore(ownerCore);
			RaiseCollectionChanged(value, CollectionChangedAction.Add);
		}
		protected override void OnRemoveComplete(int index, SvgImageItem value) {
			base.OnRemoveComplete(index, value);
			value.SetParentCore(null);
			RaiseCollectionChanged(value, CollectionChangedAction.Remove);
		}
		/// <summary>
		/// Snapshots the items before the base clears them, because OnClearComplete runs on an
		/// empty list and still needs them to detach each one and report its removal.
		/// </summary>
		protected override bool OnClear() {
			itemsRemovedOnClear = ToArray();
			return base.OnClear();
		}
		protected override void OnClearComplete() {
			base.OnClearComplete();
			if (itemsRemovedOnClear != null) {
				foreach (SvgImageItem item in itemsRemovedOnClear) {
					item.SetParentCore(null);
					RaiseCollectionChanged(item, CollectionChangedAction.Remove);
				}
				itemsRemovedOnClear = null;
			}
		}
	}
}
