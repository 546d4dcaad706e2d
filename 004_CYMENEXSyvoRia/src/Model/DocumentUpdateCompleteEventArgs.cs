/*
 * Immutable payload that hands the deferred changes of a finished document update to handlers. The
 * object is Guard-checked and stored by reference.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class DocumentUpdateCompleteEventArgs : EventArgs {
		public DocumentUpdateCompleteEventArgs(DocumentModelDeferredChanges deferredChanges) {
			Guard.ArgumentNotNull(deferredChanges, "deferredChanges");
			DeferredChanges = deferredChanges;
		}
		#region Properties
		public DocumentModelDeferredChanges DeferredChanges { get; }
		#endregion
	}
}
