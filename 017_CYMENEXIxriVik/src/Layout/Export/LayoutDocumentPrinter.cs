/*
 * Prints a document model through the brick printer with hidden intervals left out. It passes the
 * formatting controller's page-completion notifications on as its own PageFormattingComplete
 * event, with the same arguments and itself as sender.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.IxriVik.Layout.Export {
	public class LayoutDocumentPrinter : BrickDocumentPrinter {
		public LayoutDocumentPrinter(DocumentModel documentModel, IMeasurementAndDrawingStrategyProvider measurementAndDrawingStrategyProvider)
			: base(documentModel, measurementAndDrawingStrategyProvider, null) {
		}
		protected override bool IncludeHiddenIntervals { get { return false; } }
		#region PageFormattingComplete event
		PageFormattingCompleteEventHandler onPageFormattingComplete;
		/// <summary>
		/// The explicit accessors keep handlers in the private delegate that
		/// RaisePageFormattingComplete invokes.
		/// </summary>
		public event PageFormattingCompleteEventHandler PageFormattingComplete {
			add { onPageFormattingComplete += value; }
			remove { onPageFormattingComplete -= value; }
		}
		protected internal virtual void RaisePageFormattingComplete(PageFormattingCompleteEventArgs args) {
			// Nothing is raised when no handler is attached.
			if (onPageFormattingComplete != null)
				onPageFormattingComplete(this, args);
		}
		#endregion
		/// <summary>
		/// Both methods build the handler from the same method, so unsubscribing removes the
		/// delegate that subscribing added.
		/// </summary>
		internal override void SubscribeToFormattingControllerEvents() {
			Controller.PageFormattingComplete += new PageFormattingCompleteEventHandler(OnPageFormattingComplete);
		}
		internal override void UnsubscribeFromFormattingControllerEvents() {
			Controller.PageFormattingComplete -= new PageFormattingCompleteEventHandler(OnPageFormattingComplete);
		}
		void OnPageFormattingComplete(object sender, PageFormattingCompleteEventArgs e) {
			RaisePageFormattingComplete(e);
		}
	}
}
