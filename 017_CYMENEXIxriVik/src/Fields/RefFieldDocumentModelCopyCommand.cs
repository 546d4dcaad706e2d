/*
 * Copies content from a source piece table into a target document model, with the copy done by a
 * manager that also receives the notes-and-comments flag stored at construction.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Fields {
    #region RefFieldDocumentModelCopyCommand
    class RefFieldDocumentModelCopyCommand : DocumentModelCopyCommand {
        readonly bool withNotesAndComments;
        public RefFieldDocumentModelCopyCommand(PieceTable sourcePieceTable, DocumentModel targetModel, DocumentModelCopyOptions options, bool withNotesAndComments)
            : base(sourcePieceTable, targetModel, options) {
            this.withNotesAndComments = withNotesAndComments;
        }
        /// <summary>
        /// Supplies the copy manager; only the paragraph numeration and formatting parts of options
        /// reach it, together with the stored flag.
        /// </summary>
        protected override DocumentModelCopyManager CreateDocumentModelCopyManager(PieceTable sourcePieceTable, PieceTable targetPieceTable, DocumentModelCopyOptions options) {
            return new RefFieldDocumentModelCopyManager(sourcePieceTable, targetPieceTable, options.ParagraphNumerationCopyOptions, options.FormattingCopyOptions, withNotesAndComments);
        }
    }
    #endregion
}
