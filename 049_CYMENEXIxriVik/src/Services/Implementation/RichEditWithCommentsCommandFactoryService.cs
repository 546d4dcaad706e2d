/*
 * Chooses which command to build for an editor that has a comment control beside its main control.
 * A static table maps some command ids to wrapper command types, and ids in it go through a
 * repository that builds the wrapper from that type's constructor. Other ids are passed straight
 * to the wrapped service while the main document's active piece table is not a comment, and
 * otherwise the base class decides. Once either control is disposed, no command is built and null
 * is returned.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Services;
    public class RichEditWithCommentsCommandFactoryService : RichEditCommentCommandFactoryServiceBase
    {
        /// <summary>
        /// Built once for the type and shared by every instance. Dictionary.Add throws on a
        /// repeated key, so each id can appear only once. Several ids share one type, for example
        /// Undo, Redo and ImeUndo, so that type receives the id it was created for.
        /// </summary>
        static readonly Dictionary<RichEditCommandId, Type> richEditWithCommentsCommandTable = CreateRichEditWithCommentsCommandTable();
        /// <summary>
        /// Each service instance has its own repository, so cached factories are not shared between
        /// services.
        /// </summary>
        readonly RichEditWithCommentCommandRepository commandRepository;
        internal static Dictionary<RichEditCommandId, Type> CreateRichEditWithCommentsCommandTable()
        {
            Dictionary<RichEditCommandId, Type> commands = new Dictionary<RichEditCommandId, Type>();
            commands.Add(RichEditCommandId.InsertText, typeof(RichEditWithCommentsInsertTextCommand));
            commands.Add(RichEditCommandId.OvertypeText, typeof(RichEditWithCommentsInsertTextCommand));
            commands.Add(RichEditCommandId.InsertSymbol, typeof(RichEditWithCommentsInsertSymbolCommand));
            commands.Add(RichEditCommandId.Undo, typeof(RichEditWithCommentsUndoRedoCommandBase));
            commands.Add(RichEditCommandId.Redo, typeof(RichEditWithCommentsUndoRedoCommandBase));
            commands.Add(RichEditCommandId.ImeUndo, typeof(RichEditWithCommentsUndoRedoCommandBase));
            commands.Add(RichEditCommandId.ResizeInlinePicture, typeof(RichEditWithCommentsResizeInlinePictureCommand));
            commands.Add(RichEditCommandId.PasteSelection, typeof(RichEditWithCommentsPasteSelectionCommand));
            commands.Add(RichEditCommandId.ProtectDocument, typeof(RichEditWithCommentsProtectUnprotectDocumentCommandBase));
            commands.Add(RichEditCommandId.UnprotectDocument, typeof(RichEditWithCommentsProtectUnprotectDocumentCommandBase));
            commands.Add(RichEditCommandId.ToggleFirstRow, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ToggleLastRow, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ToggleBandedRows, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ToggleFirstColumn, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ToggleLastColumn, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ToggleBandedColumns, typeof(RichEditWithCommentsToggleRowColumnCommandBase));
            commands.Add(RichEditCommandId.ChangeTableCellsBorderColor, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase));
            commands.Add(RichEditCommandId.ChangeTableCellsBorderLineStyle, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase));
            commands.Add(RichEditCommandId.ChangeTableCellsBorderLineWeight, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase));
            commands.Add(RichEditCommandId.ChangeTableCellsShading, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase));
            commands.Add(RichEditCommandId.ChangeTableStyle, typeof(RichEditWithCommentsChangeTableStyleCommand));
            commands.Add(RichEditCommandId.InsertTable, typeof(RichEditWithCommentsInsertTableCommand));
            commands.Add(RichEditCommandId.InsertPicture, typeof(RichEditWithCommentsInsertPictureCommand));
            commands.Add(RichEditCommandId.EnterKey, typeof(RichEditWithCommentsSharedCommand));
            commands.Add(RichEditCommandId.NextPage, typeof(RichEditWithCommentsSomeKeyboardCommandBase));
            commands.Add(RichEditCommandId.PreviousPage, typeof(RichEditWithCommentsSomeKeyboardCommandBase));
            commands.Add(RichEditCommandId.CopySelection, typeof(RichEditWithCommentsSomeKeyboardCommandBase));
            commands.Add(RichEditCommandId.DragCopyContent, typeof(RichEditWithCommentsDragCopyContentCommandBase));
            commands.Add(RichEditCommandId.DragMoveContent, typeof(RichEditWithCommentsDragCopyContentCommandBase));
            commands.Add(RichEditCommandId.DragCopyExternalContent, typeof(RichEditWithCommentsDragCopyExternalContentCommand));
            commands.Add(RichEditCommandId.CreateBookmarkForInternalInfrastructure, typeof(RichEditWithCommentsCreateBookmarkCommand));
            commands.Add(RichEditCommandId.NewTableStyle, typeof(RichEditWithCommentsTableStyleGalleryCommandBase));
            commands.Add(RichEditCommandId.ModifyTableStyle, typeof(RichEditWithCommentsTableStyleGalleryCommandBase));
            commands.Add(RichEditCommandId.DeleteTableStyle, typeof(RichEditWithCommentsTableStyleGalleryCommandBase));
            return commands;
        }
        public RichEditWithCommentsCommandFactoryService(InnerCommentControl commentControl, RichEditControl control, IRichEditAndReviewingPaneCommandFactoryService service) : base(commentControl, control, service)
        {
            this.commandRepository = new RichEditWithCommentCommandRepository();
        }
        /// <summary>
        /// Tracing the branches: InsertText is in the table and goes to the repository. An id
        /// absent from the table goes to the wrapped service when the main document is outside a
        /// comment, and to the base class when it is inside one.
        /// </summary>
        public override RichEditCommand CreateCommand(RichEditCommandId commandId)
        {
            if (MainControl.IsDisposed || CommentControl.IsDisposed) return null;
            Type commandType;
            if (richEditWithCommentsCommandTable.TryGetValue(commandId, out commandType))
                return commandRepository.GetCommand(CommentControl, MainControl, commandId, Service, () => { return GetConstructorInfo(commandType); });
            else if (!MainControl.DocumentModel.ActivePieceTable.IsComment)
                return Service.CreateCommand(commandId);
            return base.CreateCommand(commandId);
        }
        /// <summary>
        /// Wraps the id in a shared command whether or not it appears in the table.
        /// </summary>
        public override RichEditCommand CreateSharedCommand(RichEditCommandId commandId)
        {
            return new RichEditWithCommentsSharedCommand(CommentControl, MainControl, commandId, Service);
        }
    }
}
