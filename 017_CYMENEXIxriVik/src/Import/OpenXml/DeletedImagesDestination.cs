/*
 * Turns deleted-revision markup met during import into DeleteRevision objects, built on the
 * current piece table from the author and an optional date. The revision is stored on the
 * importer's input position. Run content keeps it in the run revisions, and paragraph marks keep
 * it in the paragraph-mark revisions. The base classes decide when these hooks are called.
 */
using System;
using DXPackage = CYMENEX.Data.Packaging.Package;
using DXPackagePart = CYMENEX.Data.Packaging.PackagePart;
using DXUriUtils = CYMENEX.Data.Packaging.PackUriHelper;
using DXContentType = CYMENEX.Data.Packaging.ContentType;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Compatibility;
using CYMENEX.IxriVik.Native;
using CYMENEX.Office.Import.Word;
namespace CYMENEX.IxriVik.Import.OpenXml {
    #region DeletedRunContentDestination
    /// <summary>
    /// Run-level variant: the revision goes into the run revisions of the input position, and this
    /// class also overrides the hook that clears it again.
    /// </summary>
    public class DeletedRunContentDestination : InsertDeleteRunContentDestinationBase<DeleteRevision> {
        public DeletedRunContentDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
        /// <summary>
        /// The date is nullable, so a revision with no date is passed on with a null date.
        /// </summary>
        protected override DeleteRevision CreateRevision(string author, DateTime? dateTime) {
            return new DeleteRevision(PieceTable, author, dateTime);
        }
        protected override void SetInputPositionRevision(DeleteRevision revision) {
            Importer.Position.RunRevisions.DeleteRevision = revision;
        }
        /// <summary>
        /// Setting null takes the delete mark off the run revisions of the position.
        /// </summary>
        protected override void ResetInputPositionRevision() {
            Importer.Position.RunRevisions.DeleteRevision = null;
        }
    }
    #endregion
    #region DeletedParagraphRunContentDestination
    /// <summary>
    /// Paragraph-mark variant: it stores the revision on the position's paragraph-mark revisions
    /// instead of the run revisions.
    /// </summary>
    public class DeletedParagraphRunContentDestination : RunRevisionDestinationBase<DeleteRevision> {
        public DeletedParagraphRunContentDestination(WordProcessingMLBaseImporter importer)
            : base(importer) {
        }
#region Properties
        /// <summary>
        /// The empty handler table means no child elements inside this element are handled.
        /// </summary>
        protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
#endregion
        protected override DeleteRevision CreateRevision(string author, DateTime? dateTime) {
            return new DeleteRevision(PieceTable, author, dateTime);
        }
        protected override void SetInputPositionRevision(DeleteRevision revision) {
            Importer.Position.ParagraphMarkRevisions.DeleteRevision = revision;
        }
    }
    #endregion
}
