/*
 * Handles mouse-up after a drag start: base handling runs first, then a collapsed caret sitting
 * just after a field code run is moved to an earlier visible position, and only then is the event
 * passed to the hyperlink click handler, which therefore sees the adjusted selection.
 */
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System.Drawing;

namespace CYMENEX.IxriVik.Mouse
{
    public class BeginMouseDragHyperlinkClickHandleHelperState : RichEditBeginMouseDragHelperState
    {
        public BeginMouseDragHyperlinkClickHandleHelperState(RichEditMouseHandler mouseHandler, MouseHandlerState dragState, Point point)
            : base(mouseHandler, dragState, point)
        {
        }
        public override void OnMouseUp(PortableMouseEventArgs e)
        {
            base.OnMouseUp(e);
            HandleMouseUp(e);
        }
        void HandleMouseUp(PortableMouseEventArgs e)
        {
            IRichEditControl control = ((RichEditMouseHandler)MouseHandler).Control;
            // Must run before the hyperlink handler call so that handler works with the corrected
            // caret.
            ValidateCursorPosition(control);
            ((RichEditMouseHandler)MouseHandler).HyperlinkClickHandler.HandleMouseUp(e);
        }
        void ValidateCursorPosition(IRichEditControl control)
        {
            DocumentModel documentModel = control.InnerControl.DocumentModel;
            Selection selection = documentModel.Selection;
            // A non-empty selection is left untouched; only a bare caret is adjusted.
            if (selection.Length != 0)
                return;
            DocumentLogPosition selectionStart = selection.Start;
            PieceTable activePieceTable = documentModel.ActivePieceTable;
            if (selectionStart <= activePieceTable.DocumentStartLogPosition)
                return;
            RunIndex runIndex;
            ParagraphIndex paragraphIndex = activePieceTable.FindParagraphIndex(selectionStart);
            DocumentLogPosition runStartLogPosition = activePieceTable.FindRunStartLogPosition(activePieceTable.Paragraphs[paragraphIndex], selectionStart, out runIndex);
            // Requires the caret to be exactly at a run start; run zero has no predecessor, and
            // excluding it also keeps runIndex - 1 valid.
            if ((runStartLogPosition != selectionStart) || (runIndex == RunIndex.Zero))
                return;
            TextRunBase prevRun = activePieceTable.Runs[runIndex - 1];
            if (!(prevRun is FieldCodeRunBase))
                return;
            IVisibleTextFilter visibleTextFilter = activePieceTable.VisibleTextFilter;
            // Example: caret at 10 and the run starts at 10, so the search starts from 11; a
            // result of 10 exits below, while a result of 7 moves the caret to 7.
            selectionStart = visibleTextFilter.GetPrevVisibleLogPosition(selectionStart + 1, true);
            if ((selectionStart < activePieceTable.DocumentStartLogPosition) || (selectionStart == selection.Start))
                return;
            ((IBatchUpdateable)control).BeginUpdate();
            try
            {
                selection.Start = selectionStart;
                selection.End = selectionStart;
            }
            finally
            {
                ((IBatchUpdateable)control).EndUpdate();
            }
        }
    }
}
