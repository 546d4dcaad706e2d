namespace CYMENEX.Pdf.Drawing {
    using System.Collections.Generic;

    /// <summary>
    /// Represents the edit history of a PDF document.
    /// </summary>
    public class PdfDocumentEditHistory {
        /// <summary>
        /// Caps the undo stack only. The redo stack can hold no more than what was popped from the
        /// undo stack.
        /// </summary>
        private const int MaxItemCount = 50000;

        /// <summary>
        /// Gets a value indicating whether an edit can be undone.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if an undo operation is possible; otherwise, <see langword="false"/>.
        /// </value>
        public bool CanUndo => undoStack.Count > 0;

        /// <summary>
        /// Gets a value indicating whether an edit can be redone.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if a redo operation is possible; otherwise, <see langword="false"/>.
        /// </value>
        public bool CanRedo => redoStack.Count > 0;

        private readonly Stack<IPdfDocumentEditHistoryItem> undoStack = new();
        private readonly Stack<IPdfDocumentEditHistoryItem> redoStack = new();

        /// <summary>
        /// Registers an edit in the history stack.
        /// </summary>
        /// <param name="item">The item to register.</param>
        public void Register(IPdfDocumentEditHistoryItem item) {
            // Once the cap is reached, new edits are silently not recorded and the redo stack is
            // left as it is.
            if(undoStack.Count < MaxItemCount) {
                undoStack.Push(item);
                // A new edit starts a new branch, so the edits that could have been redone no
                // longer apply.
                redoStack.Clear();
            }
        }

        /// <summary>
        /// Redo the next edit.
        /// </summary>
        public void Redo() {
            if(CanRedo) {
                var item = redoStack.Pop();

                item.Redo();
                undoStack.Push(item);
            }
        }

        /// <summary>
        /// Undo the last edit.
        /// </summary>
        public void Undo() {
            if(CanUndo) {
                var item = undoStack.Pop();

                item.Undo();
                // The undone item moves to the redo stack, so the two stacks together never hold
                // more items than were registered.
                redoStack.Push(item);
            }
        }

        /// <summary>
        /// Clears the history stacks, disabling both undo and redo operations.
        /// </summary>
        public void Clear() {
            undoStack.Clear();
            redoStack.Clear();
        }
    }
}
