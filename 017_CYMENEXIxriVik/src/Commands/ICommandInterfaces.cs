/*
 * Declares command contracts for bookmark creation, drag copy of external data and drag move of
 * content to a document position, formula bar expansion, symbol insertion, table insertion, text
 * insertion, paste in a chosen format, inline picture resizing, and named formatting applied to a
 * model range. Eight of the ten take one of two shapes. Either they pair settable inputs with
 * Execute, or they pair CanExecute with ForceExecute, which takes an explicit UI state. The
 * formula bar control and the formatting contract follow neither shape.
 */
using System.Drawing;
using System.Globalization;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Commands {
    #region ICreateBookmarkCommand
    interface ICreateBookmarkCommand {
        string BookmarkName { get; set; }
        void Execute();
    }
    #endregion

    #region IDragCopyExternalContentCommand
    interface IDragCopyExternalContentCommand {
        IPortableDataObject DataObject { get; set; }
        DocumentModelPosition Position { get; set; }
        void Execute();
    }
    #endregion

    #region IDragMoveContentCommand
    interface IDragMoveContentCommand {
        DocumentModelPosition Position { get; set; }
        void Execute();
    }
    #endregion

    #region IFormulaBarExpandControl
    public interface IFormulaBarExpandControl {
        bool IsExpand { get; set; }
    }
    #endregion

    #region IInsertSymbolCommand
    public interface IInsertSymbolCommand {
        SymbolProperties SymbolInfo { get; set; }
        bool CanExecute();
        /// <summary>
        /// ForceExecute receives the ICommandUIState from the caller, unlike the parameterless
        /// Execute of the other commands.
        /// </summary>
        void ForceExecute(ICommandUIState state);
    }
    #endregion

    #region IInsertTableCommand
    public interface IInsertTableCommand {
        void Execute();
        bool CanExecute();
        /// <summary>
        /// InsertTable takes the row and column counts as arguments, beside the parameterless
        /// Execute.
        /// </summary>
        void InsertTable(int rows, int columns);
    }
    #endregion

    #region IInsertTextCommands
    public interface IInsertTextCommand {
        string Text { get; set; }
        CultureInfo Culture { get; set; }
        /// <summary>
        /// The caller sets the command source next to the text and culture, so one command object
        /// carries all three inputs.
        /// </summary>
        CommandSourceType CommandSourceType { get; set; }
        void Execute();
    }
    #endregion

    #region IPasteSelectionCommand
    public interface IPasteSelectionCommand {
        DocumentFormat Format { get; set; }
        bool CanExecute();
        void ForceExecute(ICommandUIState state);
    }
    #endregion

    #region IResizeInlinePictureCommand
    public interface IResizeInlinePictureCommand {
        IRectangularObject RectangularObject { get; set; }
        /// <summary>
        /// The picture and its new bounds are both properties, so both must be set before Execute
        /// runs.
        /// </summary>
        Rectangle ObjectActualBounds { get; set; }
        void Execute();
    }
    #endregion

    #region IIxriVikFormatting
    public interface IIxriVikFormatting {
        /// <summary>
        /// Captions are computed from the given model. GetLocalizedCaption is the localized
        /// counterpart of GetCaption.
        /// </summary>
        string GetCaption(DocumentModel documentModel);
        string GetLocalizedCaption(DocumentModel documentModel);
        bool AllowSelectionExpanding { get; }
        /// <summary>
        /// Apply receives the model together with explicit start and end positions rather than
        /// reading a selection.
        /// </summary>
        void Apply(DocumentModel documentModel, DocumentModelPosition start, DocumentModelPosition end);
    }
    #endregion
}
