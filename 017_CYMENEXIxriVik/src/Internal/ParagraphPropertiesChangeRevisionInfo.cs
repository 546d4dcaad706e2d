/*
 * Models a tracked change to the formatting of a span of consecutive paragraphs. Accepting records
 * and executes a history item over the interval. Rejecting writes each paragraph's stored earlier
 * formatting back from its properties-change revision. The run range is derived from the paragraph
 * interval through GetRangeCore.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Internal
{
    public class ParagraphPropertiesChangeRevisionInfo : ParagraphBasedRevisionInfo
    {
        public ParagraphPropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, ParagraphInterval paragraphInterval)
            : base(pieceTable, author, dateTime)
        {
            ParagraphInterval = paragraphInterval;
        }

        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.ParagraphPropertiesChange; } }
        internal ParagraphInterval ParagraphInterval { get; }
        #endregion

        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            // The item covers ParagraphInterval.Length paragraphs starting at Start, and it is
            // added to history before it executes.
            ParagraphPropertiesChangeRevisionChangedHistoryItem item = new ParagraphPropertiesChangeRevisionChangedHistoryItem(PieceTable);
            item.ParagraphIndex = ParagraphInterval.Start;
            item.ParagraphCount = ParagraphInterval.Length;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        protected override void RejectChangesCore()
        {
            // End is inclusive, so an interval from 3 to 5 restores paragraphs 3, 4 and 5. Each of
            // them is expected to carry a properties-change revision.
            for (ParagraphIndex i = ParagraphInterval.Start; i <= ParagraphInterval.End; i++)
            {
                Paragraph paragraph = PieceTable.Paragraphs[i];
                ParagraphPropertiesChangeRevision revision = paragraph.InnerRevisions.PropertiesChangeRevision;
                paragraph.ParagraphProperties.CopyFrom(revision.Properties);
                // Only the frame properties are set through HistoryHelper.SetProperty, with the
                // current and stored values, instead of being assigned directly.
                HistoryHelper.SetProperty(PieceTable, properties => paragraph.FrameProperties = properties, paragraph.FrameProperties, revision.FrameProperties);
                paragraph.ParagraphStyleIndex = revision.StyleIndex;
                paragraph.Tabs.CopyFrom(revision.TabProperties);
                paragraph.ListLevelIndex = revision.ListLevelIndex;
                paragraph.NumberingListIndex = revision.NumberingListIndex;
            }
        }
        protected override RunInfo CalculateRange()
        {
            return GetRangeCore(ParagraphInterval);
        }
        #endregion
    }
}
