/*
 * Models a tracked change to a table's own properties and style. Accepting adds and executes a
 * history item owned by the table. Rejecting copies the stored table properties and style index
 * back from the table's properties-change revision. The run range spans the table's paragraphs,
 * from its start paragraph to its end paragraph.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal
{
    public class TablePropertiesChangeRevisionInfo : ParagraphBasedRevisionInfo
    {
        public TablePropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, Table table)
            : base(pieceTable, author, dateTime)
        {
            Table = table;
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.TablePropertiesChange; } }
        internal Table Table { get; }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            TablePropertiesChangeRevisionChangedHistoryItem item = new TablePropertiesChangeRevisionChangedHistoryItem(PieceTable);
            item.Owner = Table;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        protected override void RejectChangesCore()
        {
            TablePropertiesChangeRevision revision = Table.InnerRevisions.PropertiesChangeRevision;
            // Debug-only check that the stored formatting differs from the table's current
            // formatting; release builds go straight on to copying.
            System.Diagnostics.Debug.Assert(!revision.AreFormatsEqual(Table));
            Table.TableProperties.CopyFrom(revision.Properties);
            Table.StyleIndex = revision.StyleIndex;
        }
        protected override RunInfo CalculateRange()
        {
            return GetRangeCore(new ParagraphInterval(Table.StartParagraphIndex, Table.EndParagraphIndex));
        }
        #endregion
    }
}
