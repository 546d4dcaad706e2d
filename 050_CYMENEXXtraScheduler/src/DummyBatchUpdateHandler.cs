/*
 * No-op batch-update handler: each begin, end and cancel notification is accepted and ignored, for
 * cases where a handler is required.
 */
#region Using Directives
using CYMENEX.Utils;
#endregion

namespace CYMENEX.XtraScheduler {

	#region DummyBatchUpdateHandler
	internal class DummyBatchUpdateHandler : IBatchUpdateHandler {
		#region IBatchUpdateHandler Members
		public void OnBeginUpdate() {
		}
		public void OnCancelUpdate() {
		}
		public void OnEndUpdate() {
		}
		public void OnFirstBeginUpdate() {
		}
		public void OnLastCancelUpdate() {
		}
		public void OnLastEndUpdate() {
		}
		#endregion
	}
	#endregion
}
