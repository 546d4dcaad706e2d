/*
 * Abstracts the data source behind persistent scheduler items of type T. It moves property values
 * between items and source objects through mappings. It creates, adds, inserts and removes source
 * objects, compares and ends edits on them, and reports the source's fields. It reports Count,
 * with SupportsCount alongside.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	/// <summary>
	/// Extends IDisposable, so whoever creates a helper should dispose it.
	/// </summary>
	internal interface IDataHelper<T> : IDisposable where T : IPersistentObject {
		IEnumerable EnumerableSource { get; }
		bool SupportsCount { get; }
		int Count { get; }
		void SavePropertyValue(T item, MappingBase mapping);
		void LoadPropertyValue(T item, MappingBase mapping);
		object GetSourceObjectId(object sourceObject, MappingBase mapping);
		object GetSourceObjectPropertyValue(object sourceObject, string propertyName);
		void SetSourceObjectPropertyValue(object sourceObject, string propertyName, object value);
		object CreateSourceObject(T item, Type sourceObjectType, out bool addNew);
		object AddToSource(object sourceObject);
		object InsertToSource(object sourceObject, int index);
		int RemoveFromSource(object sourceObject);
		DataFieldInfoCollection GetDataFields(Type sourceObjectType);
		bool AreSourceObjectsEquals(object item1, object item2);
		void EndEdit(object sourceObject);
	}
}
