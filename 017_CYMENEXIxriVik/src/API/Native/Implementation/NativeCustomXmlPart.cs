/*
 * Maintains the public list of custom XML parts for a NativeDocument. Public Add, Insert,
 * RemoveAt, Remove and Clear never edit the list directly. Each one records a history item on the
 * document model and executes it. The list itself changes only through the internal AddNative,
 * InsertNative, RemoveAtNative and Invalidate methods. For this reason Add and Insert read their
 * return value back out of the list after the history item has run. Lookups by string content
 * build a temporary part and compare it with Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.API.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCustomXmlPart
	public class NativeCustomXmlPart : NativeOfficeCustomXmlPart<ICustomXmlPart>, ICustomXmlPart {
		public NativeCustomXmlPart() {
		}
	}
	#endregion
	#region NativeCustomXmlPartCollection
	class NativeCustomXmlPartCollection : CustomXmlPartCollection {
		readonly NativeDocument document;
		/// <summary>
		/// Native wrappers kept in list order. Count, the indexer and both enumerators all read
		/// from this list.
		/// </summary>
		readonly List<ICustomXmlPart> innerList;
		public NativeCustomXmlPartCollection(NativeDocument document) {
			Guard.ArgumentNotNull(document, "document");
			this.document = document;
			innerList = new List<ICustomXmlPart>();
		}
		protected internal DocumentModel Model { get { return document.DocumentModel; } }
		#region ISimpleCollection<ICustomXmlPart> implemenation
		public int Count { get { return innerList.Count; } }
		public ICustomXmlPart this[int index] { get { return innerList[index]; } }
		#region ICollection<ICustomXmlPart> implementation
		bool ICollection.IsSynchronized { get { return ((ICollection)innerList).IsSynchronized; } }
		object ICollection.SyncRoot { get { return ((ICollection)innerList).SyncRoot; } }
		/// <summary>
		/// Copies a snapshot array of the whole list into array, starting at index. Array.Copy
		/// throws if the target is too short.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) {
			Array.Copy(innerList.ToArray(), 0, array, index, innerList.Count);
		}
		#endregion
		#region IEnumerable<ICustomXmlPart> implementation
		public IEnumerator<ICustomXmlPart> GetEnumerator() {
			return innerList.GetEnumerator();
		}
		#endregion
		#region IEnumerable implementation
		IEnumerator IEnumerable.GetEnumerator() {
			return innerList.GetEnumerator();
		}
		#endregion
		#endregion
		#region CustomXmlPartCollection implementation
		public ICustomXmlPart Add() {
			return AddCore(new CYMENEX.IxriVik.Model.CustomXmlPart());
		}
		public ICustomXmlPart Add(XmlDocument document) {
			return AddCore(new CYMENEX.IxriVik.Model.CustomXmlPart(document));
		}
		/// <summary>
		/// The content is parsed through SafeXml.CreateDocument into the new model part before any
		/// history item is created.
		/// </summary>
		public ICustomXmlPart Add(string content) {
			CYMENEX.IxriVik.Model.CustomXmlPart customXmlPart = new CYMENEX.IxriVik.Model.CustomXmlPart();
			customXmlPart.CustomXmlPartDocument = SafeXml.CreateDocument(content);
			return AddCore(customXmlPart);
		}
		public ICustomXmlPart Insert(int index) {
			return InsertCore(index, new CYMENEX.IxriVik.Model.CustomXmlPart());
		}
		public ICustomXmlPart Insert(int index, XmlDocument document) {
			return InsertCore(index, new CYMENEX.IxriVik.Model.CustomXmlPart(document));
		}
		public ICustomXmlPart Insert(int index, string content) {
			CYMENEX.IxriVik.Model.CustomXmlPart customXmlPart = new CYMENEX.IxriVik.Model.CustomXmlPart();
			customXmlPart.CustomXmlPartDocument = SafeXml.CreateDocument(content);
			return InsertCore(index, customXmlPart);
		}
		public void RemoveAt(int index) {
			RemoveAtCore(index);
		}
		/// <summary>
		/// Removing a part that is not in the list does nothing, because IndexOf returns -1.
		/// </summary>
		public void Remove(ICustomXmlPart customXmlPart) {
			int index = IndexOf(customXmlPart);
			if (index >= 0)
				RemoveAtCore(index);
		}
		/// <summary>
		/// Matches by building a temporary part from content. Null or empty content gives a part
		/// with no document set.
		/// </summary>
		public int IndexOf(string content) {
			return IndexOf(FromString(content));
		}
		/// <summary>
		/// Linear scan using each stored part's Equals. It returns the first match, so with
		/// duplicates the lowest index wins, or -1 if nothing matches.
		/// </summary>
		public int IndexOf(ICustomXmlPart customXmlPart) {
			int count = Count;
			for (int i = 0; i < count; i++)
				if (this[i].Equals(customXmlPart))
					return i;
			return -1;
		}
		public bool Contains(string content) {
			return Contains(FromString(content));
		}
		public bool Contains(ICustomXmlPart customXmlPart) {
			return IndexOf(customXmlPart) >= 0;
		}
		/// <summary>
		/// Returns early when the model has no parts, so no history item is recorded for an empty
		/// clear. Otherwise the clear runs as a history item on the model.
		/// </summary>
		public void Clear() {
			document.CheckValid();
			if (Model.CustomXmlParts.Count == 0)
				return;
			ClearCustomXmlPartsHistoryItem item = new ClearCustomXmlPartsHistoryItem(Model);
			Model.History.Add(item);
			item.Execute();
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Records the list size before executing. If Execute grew the list, the new wrapper sits
		/// at the old size: 3 parts before gives innerList[3]. If the size did not grow, null is
		/// returned.
		/// </summary>
		ICustomXmlPart AddCore(CYMENEX.IxriVik.Model.CustomXmlPart customXmlPart) {
			document.CheckValid();
			int count = Count;
			AddCustomXmlPartHistoryItem item = new AddCustomXmlPartHistoryItem(Model);
			item.Item = customXmlPart;
			Model.History.Add(item);
			item.Execute();
			if (count < Count)
				return innerList[count];
			return null;
		}
		/// <summary>
		/// After Execute, returns the wrapper at index if the list now reaches that far, and null
		/// otherwise. For example, index 2 in a list that now holds 5 parts returns innerList[2].
		/// </summary>
		ICustomXmlPart InsertCore(int index, CYMENEX.IxriVik.Model.CustomXmlPart customXmlPart) {
			document.CheckValid();
			InsertCustomXmlPartHistoryItem item = new InsertCustomXmlPartHistoryItem(Model);
			item.Index = index;
			item.Item = customXmlPart;
			Model.History.Add(item);
			item.Execute();
			if (index < Count)
				return innerList[index];
			return null;
		}
		/// <summary>
		/// Shared by RemoveAt and Remove. The index is passed to the history item unchanged.
		/// </summary>
		void RemoveAtCore(int index) {
			RemoveAtCustomXmlPartHistoryItem item = new RemoveAtCustomXmlPartHistoryItem(Model);
			item.Index = index;
			Model.History.Add(item);
			item.Execute();
		}
		#endregion
		/// <summary>
		/// Each incoming part is rewrapped through ConvertToNative rather than stored as given.
		/// </summary>
		internal void AddNative(ICustomXmlPart customXmlPart) {
			innerList.Add(ConvertToNative(customXmlPart));
		}
		internal void InsertNative(int index, ICustomXmlPart customXmlPart) {
			innerList.Insert(index, ConvertToNative(customXmlPart));
		}
		internal void RemoveAtNative(int index) {
			innerList.RemoveAt(index);
		}
		NativeCustomXmlPart FromString(string content) {
			NativeCustomXmlPart result = new NativeCustomXmlPart();
			if (!string.IsNullOrEmpty(content))
				result.CustomXmlPartDocument = SafeXml.CreateDocument(content);
			return result;
		}
		/// <summary>
		/// Casts to OfficeCustomXmlPart, so any other ICustomXmlPart implementation throws
		/// InvalidCastException. Only the GUID and the XML document are carried over to the new
		/// wrapper.
		/// </summary>
		NativeCustomXmlPart ConvertToNative(ICustomXmlPart customXmlPart) {
			NativeCustomXmlPart customXmlPartCore = new NativeCustomXmlPart();
			customXmlPartCore.CustomXmlGuid = ((OfficeCustomXmlPart)customXmlPart).CustomXmlGuid;
			customXmlPartCore.CustomXmlPartDocument = ((OfficeCustomXmlPart)customXmlPart).CustomXmlPartDocument;
			return customXmlPartCore;
		}
		/// <summary>
		/// Empties the wrapper list, after which Count reports 0.
		/// </summary>
		internal void Invalidate() {
			innerList.Clear();
		}
	}
	#endregion
}
