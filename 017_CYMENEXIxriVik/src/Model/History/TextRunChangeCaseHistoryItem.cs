/*
 * Undoable case changes over the characters of a single text run, edited in place in the piece
 * table's text buffer. ExecuteCore saves the run's plain text before calling the base execute, and
 * undo writes that snapshot back character by character. Redo maps every character of the run
 * through the abstract ChangeCase, passing the run's AllCaps flag. Both directions then apply the
 * same change actions to that run alone. Subclasses supply the upper, lower and toggle mappings,
 * and the run's length never changes.
 */
using System;
using System.Diagnostics;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model.History
{
    #region TextRunChangeCaseHistoryItem
    public abstract class TextRunChangeCaseHistoryItem : RichEditHistoryItem
    {
        readonly RunIndex runIndex;
        string originalText;

        /// <summary>
        /// Shared by undo and redo. Layouts, selection, ruler and drawing are reset, and the
        /// content and modified events are raised.
        /// </summary>
        const DocumentModelChangeActions changeActions = DocumentModelChangeActions.Redraw 
            | DocumentModelChangeActions.ResetPrimaryLayout
            | DocumentModelChangeActions.ResetSecondaryLayout 
            | DocumentModelChangeActions.ResetSelectionLayout
            | DocumentModelChangeActions.RaiseContentChanged
            | DocumentModelChangeActions.RaiseModifiedChanged 
            | DocumentModelChangeActions.ResetRuler;

        protected TextRunChangeCaseHistoryItem(PieceTable pieceTable, RunIndex runIndex)
            : base(pieceTable)
        {
            this.runIndex = runIndex;
        }

        public RunIndex RunIndex { get { return runIndex; } }
        
        #region Methods
        protected internal abstract char ChangeCase(char value, bool allCaps);

        protected override void ExecuteCore()
        {
            // Cast to TextRun, so any other run type at RunIndex throws InvalidCastException here.
            TextRun run = (TextRun)this.PieceTable.Runs[this.RunIndex];
            // Taken before base.ExecuteCore runs, so the snapshot holds the text from before this
            // item's case change.
            originalText = run.GetPlainText(this.PieceTable.TextBuffer);
            base.ExecuteCore();
        }

        protected override void UndoCore()
        {
            TextRunBase run = this.PieceTable.Runs[this.RunIndex];
            Debug.Assert(run.Length == originalText.Length);
            ChunkedStringBuilder chars = this.PieceTable.TextBuffer;
            // Writes the snapshot back at run.StartIndex + i. For example, a run starting at 10
            // with snapshot "abc" restores buffer positions 10, 11 and 12.
            for (int i = 0, count = originalText.Length; i < count; i++)
                chars[i + run.StartIndex] = originalText[i];
            this.PieceTable.ApplyChangesCore(changeActions, this.RunIndex, this.RunIndex);
        }

        protected override void RedoCore()
        {
            ChunkedStringBuilder chars = this.PieceTable.TextBuffer;
            TextRunBase run = this.PieceTable.Runs[this.RunIndex];
            bool allCaps = run.AllCaps;
            // Each character is read from and written to its own buffer slot, so the walk
            // direction does not change the result.
            for (int i = run.StartIndex + run.Length - 1; i >= run.StartIndex; i--)
                chars[i] = ChangeCase(chars[i], allCaps);
            ApplyChangeActions();
        }
        protected void ApplyChangeActions()
        {
            this.PieceTable.ApplyChangesCore(changeActions, this.RunIndex, this.RunIndex);
        }
        #endregion
    }

    #endregion

    #region TextRunMakeUpperCaseHistoryItem
    public class TextRunMakeUpperCaseHistoryItem : TextRunChangeCaseHistoryItem
    {
        #region Ctors
        public TextRunMakeUpperCaseHistoryItem(PieceTable pieceTable, RunIndex runIndex)
            : base(pieceTable, runIndex)
        {
        }
        #endregion

        #region Methods
        protected internal override char ChangeCase(char value, bool allCaps)
        {
            // char.ToUpper without a culture argument uses the current culture.
            return char.ToUpper(value);
        }
        #endregion
    }

    #endregion

    #region TextRunMakeLowerCaseHistoryItem
    public class TextRunMakeLowerCaseHistoryItem : TextRunChangeCaseHistoryItem
    {
        #region Ctors
        public TextRunMakeLowerCaseHistoryItem(PieceTable pieceTable, RunIndex runIndex)
            : base(pieceTable, runIndex)
        {
        }
        #endregion

        #region Methods
        protected internal override char ChangeCase(char value, bool allCaps)
        {
            return char.ToLower(value);
        }
        #endregion
    }

    #endregion

    #region TextRunToggleCaseHistoryItem
    public class TextRunToggleCaseHistoryItem : TextRunChangeCaseHistoryItem
    {
        #region Ctors
        public TextRunToggleCaseHistoryItem(PieceTable pieceTable, RunIndex runIndex)
            : base(pieceTable, runIndex)
        {
        }
        #endregion

        #region Methods
        protected internal override char ChangeCase(char value, bool allCaps)
        {
            // With AllCaps set, only uppercase letters flip to lowercase; otherwise lower and
            // upper swap. For example, "aB" becomes "Ab" normally and "ab" under AllCaps.
            if(allCaps)
            {
                if(char.IsUpper(value)) return char.ToLower(value);
            }
            else
            {
                if(char.IsLower(value))
                    return char.ToUpper(value);
                else if(char.IsUpper(value))
                    return char.ToLower(value);
            }
            // Characters with no case, such as digits, pass through unchanged.
            return value;
        }
        #endregion
    }

    #endregion
}
