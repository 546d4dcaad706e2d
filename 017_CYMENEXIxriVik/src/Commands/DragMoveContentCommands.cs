/*
 * Declares the copy and move variants of a drag-and-drop content command. They differ in the
 * CopyContent flag and command Id, and only the copy variant changes the anchor check.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class DragCopyContentCommand : DragMoveContentCommandBase {
		#region Constructors
		public DragCopyContentCommand(IRichEditControl control) : base(control) { }
		public DragCopyContentCommand(IRichEditControl control, DocumentModelPosition targetPosition) : base(control, targetPosition) { }
		#endregion
		protected internal override bool CopyContent { get { return true; } }
		#region Public Properties
		public override RichEditCommandId Id { get { return RichEditCommandId.DragCopyContent; } }
		#endregion
		/// <summary>
		/// The anchor counts as after the selection once the offset reaches the selection length:
		/// offset 5 with length 5 gives true, and offset 4 gives false.
		/// </summary>
		protected override bool CheckAnchorAfterSelection(int offset, int selectionLength) {
			return offset >= selectionLength;
		}
	}
	public class DragMoveContentCommand : DragMoveContentCommandBase {
		#region Constructors
		public DragMoveContentCommand(IRichEditControl control) : base(control) { }
		public DragMoveContentCommand(IRichEditControl control, DocumentModelPosition targetPosition) : base(control, targetPosition) { }
		#endregion
		/// <summary>
		/// This variant keeps the base class's anchor check.
		/// </summary>
		protected internal override bool CopyContent { get { return false; } }
		#region Public Properties
		public override RichEditCommandId Id { get { return RichEditCommandId.DragMoveContent; } }
		#endregion
	}
}
