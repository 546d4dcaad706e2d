/*
 * Tracked revisions on a span of consecutive rows in one table, covering row deletion, row
 * insertion and row property changes. The shared base keeps the row interval and maps it to the
 * run range from the Start row's first cell to the End row's last cell. Deletion and insertion
 * each finish their kept side in two steps, each through a history item that is added and then
 * executed. The row-level revision comes first, then the delete or insert marks on the runs of
 * those rows. The opposite side calls DeleteRange.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Internal
{
    public abstract class TableRowRevisionInfoBase : ParagraphBasedRevisionInfo
    {
        protected TableRowRevisionInfoBase(PieceTable pieceTable, string author, DateTime? dateTime, TableRowInterval rowInterval)
            : base(pieceTable, author, dateTime)
        {
            RowInterval = rowInterval;
        }
        #region Properties
        internal TableRowInterval RowInterval { get; }
        #endregion
        /// <summary>
        /// Start and End are row indexes in RowInterval.Table, and the span includes both.
        /// </summary>
        protected override RunInfo CalculateRange()
        {
            return GetRangeCore(new ParagraphInterval(RowInterval.Table.Rows[RowInterval.Start].FirstCell.StartParagraphIndex, RowInterval.Table.Rows[RowInterval.End].LastCell.EndParagraphIndex));
        }
    }
    public class TableRowDeleteRevisionInfo : TableRowRevisionInfoBase
    {
        public TableRowDeleteRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, TableRowInterval rowInterval)
            : base(pieceTable, author, dateTime, rowInterval)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.Delete; } }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        /// <summary>
        /// Accepting a row deletion calls DeleteRange on the rows' range.
        /// </summary>
        protected override void AcceptChangesCore()
        {
            DeleteRange();
        }
        /// <summary>
        /// Rejecting keeps the rows. The row-level delete revisions are cleared first, then the
        /// delete marks on the runs inside those rows.
        /// </summary>
        protected override void RejectChangesCore()
        {
            RejectTableRowRevisions();
            RejectRunRevisions();
        }
        void RejectTableRowRevisions()
        {
            // Covers RowInterval.Length rows starting at Start in the interval's table, and the
            // item is added to history before it executes.
            TableRowDeleteRevisionChangedHistoryItem item = new TableRowDeleteRevisionChangedHistoryItem(PieceTable);
            item.Table = RowInterval.Table;
            item.RowIndex = RowInterval.Start;
            item.RowCount = RowInterval.Length;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        void RejectRunRevisions()
        {
            RunDeleteRevisionChangedHistoryItem item = new RunDeleteRevisionChangedHistoryItem(PieceTable);
            RunIndex start = RowInterval.Table.Rows[RowInterval.Start].FirstRunIndex;
            RunIndex end = RowInterval.Table.Rows[RowInterval.End].LastRunIndex;
            item.RunIndex = start;
            // Both run indexes are inclusive, so a first run of 40 and a last run of 52 give a
            // count of 13. The item is given a null NewValue for that span.
            item.RunCount = end - start + 1;
            item.NewValue = null;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        #endregion
    }
    /// <summary>
    /// Inserted rows: accepting keeps them and drops their insert marks, while rejecting calls
    /// DeleteRange on them.
    /// </summary>
    public class TableRowInsertRevisionInfo : TableRowRevisionInfoBase
    {
        public TableRowInsertRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, TableRowInterval rowInterval)
            : base(pieceTable, author, dateTime, rowInterval)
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
            // Row-level insert revisions are cleared before the insert marks on the rows' runs,
            // the same order used when rejecting a row deletion.
            AcceptTableRowRevisions();
            AcceptRunRevisions();
        }
        protected override void RejectChangesCore()
        {
            DeleteRange();
        }
        void AcceptTableRowRevisions()
        {
            TableRowInsertRevisionChangedHistoryItem item = new TableRowInsertRevisionChangedHistoryItem(PieceTable);
            item.Table = RowInterval.Table;
            item.RowIndex = RowInterval.Start;
            item.RowCount = RowInterval.Length;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        void AcceptRunRevisions()
        {
            RunInsertRevisionChangedHistoryItem item = new RunInsertRevisionChangedHistoryItem(PieceTable);
            RunIndex start = RowInterval.Table.Rows[RowInterval.Start].FirstRunIndex;
            RunIndex end = RowInterval.Table.Rows[RowInterval.End].LastRunIndex;
            item.RunIndex = start;
            // Same inclusive count as in the delete case, here with a
            // RunInsertRevisionChangedHistoryItem: runs 40 to 52 give 13.
            item.RunCount = end - start + 1;
            item.NewValue = null;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        #endregion
    }
    public class TableRowPropertiesChangeRevisionInfo : TableRowRevisionInfoBase
    {
        public TableRowPropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, TableRowInterval rowInterval)
            : base(pieceTable, author, dateTime, rowInterval)
        {
        }
        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.TableRowPropertiesChange; } }
        #endregion
        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            // Accepting hands the whole row span to one history item, which is added and then
            // executed.
            TableRowPropertiesChangeRevisionChangedHistoryItem item = new TableRowPropertiesChangeRevisionChangedHistoryItem(PieceTable);
            item.Table = RowInterval.Table;
            item.RowIndex = RowInterval.Start;
            item.RowCount = RowInterval.Length;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        protected override void RejectChangesCore()
        {
            // Rejecting walks rows Start to End inclusive and copies each row's stored properties
            // back from its own properties-change revision.
            for (int i = RowInterval.Start; i <= RowInterval.End; i++)
            {
                TableRow row = RowInterval.Table.Rows[i];
                TableRowPropertiesChangeRevision revision = row.InnerRevisions.PropertiesChangeRevision;
                // Debug-only check that each row's stored formatting differs from its current
                // formatting.
                System.Diagnostics.Debug.Assert(!revision.AreFormatsEqual(row));
                row.Properties.CopyFrom(revision.Properties);
            }
        }
        #endregion
    }
}
