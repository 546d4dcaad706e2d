/*
 * Keeps undo and redo stacks of history steps. Undoing or redoing runs the popped step and pushes
 * the inverse step it returns onto the opposite stack. Adding a new step discards all pending redo
 * steps.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraEditors.OtherDialogs.PaletteEditor {
    class HistoryManager {
        Stack<HistoryAction> redoStackCore;
        Stack<HistoryAction> undoStackCore;
        Stack<HistoryAction> RedoStack {
            get {
                // Each stack is created on first access.
                if(redoStackCore == null)
                    redoStackCore = new Stack<HistoryAction>();
                return redoStackCore;
            }
        }
        Stack<HistoryAction> UndoStack {
            get {
                if(undoStackCore == null)
                    undoStackCore = new Stack<HistoryAction>();
                return undoStackCore;
            }
        }
        public void Add(HistoryAction action) {
            UndoStack.Push(action);
            RedoStack.Clear();
        }
        public void Redo() {
            // Pop throws on an empty stack, so callers check CanRedo first.
            var action = RedoStack.Pop();
            UndoStack.Push(action.Execute());
        }
        public void Undo() {
            // Pop throws on an empty stack, so callers check CanUndo first.
            var action = UndoStack.Pop();
            RedoStack.Push(action.Execute());
        }
        public bool CanRedo {
            get { return RedoStack.Count > 0; }
        }
        public bool CanUndo {
            get { return UndoStack.Count > 0; }
        }
    }
}
