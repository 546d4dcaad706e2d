/*
 * Models a tracked insertion covering runs First through Last of one piece table. Accepting strips
 * the InsertRevision marks from those runs through a run history item, so the text stays as plain
 * content. Rejecting calls the base DeleteRange to remove the inserted text.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal
{
    public class InsertRevisionInfo : RunBasedRevisionInfo
    {
        public InsertRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RunIndex first, RunIndex last)
            : base(pieceTable, author, dateTime, first, last)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.Insert; } }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            DeleteRunRevisions<InsertRevision>(First, Last, new RunInsertRevisionChangedHistoryItem(PieceTable));
        }
        protected override void RejectChangesCore()
        {
            DeleteRange();
        }
        #endregion
    }
}
