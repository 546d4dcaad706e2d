/*
 * Provides shared item storage for TreeMap and Sunburst data adapters. Each base owns a typed item
 * collection, exposes it through several interfaces, and turns every CollectionChanged
 * notification into a DataAdapterChanged event. When the adapter's owner changes, the collection
 * is given the new owner. Assign replaces the items with those of another adapter of the same base
 * type. The two classes mirror each other except in how a property-change notification is
 * forwarded.
 */
using CYMENEX.TreeMap;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraTreeMap.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYMENEX.XtraTreeMap {
	#region TreeMapDataAdapterBase
	public class DataAdapterChangedEventArgs : EventArgs { }
	public abstract class TreeMapDataAdapterBase : TreeMapElement, IItemsHolder<TreeMapItem>, ISupportPropertyChanged, ITreeMapDataAdapter {
		/// <summary>
		/// Created once in the constructor and never replaced. Every interface view below returns
		/// this same instance, so changes made through any of them reach the CollectionChanged
		/// handler.
		/// </summary>
		readonly TreeMapItemCollection items;
		/// <summary>
		/// Lets derived adapters, such as the flat data adapter, fill the items through a
		/// hierarchical-item list.
		/// </summary>
		protected internal IList<IHierarchicalItem> InnerItems {
			get { return items; }
		}
		protected abstract TreeMapElement CreateObject();

		public event DataAdapterChangedEventHandler DataAdapterChanged;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NonTestableProperty]
		[XtraSerializableProperty]
		public string TypeNameSerializable {
			get { return GetType().Name; }
		}
		public TreeMapDataAdapterBase() : base() {
			this.items = new TreeMapItemCollection();
			// The anonymous handler ignores the event details: any collection change raises
			// DataAdapterChanged with empty arguments.
			items.CollectionChanged += delegate(object s, CollectionChangedEventArgs<TreeMapItem> e) { RaiseDataAdapterChanged(); };
		}
		IEnumerable<ITreeMapItem> ITreeMapDataAdapter.Items { get { return items; } }
		/// <summary>
		/// Reports every property change as UpdateType.Data, whatever updateType arrives.
		/// </summary>
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(UpdateType.Data);
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		HierarchicalItemCollectionBase<TreeMapItem> IItemsHolder<TreeMapItem>.Items {
			get { return items; }
		}
		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		private void RaiseDataAdapterChanged() {
			if(DataAdapterChanged != null)
				DataAdapterChanged(this, new DataAdapterChangedEventArgs());
		}
		/// <summary>
		/// The items get the adapter's new owner rather than the adapter itself; oldOwner is not
		/// used.
		/// </summary>
		protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
			((IOwnedElement)items).Owner = newOwner;
		}
		protected override TreeMapElement CreateObjectForClone() {
			return CreateObject();
		}
		/// <summary>
		/// After the base copy, only a TreeMapDataAdapterBase source replaces the items: the list
		/// is cleared, then each source item is added in source order. Any other source leaves the
		/// items unchanged.
		/// </summary>
		public override void Assign(TreeMapElement obj) {
			base.Assign(obj);
			TreeMapDataAdapterBase c = obj as TreeMapDataAdapterBase;
			if(c != null) {
				items.Clear();
				foreach(TreeMapItem item in c.items)
					items.Add(item); 
			}
		}
	}
	#endregion

	#region SunburstDataAdapterBase
	public abstract class SunburstDataAdapterBase : SunburstElement, IItemsHolder<SunburstItem>, ISupportPropertyChanged, ISunburstDataAdapter {
		readonly SunburstItemCollection items;
		protected internal IList<IHierarchicalItem> InnerItems {
			get { return items; }
		}
		protected abstract SunburstElement CreateObject();
		public event DataAdapterChangedEventHandler DataAdapterChanged;
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NonTestableProperty]
		[XtraSerializableProperty]
		public string TypeNameSerializable {
			get { return GetType().Name; }
		}
		public SunburstDataAdapterBase() : base() {
			this.items = new SunburstItemCollection();
			items.CollectionChanged += delegate (object s, CollectionChangedEventArgs<SunburstItem> e) { RaiseDataAdapterChanged(); };
		}
		IEnumerable<ISunburstItem> ISunburstDataAdapter.Items { get { return items; } }
		/// <summary>
		/// Unlike the TreeMap adapter, this passes the received updateType on unchanged.
		/// </summary>
		void ISupportPropertyChanged.PropertyChanged(UpdateType updateType) {
			ProcessChanged(updateType);
		}
		void ISupportPropertyChanged.PropertyChanging() {
			ApplyPropertyChanging();
		}
		HierarchicalItemCollectionBase<SunburstItem> IItemsHolder<SunburstItem>.Items {
			get { return items; }
		}
		private void RaiseDataAdapterChanged() {
			if (DataAdapterChanged != null)
				DataAdapterChanged(this, new DataAdapterChangedEventArgs());
		}
		protected override void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
			((IOwnedElement)items).Owner = newOwner;
		}
		protected override SunburstElement CreateObjectForClone() {
			return CreateObject();
		}
		/// <summary>
		/// Follows the same replace-all rule as the TreeMap adapter: clear, then add each source
		/// item in order, and only when the source is a SunburstDataAdapterBase.
		/// </summary>
		public override void Assign(SunburstElement obj) {
			base.Assign(obj);
			SunburstDataAdapterBase c = obj as SunburstDataAdapterBase;
			if (c != null) {
				items.Clear();
				foreach (SunburstItem item in c.items)
					items.Add(item);
			}
		}
	}
	#endregion
}
