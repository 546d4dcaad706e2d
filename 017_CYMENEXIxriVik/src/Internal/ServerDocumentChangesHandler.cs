/*
 * Change handler for use without a view, driven only by the background formatter passed to it.
 * Every selection, spell and paging hook is an empty override. Notifications whose reset type is
 * None are dropped and return null instead of reaching the base handler.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Formatting;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal {
	public class ServerDocumentChangesHandler: DocumentChangesHandler {
		public ServerDocumentChangesHandler(BackgroundFormatter formatter)
			: base(formatter) {
		}
		public override DocumentModelPosition NotifyDocumentChanged(PieceTable pieceTable, DocumentModelDeferredChanges changes, bool debugSuppressControllerReset, DocumentLayoutResetType documentLayoutResetType) {
			// With no layout reset requested, callers get null rather than a position.
			if (documentLayoutResetType == DocumentLayoutResetType.None)
				return null;
			else
				return base.NotifyDocumentChanged(pieceTable, changes, debugSuppressControllerReset, documentLayoutResetType);
		}
		/// <summary>
		/// Selection and spell changes have no effect in this handler.
		/// </summary>
		protected override void ProcessSelectionChanges(DocumentModelChangeActions changeActions) {
		}
		protected override void ProcessSpellChanges(DocumentModelChangeActions changeActions) {
		}
		protected override void ResetPages() { }
		protected override void GeneratePages() { }
		protected override void SubscribePageFormattingComplete() { }
		protected override void UnsubscribePageFormattingComplete() { }
	}
}
