/*
 * Sends pivot, filter, defined-name, drawing and sheet events to the document's timeline caches or
 * to a sheet's timelines, and removes any entry whose callback returns false. All sends go through
 * the generic SendNotification, which walks from the last index down, so removing by index does
 * not shift items it has not visited yet. A thread-static counter drops any send started while
 * another one is running on the same thread. Removing a timeline also removes its cache once no
 * sheet uses it. Removing a cache removes its defined name, the timelines that use it, and its
 * pivot cache when that cache is no longer needed.
 */
using CYMENEX.Export.Xl.Pivot;
using CYMENEX.Office;
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class TimelineNotifications {
		/// <summary>
		/// Each thread has its own counter, so a send on one thread never blocks a send on another.
		/// </summary>
		[ThreadStatic]
		static int notificationCounter;
		/// <summary>
		/// The wrapper always returns true, so Action callbacks never cause a cache to be removed.
		/// </summary>
		static void SendNotification(DocumentModel documentModel, Action<TimelineCache> sendNotification) {
			SendNotification(documentModel, (TimelineCache x) => { sendNotification(x); return true; });
		}
		/// <summary>
		/// A cache whose callback returns false is removed, together with its timelines, by
		/// RemoveTimelineCache.
		/// </summary>
		static void SendNotification(DocumentModel documentModel, Func<TimelineCache, bool> sendNotification) {
			SendNotification(documentModel.TimelineCaches, sendNotification, i => RemoveTimelineCache(documentModel, i));
		}
		static void SendNotification<T>(SimpleCollection<T> collection, Func<T, bool> sendNotification, Action<int> onFail) {
			// An empty collection or a nested call returns at once, so sends raised from inside a
			// callback or a removal are lost rather than run.
			if(collection.Count == 0 || notificationCounter > 0) return;
			notificationCounter++;
			try {
				// Going from the end down means that, with three items, removing index 2 leaves
				// indexes 1 and 0 still valid for the next steps.
				for(int i = collection.Count - 1; i >= 0; i--)
					if(!sendNotification(collection[i])) onFail(i);
			}
			finally {
				// Runs even when a callback throws, so one failure does not block all later sends
				// on this thread.
				notificationCounter--;
			}
		}
		public static bool CanChangePivotCache(PivotTable table) {
			// Any single cache can refuse the change. With no timeline caches the result is true.
			return table.DocumentModel.TimelineCaches.InnerList.TrueForAll(x => x.CanChangePivotCache(table));
		}
		public static void OnPivotCacheChanged(PivotCache oldCache, PivotCache newCache) {
			SendNotification(newCache.DocumentModel, x => x.OnPivotCacheChanged(oldCache, newCache));
		}
		public static void OnPivotCacheRefreshed(PivotCache pivotCache) {
			SendNotification(pivotCache.DocumentModel, x => x.OnPivotCacheRefreshed(pivotCache));
		}
		public static void OnPivotCacheRefreshed(PivotTable pivotTable) {
			SendNotification(pivotTable.DocumentModel, x => x.OnPivotCacheRefreshed(pivotTable));
		}
		public static void OnPivotFilterChanged(PivotTable pivotTable, int fieldIndex, PivotFilterType newType, PivotFilter pivotFilter) {
			SendNotification(pivotTable.DocumentModel, x => x.OnPivotFilterChanged(pivotTable, fieldIndex, newType, pivotFilter));
		}
		public static void OnPivotFieldFiltersClear(PivotTable pivotTable, int fieldIndex, PivotFilterClearType clearType, IErrorHandler errorHandler) {
			SendNotification(pivotTable.DocumentModel, x => x.OnPivotFieldFiltersClear(pivotTable, fieldIndex, clearType, errorHandler));
		}
		public static void OnPivotFiltersClear(PivotTable pivotTable, bool shouldUnHideItems, IErrorHandler errorHandler) {
			SendNotification(pivotTable.DocumentModel, x => x.OnPivotFiltersClear(pivotTable, shouldUnHideItems, errorHandler));
		}
		public static void OnUpdateDynamicFilter(PivotTable pivotTable, int fieldIndex, PivotAutoFilter pivotFilter) {
			// Only the first entry of FilterColumns is passed on to the caches.
			SendNotification(pivotTable.DocumentModel, x => x.OnUpdateDynamicFilter(pivotTable, fieldIndex, pivotFilter.FilterColumns[0]));
		}
		public static void OnPivotTableRemoved(PivotTable table) {
			SendNotification(table.DocumentModel, x => x.OnPivotTableRemoved(table));
		}
		public static void OnDrawingRemoved(TimelineFloatingObject TimelineObject) {
			Worksheet sheet = TimelineObject.Worksheet;
			// The predicate is false only for the timeline that owns this drawing. That timeline
			// is removed without deleting the drawing again.
			SendNotification(sheet.Timelines, x => x.FloatingObject != TimelineObject, i => RemoveTimeline(sheet, i, false));
		}
		public static void OnDefinedNameRemoved(DefinedName name) {
			SendNotification(name.Workbook, x => x.OnDefinedNameRemoved(name));
		}
		public static void OnDefinedNameRenamed(DefinedName name, string oldName) {
			SendNotification(name.Workbook, x => x.OnDefinedNameRenamed(name, oldName));
		}
		public static void OnSheetRemoved(Worksheet sheet) {
			// The callback always returns false, so every timeline on the sheet is removed, its
			// drawing is deleted, and any cache left unused is dropped.
			SendNotification(sheet.Timelines, x => false, i => RemoveTimeline(sheet, i, true));
		}
		/// <summary>
		/// The cache is removed first. Then every timeline that uses it, on every sheet, is removed
		/// from the back of the list and its drawing deleted.
		/// </summary>
		static void RemoveTimelineCache(DocumentModel documentModel, int index) {
			TimelineCache cache = documentModel.TimelineCaches[index];
			RemoveTimelineCacheCore(documentModel, cache);
			foreach (Worksheet sheet in documentModel.Sheets) {
				for(int i = sheet.Timelines.Count - 1; i >= 0; i--) {
					Timeline Timeline = sheet.Timelines[i];
					if(Timeline.Cache == cache)
						RemoveTimelineCore(sheet, Timeline, i, true);
				}
			}
		}
		static void RemoveTimeline(Worksheet sheet, int index, bool shouldRemoveDrawingObject) {
			Timeline Timeline = sheet.Timelines[index];
			RemoveTimelineCore(sheet, Timeline, index, shouldRemoveDrawingObject);
			// The cache is dropped only when no timeline left on any sheet still refers to it.
			if(!IsReferenced(sheet.Workbook, Timeline.Cache))
				RemoveTimelineCacheCore(sheet.Workbook, Timeline.Cache);
		}
		static void RemoveTimelineCore(Worksheet sheet, Timeline Timeline, int index, bool shouldRemoveDrawingObject) {
			sheet.Timelines.RemoveAt(index);
			if(shouldRemoveDrawingObject)
				Timeline.FloatingObject.Delete();
		}
		static void RemoveTimelineCacheCore(DocumentModel documentModel, TimelineCache cache) {
			documentModel.TimelineCaches.Remove(cache);
			documentModel.RemoveDefinedName(cache.Name);
			PivotCache pivotCache = GetPivotCache(cache);
			// This check runs after the cache was taken out of TimelineCaches, so it does not
			// count itself. The pivot cache is removed only if it is marked TimelineData and no
			// other timeline cache uses it.
			if(pivotCache != null && pivotCache.TimelineData && !IsReferenced(documentModel, pivotCache))
				documentModel.PivotCaches.Remove(pivotCache);
		}
		static bool IsReferenced(DocumentModel documentModel, TimelineCache cache) {
			return documentModel.Sheets.InnerList.Exists(sheet =>
				sheet.Timelines.InnerList.Exists(Timeline => Timeline.Cache == cache));
		}
		static bool IsReferenced(DocumentModel documentModel, PivotCache pivotCache) {
			return documentModel.TimelineCaches.InnerList.Exists(cache => GetPivotCache(cache) == pivotCache);
		}
		static PivotCache GetPivotCache(TimelineCache cache) {
			// Returns null when the cache or its State is null.
			return cache?.State?.PivotCache;
		}
	}
}
