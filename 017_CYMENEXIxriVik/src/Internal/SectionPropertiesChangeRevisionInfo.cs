/*
 * Models a tracked change to one section's properties. Accepting adds and executes a history item
 * owned by the section. Rejecting copies each stored settings group, from columns through page
 * numbering, from the section's properties-change revision back onto the section. The run range
 * spans the section's paragraphs.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Internal
{
    public class SectionPropertiesChangeRevisionInfo : ParagraphBasedRevisionInfo
    {
        public SectionPropertiesChangeRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, Section section)
            : base(pieceTable, author, dateTime)
        {
            Section = section;
        }

        #region Properties
        public override RevisionType RevisionType { get { return RevisionType.SectionPropertiesChange; } }
        internal Section Section { get; }
        #endregion

        #region Methods
        public override void Accept(RevisionInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
        protected override void AcceptChangesCore()
        {
            SectionPropertiesChangeRevisionChangedHistoryItem item = new SectionPropertiesChangeRevisionChangedHistoryItem(PieceTable);
            item.Owner = Section;
            DocumentModel.History.Add(item);
            item.Execute();
        }
        protected override void RejectChangesCore()
        {
            // Rejecting expects the section to carry a properties-change revision. Each CopyFrom
            // overwrites one group of current settings with the stored group.
            SectionPropertiesChangeRevision revision = Section.InnerRevisions.PropertiesChangeRevision;
            Section.Columns.CopyFrom(revision.Columns);
            Section.Endnotes.CopyFrom(revision.EndNote);
            Section.Footnotes.CopyFrom(revision.FootNote);
            Section.GeneralSettings.CopyFrom(revision.GeneralSettings);
            Section.LineNumbering.CopyFrom(revision.LineNumbering);
            Section.Margins.CopyFrom(revision.Margins);
            Section.Page.CopyFrom(revision.Page);
            Section.PageBorders.CopyFrom(revision.PageBorders);
            Section.PageNumbering.CopyFrom(revision.PageNumbering);
        }
        protected override RunInfo CalculateRange()
        {
            // The section's first and last paragraph indexes form the interval passed to
            // GetRangeCore to derive the run range.
            return GetRangeCore(new ParagraphInterval(Section.FirstParagraphIndex, Section.LastParagraphIndex));
        }
        #endregion
    }
}
