/*
 * Connects document-model change notifications to an editor view. The handler is built from the
 * view's formatter, and it routes the selection, spell and page-layout hooks to that view. Before
 * the base notification runs, it reacts to a switch of the active piece table and clears the
 * view's active object. LoadDocumentParameters only holds load settings and has no logic here.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Formatting;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal {
	public class LoadDocumentParameters {
		public string FileName { get; set; }
		public string SourceUri { get; set; }
		public bool LoadAsTemplate { get; set; }
		public bool LeaveStreamOpen { get; set; }
		public bool ForceUseSourceUri { get; set; }
	}
	public class ControlDocumentChangesHandler: DocumentChangesHandler {
		readonly RichEditView view;
		public ControlDocumentChangesHandler(RichEditView view)
			: base(view.Formatter) {
			this.view = view;
		}
		public RichEditView View { get { return view; } }
		public override DocumentModelPosition NotifyDocumentChanged(PieceTable pieceTable, DocumentModelDeferredChanges changes, bool debugSuppressControllerReset, DocumentLayoutResetType documentLayoutResetType) {
			// The view is told about the piece table switch before the base handler processes the
			// change.
			if ((changes.ChangeActions & DocumentModelChangeActions.ActivePieceTableChanged) != 0)
				View.OnActivePieceTableChanged();
			// The active object is cleared on every notification, whatever change flags are set.
			View.ActiveObject = null;
			return base.NotifyDocumentChanged(pieceTable, changes, debugSuppressControllerReset, documentLayoutResetType);
		}
		protected override void ProcessSelectionChanges(DocumentModelChangeActions changeActions) {
			View.ProcessSelectionChanges(changeActions);
		}
		protected override void ProcessSpellChanges(DocumentModelChangeActions changeActions) {
			// Unchecked spell intervals are reset only when this flag is present; all other spell
			// actions are ignored.
			if ((changeActions & DocumentModelChangeActions.ResetUncheckedIntervals) != 0)
				View.DocumentModel.ResetUncheckedSpellIntervals();
		}
		/// <summary>
		/// Pages are always reset with the running-height generation strategy.
		/// </summary>
		protected override void ResetPages() { View.ResetPages(IxriVik.Internal.PrintLayout.PageGenerationStrategyType.RunningHeight); }
		protected override void GeneratePages() { View.GeneratePages(); }
		protected override void SubscribePageFormattingComplete() { View.SubscribePageFormattingComplete(); }
		protected override void UnsubscribePageFormattingComplete() { View.UnsubscribePageFormattingComplete(); }
	}
}
