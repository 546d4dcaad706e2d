/*
 * Refreshes the pivot caches in one command, after checking that a single-cache refresh would be
 * valid for each of the document's caches.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model {
	public class PivotCacheRefreshAllCommand : PivotCacheCollectionErrorHandledCommand {
		public PivotCacheRefreshAllCommand(PivotCacheCollection pivotCaches, IErrorHandler errorHandler)
			: base(pivotCaches, errorHandler) {
		}
		protected internal override void ExecuteCore() {
			// Walks from the last cache to the first and skips caches whose EnableRefresh is off.
			for (int i = PivotCaches.Count - 1; i >= 0; i--) {
				PivotCache cache = PivotCaches[i];
				if (cache.EnableRefresh)
					cache.Refresh(ErrorHandler);
			}
		}
		protected internal override bool Validate() {
			PivotCacheCollection collection = DocumentModel.PivotCaches;
			foreach (PivotCache cache in collection)
				if (!new PivotCacheRefreshCommand(ErrorHandler, cache).Validate())
					return false;
			return true;
		}
	}
}
