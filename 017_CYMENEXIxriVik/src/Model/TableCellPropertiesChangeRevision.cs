/*
 * Holds the cell formatting recorded by a tracked cell-property change. It compares that
 * formatting with other revisions or with a live cell, and merges it over the cell's own resolved
 * properties. Comparisons and hashes cover general settings, preferred width, the four cell
 * margins and the eight cell borders, each by its Info value. The static margin helpers are shared
 * with the table-level property revision.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik.Model
{
    #region TableCellPropertiesChangeRevision
    public class TableCellPropertiesChangeRevision : Revision, ICellPropertiesContainer {
        readonly TableCellProperties properties;
        public TableCellPropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
            : base(pieceTable, author, dateTime) {
            // The revision passes itself as the ICellPropertiesContainer, so edits to these
            // properties get their history item from the interface member at the end.
            this.properties = new TableCellProperties(PieceTable, this);
        }
        #region Properties
        public override RevisionType Type { get { return RevisionType.TableCellPropertiesChange; } }
        public TableCellProperties Properties { get { return properties; } }
        #endregion
        /// <summary>
        /// Starts the merger from the revision's stored properties. It then merges in the cell's
        /// own merged properties, which are resolved against the table style and conditional style
        /// that account for revisions.
        /// </summary>
        public MergedTableCellProperties GetMergedTableCellProperties(TableCell tableCell) {
            // A cell with no table leaves both style inputs null, and they are passed on to the
            // cell as null.
            Table table = tableCell?.Table;
            TableStyle parentStyle = table?.GetTableStyleConsiderRevisions();
            TableConditionalStyleProperties conditionalStyleProperties = table?.GetConditionalStylePropertiesConsiderRevisions();
            TableCellPropertiesMerger merger = new TableCellPropertiesMerger(this.Properties);
            merger.Merge(tableCell.GetMergedTableCellProperties(parentStyle, conditionalStyleProperties));
            return merger.MergedProperties;
        }
        internal override RevisionColor GetColorCore() {
            return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
        }
        public override int GetHashCode() {
            // Hashes only the property groups that the equality check below compares.
            return HashCodeHelper.Calculate(base.GetHashCode(), Properties.GeneralSettings.Info.GetHashCode(), Properties.PreferredWidth.Info.GetHashCode(), GetHashCode(Properties.CellMargins), GetHashCode(Properties.Borders));
        }
        /// <summary>
        /// Internal and static so that TablePropertiesChangeRevision can hash table cell margins
        /// the same way. The four sides are combined in the order left, right, top, bottom.
        /// </summary>
        internal static int GetHashCode(CellMargins margins) {
            return HashCodeHelper.Calculate(margins.Left.Info.GetHashCode(), margins.Right.Info.GetHashCode(), margins.Top.Info.GetHashCode(), margins.Bottom.Info.GetHashCode());
        }
        /// <summary>
        /// Covers all eight cell borders, including the inside and both diagonal borders, matching
        /// the border check in AreEquals.
        /// </summary>
        private int GetHashCode(TableCellBorders borders) {
            return HashCodeHelper.Calculate(borders.LeftBorder.Info.GetHashCode(), borders.RightBorder.Info.GetHashCode(), borders.TopBorder.Info.GetHashCode(), borders.BottomBorder.Info.GetHashCode(), borders.InsideHorizontalBorder.Info.GetHashCode(), borders.InsideVerticalBorder.Info.GetHashCode(), borders.TopLeftDiagonalBorder.Info.GetHashCode(), borders.TopRightDiagonalBorder.Info.GetHashCode());
        }
        /// <summary>
        /// Compares a live cell's property groups with the groups stored in this revision.
        /// </summary>
        public bool AreFormatsEqual(TableCell tableCell) {
            TableCellProperties properties = tableCell.Properties;
            return AreEqualsCore(this.properties.Info, properties.GeneralSettings, properties.PreferredWidth, properties.CellMargins, properties.Borders);
        }
        public override bool Equals(object obj) {
            if(!base.Equals(obj)) return false;
            TableCellPropertiesChangeRevision other = obj as TableCellPropertiesChangeRevision;
            if(other == null) return false;
            TableCellProperties otherProperties = other.Properties;
            return AreEqualsCore(this.properties.Info, otherProperties.GeneralSettings, otherProperties.PreferredWidth, otherProperties.CellMargins, otherProperties.Borders);
        }
        /// <summary>
        /// True only when general settings, preferred width, all four margins and all eight borders
        /// match. They are checked in that order and the check stops at the first mismatch.
        /// </summary>
        private bool AreEqualsCore(TableCellPropertiesOptions info, TableCellGeneralSettings generalSettings, PreferredWidth preferredWidth, CellMargins cellMargins, TableCellBorders tableCellBorders) {
            return Properties.GeneralSettings.Info.Equals(generalSettings.Info) && Properties.PreferredWidth.Info.Equals(preferredWidth.Info) && AreEquals(Properties.CellMargins, cellMargins) && AreEquals(Properties.Borders, tableCellBorders);
        }
        /// <summary>
        /// Also used by TablePropertiesChangeRevision, which compares table cell margins with this
        /// same rule.
        /// </summary>
        internal static bool AreEquals(CellMargins value1, CellMargins value2) {
            return value1.Left.Info.Equals(value2.Left.Info) && value1.Right.Info.Equals(value2.Right.Info) && value1.Top.Info.Equals(value2.Top.Info) && value1.Bottom.Info.Equals(value2.Bottom.Info);
        }
        private bool AreEquals(TableCellBorders value1, TableCellBorders value2) {
            return value1.LeftBorder.Info.Equals(value2.LeftBorder.Info) && value1.RightBorder.Info.Equals(value2.RightBorder.Info) && value1.TopBorder.Info.Equals(value2.TopBorder.Info) && value1.BottomBorder.Info.Equals(value2.BottomBorder.Info) && value1.InsideHorizontalBorder.Info.Equals(value2.InsideHorizontalBorder.Info) && value1.InsideVerticalBorder.Info.Equals(value2.InsideVerticalBorder.Info) && value1.TopLeftDiagonalBorder.Info.Equals(value2.TopLeftDiagonalBorder.Info) && value1.TopRightDiagonalBorder.Info.Equals(value2.TopRightDiagonalBorder.Info);
        }
        #region ICellPropertiesContainer Members
        /// <summary>
        /// The history item takes its piece table from the properties being changed rather than
        /// from the revision.
        /// </summary>
        CYMENEX.Office.History.IndexChangedHistoryItemCore<DocumentModelChangeActions> ICellPropertiesContainer.CreateCellPropertiesChangedHistoryItem(TableCellProperties properties) {
            return new CYMENEX.Office.History.IndexChangedHistoryItem<DocumentModelChangeActions>(properties.PieceTable, Properties);
        }
        #endregion
    }
    #endregion
}
