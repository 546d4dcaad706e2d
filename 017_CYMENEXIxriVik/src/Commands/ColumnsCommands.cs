/*
 * Resizes section columns in response to a ruler offset, either by shifting width between two
 * adjacent columns or by keeping all columns equal-width and moving the outer margin or the shared
 * gap. Each class overrides GetNewSection, which edits the SectionProperties it is given in place
 * and returns that same object, using the inherited ColumnIndex, Offset and DefaultTabWidth. A
 * change is applied only when the checked column widths stay above DefaultTabWidth and any margin
 * or space stays positive, so a rejected drag leaves the section as it was. The Create factory
 * picks a right-to-left variant from the section's settings, and that variant differs only in
 * which margin ChangeSectionMargin moves.
 */
using CYMENEX.IxriVik.Ruler;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
    #region MoveColumnCommand
    /// <summary>
    /// Moves the boundary between column ColumnIndex and the one after it, so ColumnIndex + 1 must
    /// be a valid index into ColumnInfoCollection.
    /// </summary>
    public class MoveColumnCommand : ChangeColumnSizeCommand {
        public MoveColumnCommand(IRichEditControl control, SectionProperties sectionProperties, int columnIndex, int offset)
            : base(control, sectionProperties, columnIndex, offset) {
        }
        protected internal override SectionProperties GetNewSection(SectionProperties sectionProperties) {
            ColumnInfoCollection columnInfoCollection = sectionProperties.ColumnInfoCollection;
            // Both neighbours are cloned, edited and stored back into the same slots. Their
            // combined width is preserved because Offset is added to one and subtracted from the
            // other.
            ColumnInfo leftColumn = columnInfoCollection[ColumnIndex].Clone();
            ColumnInfo rightColumn = columnInfoCollection[ColumnIndex + 1].Clone();
            int newLeftWidth = leftColumn.Width + Offset;
            int newRightWidth = rightColumn.Width - Offset;
            // Example: widths 3000 and 2000 with Offset 500 become 3500 and 1500, and a negative
            // Offset moves width the other way. If either result is not above DefaultTabWidth,
            // neither width changes.
            if (newLeftWidth > DefaultTabWidth && newRightWidth > DefaultTabWidth) {
                leftColumn.Width = newLeftWidth;
                rightColumn.Width = newRightWidth;
            }
            // This runs whether or not the widths changed, so a rejected move writes back
            // unmodified clones.
            columnInfoCollection[ColumnIndex] = leftColumn;
            columnInfoCollection[ColumnIndex + 1] = rightColumn;
            return sectionProperties;
        }
    }
    #endregion
    #region RtlChangeWidthEqualWidthColumnsByLeftCommand
    /// <summary>
    /// Right-to-left counterpart returned by Create; it reuses the inherited GetNewSection and
    /// replaces only the margin rule used when ColumnIndex is 0.
    /// </summary>
    public class RtlChangeWidthEqualWidthColumnsByLeftCommand : ChangeWidthEqualWidthColumnsByLeftCommand {
        public RtlChangeWidthEqualWidthColumnsByLeftCommand(IRichEditControl control, SectionProperties sectionProperties, int columnIndex, int offset)
            : base(control, sectionProperties, columnIndex, offset) {
        }
        /// <summary>
        /// In this variant Offset is subtracted from RightMargin rather than LeftMargin.
        /// </summary>
        protected override void ChangeSectionMargin(SectionProperties sectionProperties) {
            int newRightMargin = sectionProperties.RightMargin - Offset;
            // Same equal-width check as the left-to-right margin rule, evaluated with the
            // candidate right margin.
            int newColumnWidth = (sectionProperties.PageWidth - newRightMargin - sectionProperties.LeftMargin - sectionProperties.Space * sectionProperties.ColumnCount) / sectionProperties.ColumnCount;
            if (newRightMargin > 0 && newColumnWidth > DefaultTabWidth)
                sectionProperties.RightMargin = newRightMargin;
        }
    }
    #endregion
    #region ChangeWidthEqualWidthColumnsByLeftCommand
    /// <summary>
    /// Keeps every column the same width: a drag at ColumnIndex 0 moves the outer margin, and a
    /// drag at any other index changes the single Space value shared by all gaps.
    /// </summary>
    public class ChangeWidthEqualWidthColumnsByLeftCommand : ChangeColumnSizeCommand {
        /// <summary>
        /// Chooses the class from the section's GeneralSettings.RightToLeft flag.
        /// </summary>
        public static ChangeWidthEqualWidthColumnsByLeftCommand Create(IRichEditControl control, SectionProperties sectionProperties, int columnIndex, int offset) {
            if (sectionProperties.Section.GeneralSettings.RightToLeft)
                return new RtlChangeWidthEqualWidthColumnsByLeftCommand(control, sectionProperties, columnIndex, offset);
            else
                return new ChangeWidthEqualWidthColumnsByLeftCommand(control, sectionProperties, columnIndex, offset);
        }
        public ChangeWidthEqualWidthColumnsByLeftCommand(IRichEditControl control, SectionProperties sectionProperties, int columnIndex, int offset)
            : base(control, sectionProperties, columnIndex, offset) {
        }
        /// <summary>
        /// Subtracts Offset from LeftMargin, so a positive Offset widens the text area and
        /// therefore each column.
        /// </summary>
        protected virtual void ChangeSectionMargin(SectionProperties sectionProperties) {
            int newLeftMargin = sectionProperties.LeftMargin - Offset;
            // Width per column after the change, with Space counted ColumnCount times and the
            // result truncated by integer division. Example: PageWidth 12000, margins 1000 and
            // 1000, Space 500, 2 columns and Offset 200 give a left margin of 800 and (12000 - 800
            // - 1000 - 5000 * 0 - 1000) / 2 = 4600. ColumnCount must be nonzero because it is the
            // divisor.
            int newColumnWidth = (sectionProperties.PageWidth - newLeftMargin - sectionProperties.RightMargin - sectionProperties.Space * sectionProperties.ColumnCount) / sectionProperties.ColumnCount;
            if (newLeftMargin > 0 && newColumnWidth > DefaultTabWidth)
                sectionProperties.LeftMargin = newLeftMargin;
        }
        /// <summary>
        /// Changes at most one of LeftMargin, RightMargin or Space, depending on ColumnIndex and
        /// the margin rule in effect.
        /// </summary>
        protected internal override SectionProperties GetNewSection(SectionProperties sectionProperties) {
            if (ColumnIndex == 0) {
                ChangeSectionMargin(sectionProperties);
            } else {
                // Shrinking the gap widens the columns. With the numbers above, Space 500 and
                // Offset 200 give 300, and each column becomes (12000 - 1000 - 1000 - 600) / 2 =
                // 4700.
                int newSpace = sectionProperties.Space - Offset;
                int newColumnWidth = (sectionProperties.PageWidth - sectionProperties.LeftMargin - sectionProperties.RightMargin - newSpace * sectionProperties.ColumnCount) / sectionProperties.ColumnCount;
                // A change that would make Space zero or negative, or leave columns no wider than
                // DefaultTabWidth, is dropped without notice.
                if (newSpace > 0 && newColumnWidth > DefaultTabWidth)
                    sectionProperties.Space = newSpace;
            }
            // The caller receives the same object it passed in, whether or not it was modified.
            return sectionProperties;
        }
    }
    #endregion
    #region RtlChangeWidthEqualWidthColumnsByRightCommand
    /// <summary>
    /// Right-to-left variant whose margin rule moves LeftMargin by adding Offset.
    /// </summary>
    public class RtlChangeWidthEqualWidthColumnsByRightCommand : ChangeWidthEqualWidthColumnsByRightCommand {
        public RtlChangeWidthEqualWidthColumnsByRightCommand(IRichEditControl control, SectionProperties sectionProperties, int columnIndex, int offset)
            : base(control, sectionProperties, columnIndex, offset) {
        }
        /// <summary>
        /// This adds Offset, the opposite sign of the left-to-right by-left rule, so a positive
        /// Offset narrows the columns. The positive-margin and DefaultTabWidth checks still guard
        /// the change.
        /// </summary>
        protected override void ChangeSectionMargin(SectionProperties sectionProperties) {
            int newLeftMargin = sectionProperties.LeftMargin + Offset;
            int newColumnWidth = (sectionProperties.PageWidth - newLeftMargin - sectionProperties.RightMargin - sectionProperties.Space * sectionProperties.ColumnCount) / sectionProperties.ColumnCount;
            if (newLeftMargin > 0 && newColumnWidth > DefaultTabWidth)
                sectionProperties.LeftMargin = newLeftMargin;
        }
    }
    #endregion
}
