/*
 * Windows-side base for scheduler user interface objects such as labels or statuses with a brush.
 * It adds a disposable brush with an ownership flag, a row handle whose property changes are
 * tracked, and batch updates through a helper. It adds custom fields plus persistent-object
 * members that hand values to the storage. Most IInternalPersistentObject members are fixed
 * answers: true, false, or no action. A companion collection base reads and writes brushes of its
 * items.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Data;
using CYMENEX.Utils;
using Data = CYMENEX.Data;
namespace CYMENEX.XtraScheduler {
	public abstract class UserInterfaceObjectWin : UserInterfaceObject, IPersistentObject, IBatchUpdateable, IDisposable, IInternalPersistentObject {
		bool isDisposed = false;
		Brush brush = null;
		/// <summary>
		/// Holds the bound data row; setting it moves the PropertyChanged subscription.
		/// </summary>
		object rowHandle;
		readonly BatchUpdateHelper batchUpdateHelper;
		readonly ItemCustomFieldCollection customFields;
		protected UserInterfaceObjectWin(object id, string displayName)
			: base(id, displayName) {
			// Builds the helper through the overridable factory.
			this.batchUpdateHelper = CreateBatchUpdateHelper();
			customFields = new ItemCustomFieldCollection(this);
		}
		protected UserInterfaceObjectWin(object id, string displayName, string menuCaption)
			: base(id, displayName, menuCaption) {
			// Uses a fixed helper and forwards custom field changes as this object's property
			// changes.
			this.batchUpdateHelper = new BatchUpdateHelper(new DummyBatchUpdateHandler());
			customFields = new ItemCustomFieldCollection(this);
			customFields.PropertyChanged += OnCustomFieldsPropertyChanged;
		}
		#region IPersistentObject Members
		[Browsable(false), XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object RowHandle {
			get { return rowHandle; }
			set {
				// Object == compares references, so two separately boxed equal values count as a
				// change.
				if (rowHandle == value)
					return;
				object oldRowHandle = rowHandle;
				rowHandle = value;
				OnRowHandleChanged(oldRowHandle, value);
			}
		}
		#endregion
		#region IDisposable Members
		[Browsable(false)]
		public bool IsDisposed { get { return isDisposed; } }
		/// <summary>
		/// Disposes the brush only if owned and clears it, so a repeat call does nothing more.
		/// </summary>
		public void Dispose() {
			DisposeBrush();
			isDisposed = true;
		}
		#endregion
		#region IBatchUpdateable Members
		[Browsable(false)]
		public bool IsUpdateLocked { get { return batchUpdateHelper.IsUpdateLocked; } }
		public void BeginUpdate() {
			batchUpdateHelper.BeginUpdate();
		}
		public void EndUpdate() {
			batchUpdateHelper.EndUpdate();
		}
		public void CancelUpdate() {
			batchUpdateHelper.CancelUpdate();
		}
		#endregion
		#region Properties
		internal ActualMappingCollection ActualMappings { get; set; }
		/// <summary>
		/// Goes through the virtual getter and setter so a subclass can keep the brush elsewhere.
		/// </summary>
		internal Brush Brush {
			get { return GetBrushInternal(); }
			set { SetBrushInternal(value); }
		}
		protected internal SchedulerLocker NotificationLocker { get; private set; } = new SchedulerLocker();
		/// <summary>
		/// Marks whether this object owns the current Brush and must dispose it.
		/// </summary>
		protected bool CanDisposeBrush { get; set; }
		#endregion
		protected internal override void Assign(UserInterfaceObject source) {
			base.Assign(source);
			UserInterfaceObjectWin sourceBrushObj = source as UserInterfaceObjectWin;
			if (sourceBrushObj == null)
				return;
			// Releases an owned old brush before replacing it; the clone is owned, so the two
			// objects never share one instance.
			DisposeBrush();
			Brush = (Brush)sourceBrushObj.Brush.Clone();
			CanDisposeBrush = true;
		}
		protected virtual BatchUpdateHelper CreateBatchUpdateHelper() {
			return new BatchUpdateHelper(new DummyBatchUpdateHandler());
		}
		/// <summary>
		/// Moves the handler from the old row to the new one so only the current row's changes
		/// reach OnRowHandlePropertyChanged.
		/// </summary>
		protected virtual void OnRowHandleChanged(object oldValue, object newValue) {
			INotifyPropertyChanged notifyOldItem = oldValue as INotifyPropertyChanged;
			if (notifyOldItem != null)
				notifyOldItem.PropertyChanged -= new PropertyChangedEventHandler(OnRowHandlePropertyChanged);
			INotifyPropertyChanged notifyNewItem = newValue as INotifyPropertyChanged;
			if (notifyNewItem != null)
				notifyNewItem.PropertyChanged += new PropertyChangedEventHandler(OnRowHandlePropertyChanged);
		}
		protected abstract void OnRowHandlePropertyChanged(object sender, PropertyChangedEventArgs e);
		protected virtual void SetBrushInternal(Brush value) {
			this.brush = value;
		}
		protected virtual Brush GetBrushInternal() {
			return this.brush;
		}
		protected virtual void DisposeBrush() {
			DisposeBrush(Brush, CanDisposeBrush);
			// Clears ownership and the reference so a later call cannot dispose the same brush
			// twice.
			CanDisposeBrush = false;
			Brush = null;
		}
		protected virtual void DisposeBrush(Brush brush, bool canDispose) {
			// Disposes the current Brush when it is set and owned, then drops ownership.
			if ((brush != null) && CanDisposeBrush) {
				Brush.Dispose();
				CanDisposeBrush = false;
			}
		}
		/// <summary>
		/// Re-raises a custom field change under the same property name on this object.
		/// </summary>
		private void OnCustomFieldsPropertyChanged(object sender, PropertyChangedEventArgs e) {
			this.RaisePropertyChanged(e.PropertyName);
		}
		#region IPersistentObject implementation
		/// <summary>
		/// Sources of any other type are ignored.
		/// </summary>
		void IPersistentObject.Assign(IPersistentObject source) {
			UserInterfaceObjectWin uio = source as UserInterfaceObjectWin;
			if (uio != null)
				Assign(uio);
		}
		/// <summary>
		/// The source object and the row are both the row handle itself.
		/// </summary>
		object IPersistentObject.GetSourceObject(ISchedulerStorageBase storage) {
			return this.RowHandle;
		}
		object IPersistentObject.GetRow(ISchedulerStorageBase storage) {
			return this.RowHandle;
		}
		object IPersistentObject.Id { get { return this.Id; } }
		/// <summary>
		/// Value reads and writes go to the storage passed in, keyed by column name.
		/// </summary>
		object IPersistentObject.GetValue(ISchedulerStorageBase storage, string columnName) {
			return storage.GetObjectValue(this, columnName);
		}
		void IPersistentObject.SetValue(ISchedulerStorageBase storage, string columnName, object val) {
			storage.SetObjectValue(this, columnName, val);
		}
		CustomFieldCollection IPersistentObject.CustomFields { get { return this.customFields; } }
		void IPersistentObject.Delete() {
		}
		#endregion
		#region IInternalPersistentObject implementation
		/// <summary>
		/// These members return fixed answers: deletion, changes and state changes are always
		/// allowed, and no state events are raised.
		/// </summary>
		bool IInternalPersistentObject.CanDelete() {
			return true;
		}
		void IInternalPersistentObject.DeleteCore() {
		}
		bool IInternalPersistentObject.OnContentChanging(string propertyName, object oldValue, object newValue) {
			return true;
		}
		void IInternalPersistentObject.OnContentChanged() {
		}
		bool IInternalPersistentObject.RaiseChildDeleting(IPersistentObject obj) {
			return true;
		}
		bool IInternalPersistentObject.RaiseDeleting() {
			return true;
		}
		bool IInternalPersistentObject.RaiseStateChanging(PersistentObjectState state, string propertyName, object oldValue, object newValue) {
			return true;
		}
		bool IInternalPersistentObject.RaiseStateChanging(IPersistentObject obj, PersistentObjectState state, string propertyName, object oldValue, object newValue) {
			return true;
		}
		void IInternalPersistentObject.RaiseStateChanged(IPersistentObject obj, PersistentObjectState state) {
		}
		void IInternalPersistentObject.RaiseStateChanged(PersistentObjectState state) {
		}
		void IInternalPersistentObject.RollbackObjectState(IPersistentObject objectToRollback) {
		}
		#region IInternalPersistentObject Members
		/// <summary>
		/// The setter casts, so a collection of another type throws InvalidCastException.
		/// </summary>
		CYMENEX.Utils.NamedItemNotificationCollection<MappingBase> IInternalPersistentObject.ActualMappings { get => ActualMappings; set => ActualMappings = (ActualMappingCollection)value; }
		DataColumnInfoCollection IInternalPersistentObject.RowColumns {
			get => throw new NotImplementedException();
			set => throw new NotImplementedException();
		}
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return batchUpdateHelper; } }
		/// <summary>
		/// Reads false and ignores assignments.
		/// </summary>
		bool IInternalPersistentObject.ChangeCancelled {
			get { return false; }
			set { }
		}
		bool IInternalPersistentObject.DeferChangingToEndUpdate { get { return false; } }
		bool IInternalPersistentObject.IsReady {
			get { return true; }
			set { }
		}
		/// <summary>
		/// Handlers are accepted and discarded, so subscribers are never called.
		/// </summary>
		event PersistentObjectStateChangedEventHandler IInternalPersistentObject.StateChanged {
			add { }
			remove { }
		}
		event PersistentObjectStateChangingEventHandler IInternalPersistentObject.StateChanging {
			add { }
			remove { }
		}
		#endregion
		#endregion
	}
	/// <summary>
	/// Gives collection-level access to item brushes; items that are not UserInterfaceObjectWin
	/// read as null and ignore writes.
	/// </summary>
	public abstract class UserInterfaceObjectWinCollection<T> : UserInterfaceObjectCollection<T> where T : IUserInterfaceObject {
		#region GetObjectBrush
		internal Brush GetObjectBrush(T uiObject) {
			UserInterfaceObjectWin uio = uiObject as UserInterfaceObjectWin;
			if (uio == null)
				return null;
			return uio.Brush;
		}
		/// <summary>
		/// Resolves the item through the collection indexer, then uses the item overload.
		/// </summary>
		internal Brush GetObjectBrush(int objectIndex) {
			return GetObjectBrush(this[objectIndex]);
		}
		#endregion
		#region SetObjectBrush
		internal void SetObjectBrush(Brush brush, T uiObject) {
			UserInterfaceObjectWin uio = uiObject as UserInterfaceObjectWin;
			if (uio != null)
				uio.Brush = brush;
		}
		internal void SetObjectBrush(Brush brush, int objectIndex) {
			SetObjectBrush(brush, this[objectIndex]);
		}
		#endregion
	}
}
