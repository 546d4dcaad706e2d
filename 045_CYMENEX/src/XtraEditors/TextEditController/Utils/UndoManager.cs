/*
 * Records the latest edit as a pair of document states so it can be undone. Current holds the text
 * the edit put into the editor and Next holds the text it took out. Typing and removal calls grow
 * one state and reset the other, so consecutive edits of one kind merge. Undo removes Current's
 * range from the controller's document, swaps the pair and reinserts the new Current. Every public
 * mutator runs through Do, which skips the call while undo is locked.
 */
namespace CYMENEX.XtraEditors.TextEditController.Utils {
    using System;
    using CYMENEX.XtraEditors.TextEditController.InputHandler;
    using CYMENEX.XtraEditors.TextEditController.Rows;

    internal class UndoManager {
        public UndoManager(TextEditController controller) {
            this.controller = controller;
        }
        protected TextEditController Controller { get { return controller; } }

        /// <summary>
        /// Created lazily, so it is never null when read; Reset and SwapStates work on the backing
        /// fields directly and may leave them null.
        /// </summary>
        DocumentState Current {
            get {
                if(currentState == null)
                    currentState = new DocumentState();
                return currentState;
            }
        }
        DocumentState Next {
            get {
                if(nextState == null)
                    nextState = new DocumentState();
                return nextState;
            }
        }

        /// <summary>
        /// With remove, Current becomes an empty Remove state at scp and Next takes the composition
        /// text. Otherwise Next becomes an Insert placeholder and Current takes the text. Unlike
        /// Update, the previous content is replaced rather than merged.
        /// </summary>
        public virtual void AppendImeCompResult(string change, int line, int scp, int ecp, bool remove = false) {
            Do(() => {
                if(remove) {
                    ForceMemorizeState(Current, line, scp, DocumentStateType.Remove);
                    AppendImeCompResult(change, Next, line, scp, ecp);
                    return;
                }
                MemorizeState(Next, line, scp, DocumentStateType.Insert);
                AppendImeCompResult(change, Current, line, scp, ecp);
            });
        }
        void AppendImeCompResult(string change, DocumentState state, int line, int scp, int ecp) {
            Document doc = new Document(controller);
            doc.SetText(change, false, true);
            state.Update(doc, line, line, scp, ecp);
        }
        /// <summary>
        /// A removal clears Current, then either prepends change to an existing Remove state in
        /// Next or replaces Next with it. An insertion makes sure Next is an Insert placeholder and
        /// appends change to Current through UpdateState.
        /// </summary>
        public virtual void Update(Document change, int startLine, int scp, int endLine, int ecp, bool remove = false, bool deleteKey = false) {
            Do(() => {
                if(remove) {
                    ForceMemorizeState(Current, startLine, scp, DocumentStateType.Remove);
                    if(Next.Type == DocumentStateType.Remove) {
                        UpdateState(change, Next, startLine, scp, endLine, ecp, DocumentStateType.Remove);
                        return;
                    }
                    Next.Update(change, startLine, endLine, scp, ecp);
                    Next.Type = DocumentStateType.Remove;
                    return;
                }
                MemorizeState(Next, startLine, scp, DocumentStateType.Insert);
                UpdateState(change, Current, startLine, scp, endLine, ecp, DocumentStateType.Insert);
            });
        }
        /// <summary>
        /// Keeps a non-empty state of the same type, so consecutive edits of one kind accumulate;
        /// otherwise the state starts empty at the given position.
        /// </summary>
        void MemorizeState(DocumentState state, int startLine, int startChar, DocumentStateType ptType) {
            if(state.IsEmpty || state.Type != ptType)
                ForceMemorizeState(state, startLine, startChar, ptType);
        }
        void ForceMemorizeState(DocumentState state, int startLine, int startChar, DocumentStateType ptType) {
            state.Update(new Document(controller), startLine, startLine, startChar, startChar);
            state.Type = ptType;
        }
        /// <summary>
        /// When the state already holds text, inserted text goes at the end of its last line and
        /// removed text at 0,0, and the state keeps its original start. The end always comes from
        /// the arguments.
        /// </summary>
        void UpdateState(Document change, DocumentState state, int startLine, int startChar, int endLine, int endChar, DocumentStateType type) {
            if(state.Document != null && state.Document.HasText) {
                int lastLine = state.Document.LinesCount - 1;
                switch(type) {
                    case DocumentStateType.Insert:
                        int lastChar = state.Document.Lines[lastLine].Length;
                        state.Document.Insert(lastLine, lastChar, change);
                        break;
                    case DocumentStateType.Remove:
                    case DocumentStateType.Delete:
                        state.Document.Insert(0, 0, change);
                        break;
                }
                startChar = state.StartChar;
                startLine = state.StartLine;
                change = state.Document;
            }
            state.Update(change, startLine, endLine, startChar, endChar);
        }

