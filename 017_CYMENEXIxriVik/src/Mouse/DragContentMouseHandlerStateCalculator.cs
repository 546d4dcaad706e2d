/*
 * Decides during a drag whether content can be dropped at a hit-test point, and redraws the view
 * while dragging. A drop needs a hit test down to character level and an editable character range.
 * The target must also be the same piece table, either directly or through the text box inside a
 * floating drawing object. The position and drag-start hooks are virtual no-ops for subclasses to
 * override.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.Portable.Input;
using CYMENEX.IxriVik.Mouse.Suggestions;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Mouse {
	public class DragContentMouseHandlerStateCalculator {
		readonly IInnerRichEditControlOwner owner;
		internal DragContentMouseHandlerStateCalculator(IInnerRichEditControlOwner owner) {
			this.owner = owner;
		}
		public DragContentMouseHandlerStateCalculator()
			: this(null) {
		}
		public virtual bool CanDropContentTo(RichEditHitTestResultCore hitTestResult, PieceTable pieceTable) {
			if(hitTestResult.DetailsLevel < DocumentLayoutDetailsLevel.Character)
				return false;
			CharacterBox character = hitTestResult.Character;
			// Each end of the character becomes a log position as its run's start plus the offset,
			// and the range between them must be editable.
			if(character != null && !pieceTable.CanEditRange(pieceTable.GetRunLogPosition(character.StartPos.RunIndex) + character.StartPos.Offset,
				pieceTable.GetRunLogPosition(character.EndPos.RunIndex) + character.EndPos.Offset))
				return false;
			if(hitTestResult.PageArea.PieceTable == pieceTable) {
				return true;
			}
			else if(pieceTable.ContentType.IsTextBox && hitTestResult.FloatingObjectBox != null) {
				DrawingObjectContainerRun container = hitTestResult.FloatingObjectBox.GetRun(hitTestResult.FloatingObjectBox.PieceTable) as DrawingObjectContainerRun;
				if(container == null)
					return false;
				ShapeTextBox textBox = new DrawingObjectPropertiesAccessor(container.DrawingObject).TextBox;
				if(textBox == null)
					return false;
				return textBox.Content.PieceTable == pieceTable;
			}
			return false;
		}
		public virtual DocumentModelPosition UpdateDocumentModelPosition(DocumentModelPosition pos) {
			return pos;
		}
		public virtual void UpdateVisualState() {
			// With a null owner or no inner control, there is no handler and nothing is redrawn.
			RichEditMouseHandler mouseHandler = (object)owner != null && owner.InnerControl != null ? owner.InnerControl.MouseHandler as RichEditMouseHandler : null;
			bool hasMouseHandler = (object)mouseHandler != null && mouseHandler.TableViewInfo != null;
			bool isTableGridLinesAlwaysVisible = (object)owner != null && owner.InnerControl != null && owner.InnerControl.DocumentModel.TableOptions.GridLines == RichEditTableGridLinesVisibility.VisibleWhileDragging;
			// Redraws only when table view info exists and grid lines are set to show while
			// dragging.
			if(hasMouseHandler && isTableGridLinesAlwaysVisible)
				owner.Redraw();
		}
		public virtual void OnInternalDragStart() {
		}
	}
}
