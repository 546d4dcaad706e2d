/*
 * Models a tracked character-formatting change over runs First through Last. Accepting removes the
 * RunPropertiesChangeRevision marks from those runs through a history item. Rejecting copies each
 * run's stored character properties and character style index back from its revision.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal
{
    public class RunPropertiesChangeRevisionInfo : RunBasedRevisionInfo
    {
        public RunPropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, RunIndex first, RunIndex last)
            : base(pieceTable, author, dateTime, first, last)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.RunPropertiesChange; } }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            DeleteRunRevisions<RunPropertiesChangeRevision>(First, Last, new RunPropertiesChangeRevisionChangedHistoryItem(PieceTable));
        }
        protected override void RejectChangesCore()
        {
            // First and Last are both inclusive, so runs 5 to 7 visit three runs.
            for (RunIndex i = First; i <= Last; i++)
            {
                TextRunBase run = PieceTable.Runs[i];
                RunPropertiesChangeRevision propertyChangeRevision = run.InnerRevisions?.PropertiesChangeRevision;
                // Runs in the span that have no properties-change revision are skipped and keep
                // their current formatting.
                if (propertyChangeRevision == null)
                    continue;
                run.CharacterProperties.CopyFrom(propertyChangeRevision.Properties);
                run.CharacterStyleIndex = propertyChangeRevision.StyleIndex;
            }
        }
        #endregion
    }
}
