#region Using Directives

using CYMENEX.Office.History;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Localization;
#endregion
namespace CYMENEX.IxriVik.Commands {
	#region ImeUndoCommand
	/// <summary>
	/// Undo for input-method typing. It performs a plain history undo.
	/// </summary>
	public class ImeUndoCommand : UndoCommand {
		public ImeUndoCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.ImeUndo; } }
		protected internal override void PerformHistoryOperation(DocumentHistory history) {
			history.Undo();
		}
		/// <summary>
		/// Layout is rebuilt only from the run at the earlier end of the selection onward.
		/// </summary>
		protected internal override void InvalidateDocumentLayout() {
			DocumentModel.InvalidateDocumentLayoutFrom(DocumentModel.Selection.Interval.NormalizedStart.RunIndex);
		}
	}
	#endregion
}