        public virtual void Update(char ch, int line, int scp, int ecp, bool remove = false, bool deleteKey = false) {
            Do(() => {
                DocumentStateType type;
                int startDocLine, startDocChar;
                if(remove) {
                    type = deleteKey ? DocumentStateType.Delete : DocumentStateType.Remove;
                    // Read before ForceMemorizeState resets Current, so the merged removal starts
                    // at the earlier of the caret and Current's previous start.
                    startDocLine = Math.Min(line, Current.StartLine);
                    startDocChar = Math.Min(scp, Current.StartChar);
                    ForceMemorizeState(Current, line, scp, type);
                    if(Next.Document == null || Next.Type != type) {
                        InitializeState(Next, ch, line, scp, ecp, type);
                        return;
                    }
                    AppendChar(Next, ch, line, startDocLine, startDocChar);
                    return;
                }
                MemorizeState(Next, line, scp, DocumentStateType.Insert);
                if(Current.Document != null && Current.Type == DocumentStateType.Insert) {
                    int startChar = Current.StartChar;
                    int startLine = Current.StartLine;
                    AppendChar(Current, ch, line, startLine, startChar);
                    return;
                }
                InitializeState(Current, ch, line, scp, ecp, DocumentStateType.Insert);
            });
        }
        void AppendChar(DocumentState state, char ch, int line, int startLine, int startChar) {
            Document doc = state.Document;
            int lastLine = doc.LinesCount - 1;
            int insLine = Math.Min(Math.Max(0, line - startLine), lastLine);
            int insChar = doc.Lines[insLine].Length;
            // Remove states grow at the front of the line, the others at its end.
            int insCharAdj = state.Type == DocumentStateType.Remove ? 0 : insChar;
            doc.InsertChar(insLine, insCharAdj, ch, false);
            int endLine = startLine + doc.LinesCount - 1;
            int endChar = doc.Lines[lastLine].Length;
            // Worked example: start char 5 on the caret's line and a 3-character last line give
            // endChar 8; on a later line the length alone is the column.
            if(startLine == line)
                endChar += startChar;
            state.Update(doc, startLine, endLine, startChar, endChar);
        }
        protected virtual void InitializeState(DocumentState state, char ch, int line, int scp, int ecp, DocumentStateType type) {
            Document doc = new Document(Controller);
            doc.InsertChar(0, 0, ch, false);
            state.Type = type;
            state.Update(doc, line, line, scp, ecp);
        }

        /// <summary>
        /// Removes what Current inserted, then reinserts and selects what Next held; because the
        /// pair is swapped, a second call reverses the first.
        /// </summary>
        public virtual void Undo() {
            Do(() => {
                controller.Caret.State.CharIndex = Current.StartChar;
                controller.Document.Remove(Current);
                SwapStates();
                if(Current.IsEmpty)
                    return;
                controller.Document.Insert(Current);
                controller.Caret.State.LineIndex = Current.EndLine;
                controller.Caret.State.Select(Current, false);
                controller.OnDocumentTextChanged();
            });
        }
        /// <summary>
        /// True only when the position equals Current's start or end column on its end line; an
        /// empty Current and Delete states never match.
        /// </summary>
        public bool IsInCurrentState(int position, int line) {
            if(Current.IsEmpty)
                return false;
            if(Current.Type == DocumentStateType.Delete)
                return false;
            return (Current.StartChar == position || Current.EndChar == position) && Current.EndLine == line;
        }
        public virtual void Reset() {
            Do(() => {
                currentState = null;
                nextState = null;
            });
        }
        void SwapStates() {
            DocumentState state = currentState;
            currentState = nextState;
            nextState = state;
        }
        /// <summary>
        /// The lock is held while the action runs, so any Update, Undo or Reset reached during it,
        /// or while a caller holds LockUndo, is ignored.
        /// </summary>
        protected void Do(Action action) {
            if(IsUndoLocked)
                return;
            LockUndo();
            if(action != null)
                action();
            UnlockUndo();
        }

        public bool IsUndoLocked { get { return lockUndoCount > 0; } }
        public bool Enabled { get { return !IsUndoLocked && !Current.IsEmpty; } }
        /// <summary>
        /// Locks nest by counting; each LockUndo needs a matching UnlockUndo.
        /// </summary>
        public void LockUndo() { lockUndoCount++; }
        public void UnlockUndo() { lockUndoCount--; }

        TextEditController controller;
        DocumentState currentState;
        DocumentState nextState;
        int lockUndoCount;
    }
}
