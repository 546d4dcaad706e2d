/*
 * Supports worksheet slicers with a row enumerator limited to visible rows, slicer style lists
 * that can gain a default style, and a static notifier that passes document events on to each
 * slicer cache or slicer. A slicer cache, or a slicer, whose callback reports that it cannot
 * survive the event is removed, and the removal cascades. Dropping a cache deletes every slicer
 * that uses it on every sheet. Dropping a slicer drops its cache once no slicer still uses it.
 * Dropping a cache also removes a pivot cache flagged SlicerData once no slicer cache points at
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Model {
	#region ExistingVisibleRowsEnumerator<T>
	/// <summary>
	/// Narrows the base enumeration by overriding IsValidItem, so an index counts only if the
	/// visibility map marks it true; the base filter predicate is passed through unchanged.
	/// </summary>
	public class ExistingVisibleRowsEnumerator<T> : ExistingRowsEnumerator<T> where T : IRowBase {
		readonly IRowsVisibility rowsVisibility;
		public ExistingVisibleRowsEnumerator(IRowsVisibility rowsVisibility, IList<T> rows, int nearItemIndex, int farItemIndex, bool reverseOrder, Predicate<T> filter)
			: base(rows, nearItemIndex, farItemIndex, reverseOrder, filter) {
			this.rowsVisibility = rowsVisibility;
		}
		protected override bool IsValidItem(int index) {
			// The row's position in the list is used directly as the key into the visibility map.
			return rowsVisibility[index];
		}
	}
	#endregion
	#region SlicerStyleCollection  
	public class SlicerStyleCollection : List<SlicerStyle> {
		#region Properties
		public string DefaultSlicerStyleName { get; set; }
		#endregion
		public SlicerStyleCollection() {
			// Set here but writable, so a caller may change the name before calling
			// AddDefaultStyle.
			DefaultSlicerStyleName = "SlicerStyleLight1";
		}
		public void AddDefaultStyle() {
			// Matches by exact, case-sensitive name, so repeated calls add the style at most once.
			if (!Exists(x => x.Name == DefaultSlicerStyleName))
				Add(new SlicerStyle(DefaultSlicerStyleName));
		}
	}
	#endregion
	#region SlicerStyleElementCollection
	public class SlicerStyleElementCollection : List<SlicerStyleElement> {
	}  
	#endregion
	#region SlicerStyleElement
	public class SlicerStyleElement {
		#region Properties
		public SlicerStyleElementType Type { get; set; }
		public int DifferentialFormatIndex { get; set; }
		#endregion
	}
	#endregion
	#region SlicerNotifications
	public static class SlicerNotifications {
		#region Fields
		/// <summary>
		/// Static, so it is shared by every document model; a nonzero value means a notification
		/// pass is already running.
		/// </summary>
		static int notificationCounter;
		#endregion
		#region SendNotifications
		static void SendNotification(DocumentModel documentModel, Action<SlicerCache> sendNotification) {
			// Wraps the action as a callback that always reports success, so no cache is ever
			// removed on this path.
			SendNotification(documentModel, x => {
				sendNotification(x);
				return true;
			});
		}
		static void SendNotification(DocumentModel documentModel, Func<SlicerCache, bool> sendNotification) {
			// A callback returning false removes the slicer cache at that index, along with its
			// dependents.
			SendNotification(documentModel.SlicerCaches, sendNotification, i => RemoveSlicerCache(documentModel, i));
		}
		static void SendNotification<T>(Office.SimpleCollection<T> collection, Func<T, bool> sendNotification, Action<int> onFail) {
			// Events raised while a pass is already running, such as those caused by the removals
			// themselves, are ignored rather than handled again.
			if (collection.Count == 0 || notificationCounter > 0)
				return;
			notificationCounter++;
			try {
				// Walks from the end, so removing item i leaves the indices still to visit
				// unchanged. For example, with three items, removing item 2 leaves items 0 and 1
				// in place for the next steps.
				for (int i = collection.Count - 1; i >= 0; i--)
					if (!sendNotification(collection[i]))
						onFail(i);
			}
			finally {
				// Runs in finally, so an exception thrown by a callback cannot leave notifications
				// blocked for good.
				notificationCounter--;
			}
		}
		#endregion
		public static bool CanChangePivotCache(PivotTable table) {
			// Every cache must agree; with no caches the result is true.
			return table.DocumentModel.SlicerCaches.InnerList.TrueForAll(x => x.CanChangePivotCache(table));
		}
		public static void OnPivotCacheChanged(PivotCache oldCache, PivotCache newCache) {
			SendNotification(newCache.DocumentModel, x => x.OnPivotCacheChanged(oldCache, newCache));
		}
		public static void OnPivotCacheRefreshed(PivotCache pivotCache, PivotTableCacheRefreshInfo refreshInfo) {
			SendNotification(pivotCache.DocumentModel, x => x.OnPivotCacheRefreshed(pivotCache, refreshInfo));
		}
		public static void OnPivotCacheRefreshed(PivotTable pivotTable, PivotTableCacheRefreshInfo refreshInfo) {
			SendNotification(pivotTable.DocumentModel, x => x.OnPivotCacheRefreshed(pivotTable, refreshInfo));
		}
		public static void OnTableRemoved(Table table) {
			SendNotification(table.DocumentModel, x => x.OnTableRemoved(table));
		}
		public static void OnTableColumnRemoved(TableColumn column) {
			SendNotification(column.DocumentModel, x => x.OnTableColumnRemoved(column));
		}
		public static void OnPivotTableRemoved(PivotTable table) {
			SendNotification(table.DocumentModel, x => x.OnPivotTableRemoved(table));
		}
		public static void OnDrawingRemoved(SlicerFloatingObject slicerObject) {
			Worksheet sheet = slicerObject.Worksheet;
			// Only slicers shown by this drawing fail, and they are removed without deleting the
			// drawing again.
			SendNotification(sheet.Slicers, x => x.FloatingObject != slicerObject, i => RemoveSlicer(sheet, i, false));
		}
		public static void OnDefinedNameRemoved(DefinedName name) {
			SendNotification(name.Workbook, x => x.OnDefinedNameRemoved(name));
		}
		public static void OnDefinedNameRenamed(DefinedName name, string oldName) {
			SendNotification(name.Workbook, x => x.OnDefinedNameRenamed(name, oldName));
		}
		public static void OnSheetRemoved(Worksheet sheet) {
			// Every slicer on the sheet fails, so each one is removed together with its drawing.
			SendNotification(sheet.Slicers, x => false, i => RemoveSlicer(sheet, i, true));
		}
		#region RemoveSlicer
		static void RemoveSlicerCache(DocumentModel documentModel, int index) {
			SlicerCache cache = documentModel.SlicerCaches[index];
			RemoveSlicerCacheCore(documentModel, cache);
			// Each sheet is scanned from the end because RemoveSlicerCore shifts the later slicers
			// down.
			foreach (Worksheet sheet in documentModel.Sheets)
				for (int i = sheet.Slicers.Count - 1; i >= 0; i--) {
					Slicer slicer = sheet.Slicers[i];
					if (slicer.Cache == cache)
						RemoveSlicerCore(sheet, slicer, i, true);
				}
		}
		static void RemoveSlicer(Worksheet sheet, int index, bool shouldRemoveDrawingObject) {
			Slicer slicer = sheet.Slicers[index];
			RemoveSlicerCore(sheet, slicer, index, shouldRemoveDrawingObject);
			// Checked after this slicer is gone, so the cache is dropped only when no other slicer
			// on any sheet still uses it.
			if (!IsReferenced(sheet.Workbook, slicer.Cache))
				RemoveSlicerCacheCore(sheet.Workbook, slicer.Cache);
		}
		static void RemoveSlicerCore(Worksheet sheet, Slicer slicer, int index, bool shouldRemoveDrawingObject) {
			sheet.Slicers.RemoveAt(index);
			if (shouldRemoveDrawingObject)
				slicer.FloatingObject.Delete();
		}
		static void RemoveSlicerCacheCore(DocumentModel documentModel, SlicerCache cache) {
			documentModel.SlicerCaches.Remove(cache);
			// Also removes the defined name that carries the cache's name.
			documentModel.RemoveDefinedName(cache.Name);
			PivotCache pivotCache = GetPivotCache(cache);
			// The slicer cache is already out of the list, so it does not count as a reference to
			// its own pivot cache.
			if (pivotCache != null && pivotCache.SlicerData && !IsReferenced(documentModel, pivotCache))
				documentModel.PivotCaches.Remove(pivotCache);
		}
		#endregion
		#region IsReferenced
		static bool IsReferenced(DocumentModel documentModel, SlicerCache cache) {
			return documentModel.Sheets.InnerList.Exists(sheet => sheet.Slicers.InnerList.Exists(slicer => slicer.Cache == cache));
		}
		static bool IsReferenced(DocumentModel documentModel, PivotCache pivotCache) {
			return documentModel.SlicerCaches.InnerList.Exists(cache => GetPivotCache(cache) == pivotCache);
		} 
		#endregion
		#region GetPivotCache
		static PivotCache GetPivotCache(SlicerCache cache) {
			// A cache that is not a pivot slicer cache yields null, and the pivot cache cleanup
			// above then does nothing.
			var slicerCache = cache as PivotSlicerCache;
			if (slicerCache == null)
				return null;
			var data = slicerCache.Data as SlicerCacheData;
			if (data != null)
				return data.PivotCache;
			// Any data that is not SlicerCacheData is read as OLAP slicer data.
			return ((OlapSlicerCacheData)slicerCache.Data).PivotCache;
		}
		#endregion
	}
	#endregion
	#region ReferencedPivotTableCollection
	public class ReferencedPivotTableCollection : Office.UndoableCollection<PivotTable> {
		public ReferencedPivotTableCollection(DocumentModel documentModel)
			: base(documentModel.MainPart) {
		}
		public override PivotTable DeserializeItem(IHistoryReader reader) {
			// Reads an integer id and resolves it through the reader; an object that is not a
			// PivotTable comes back as null.
			return reader.GetObject(reader.ReadInt32()) as PivotTable;
		}
	}
	#endregion
	#region OlapSlicerCacheLevels
	public class OlapSlicerCacheLevels : List<OlapSlicerCacheLevel> {
	}
	#endregion
	#region OlapSlicerCacheRanges
	public class OlapSlicerCacheRanges : List<OlapSlicerCacheRange> {
	}
	#endregion
	#region OlapSlicerCacheItemCollection
	public class OlapSlicerCacheItemCollection : List<OlapSlicerCacheItem> {
	}
	#endregion
	#region OlapSlicerCacheSelections
	public class OlapSlicerCacheSelections : List<OlapSlicerCacheSelection> {
	}
	#endregion
	#region OlapSlicerHiddenItemsWithNoData
	public class OlapSlicerHiddenItemsWithNoData : List<OlapSlicerHiddenItemWithNoData> {
	}
	#endregion
}
