/*
 * Declares the generic contract for scheduler storages that bind items of type T to a data source
 * through mappings and custom field mappings. It covers binding settings, string and criteria
 * filters, indexed read-only access and batch updating. It also gives access to each item's row
 * and to its values by column name, so callers can read and write a bound row without knowing its
 * concrete type.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Data.Filtering;

namespace CYMENEX.XtraScheduler
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

	#region IPersistentObjectStorage
	public interface IPersistentObjectStorage<T>: IBatchUpdateable, IDisposable where T: IPersistentObject {
		MappingInfoBase<T> Mappings { get; set; }
		CustomFieldMappingCollectionBase<T> CustomFieldMappings { get; set; }
		NotificationCollection<T> Items { get; }
		object DataSource { get; set; }
		string DataMember { get; set; }
        [
        Browsable(false), DXBrowsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
		bool UnboundMode { get; }
		bool AutoReload { get; set; }
        [
        Browsable(false), DXBrowsable(false)		
		]
		int Count { get; }
        [
        Browsable(false), DXBrowsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
		T this[int index] { get; }
		string Filter { get; set; }
		CriteriaOperator FilterCriteria { get; set; }
		ISchedulerStorageBase Storage { get; }
        [
        Browsable(false), DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        bool IsUpdateLocked { get; }

		/// <summary>
		/// The row and value accessors take the item itself, so the storage resolves which
		/// data-source row belongs to each object.
		/// </summary>
		object GetObjectRow(T obj);
		object GetObjectValue(T obj, string columnName);
		void SetObjectValue(T obj, string columnName, object val);
		void AppendBaseMappings(MappingCollection target);
		void Clear();
		StringCollection GetColumnNames();
		void ValidateDataSource();
		/// <summary>
		/// Custom fields are created for a given item rather than once for the whole storage.
		/// </summary>
		void CreateCustomFields(T obj);
	}
	#endregion
}
