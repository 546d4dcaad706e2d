/*
 * Records the table formatting and style index of a tracked table-property change. The stored
 * values are compared with other revisions or with a live table across general settings, cell
 * margins, cell spacing, indent, preferred width, six table borders, floating position and the
 * style index. GetHashCode combines these same values. Merged properties are built by seeding a
 * merger with the stored properties and merging in the table's parent properties for the
 * revision's own style.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using System;

namespace CYMENEX.IxriVik.Model
{
    #region TablePropertiesChangeRevision
    public class TablePropertiesChangeRevision : Revision {
        readonly TableProperties properties;
        /// <summary>
        /// Index into DocumentModel.TableStyles; it is 0 until the setter changes it.
        /// </summary>
        int styleIndex;
        public TablePropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
            : base(pieceTable, author, dateTime) {
            this.properties = new TableProperties(this.PieceTable);
            this.styleIndex = 0;
        }
        #region Properties
        public override RevisionType Type { get { return RevisionType.TablePropertiesChange; } }
        public TableProperties Properties { get { return properties; } }
        public int StyleIndex { get { return styleIndex; } set { styleIndex = value; } }
        /// <summary>
        /// Looked up on every read. StyleIndex must be a valid index into the document's table
        /// style collection.
        /// </summary>
        public TableStyle TableStyle { get => DocumentModel.TableStyles[StyleIndex]; }
        #endregion
        internal override RevisionColor GetColorCore() {
            return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
        }
        /// <summary>
        /// The live table's StyleIndex is part of the check, so a change of style alone makes the
        /// formats differ.
        /// </summary>
        public bool AreFormatsEqual(Table table) {
            TableProperties tableProperties = table.TableProperties;
            return EqualsCore(tableProperties.Info, tableProperties.GeneralSettings.Info, tableProperties.CellMargins, tableProperties.CellSpacing.Info, tableProperties.TableIndent.Info, tableProperties.PreferredWidth.Info, tableProperties.Borders, tableProperties.FloatingPosition.Info, table.StyleIndex);
        }
        /// <summary>
        /// Resolves parent properties with the style recorded in the revision, not with the table's
        /// current style.
        /// </summary>
        public MergedTableProperties GetMergedTableProperties(Table table) {
            TablePropertiesMerger merger = new TablePropertiesMerger(this.Properties);
            merger.Merge(table.GetParentMergedTableProperties(this.TableStyle));
            return merger.MergedProperties;
        }
        /// <summary>
        /// Takes none of the revision's stored values. The cell's table returns the source, given
        /// conditional style properties that account for revisions.
        /// </summary>
        public TableProperties GetTablePropertiesSourceForCell(TablePropertiesOptions.Mask mask, TableCell cell) {
            TableConditionalStyleProperties conditionalStyleProperties = cell.Table.GetConditionalStylePropertiesConsiderRevisions();
            return cell.Table.GetTablePropertiesSourceForCell(mask, cell, conditionalStyleProperties);
        }
        public override int GetHashCode() {
            // Reuses the cell revision's margin hash, so table cell margins hash the same way in
            // both revision kinds. StyleIndex is added as a plain integer.
            return HashCodeHelper.Calculate(base.GetHashCode(), Properties.GeneralSettings.Info.GetHashCode(), TableCellPropertiesChangeRevision.GetHashCode(Properties.CellMargins), Properties.CellSpacing.Info.GetHashCode(), Properties.TableIndent.Info.GetHashCode(), Properties.PreferredWidth.Info.GetHashCode(), GetHashCode(Properties.Borders), Properties.FloatingPosition.Info.GetHashCode(), StyleIndex);
        }
        /// <summary>
        /// Six borders only; unlike the cell borders there are no diagonals, matching the border
        /// check in AreEquals.
        /// </summary>
        private int GetHashCode(TableBorders borders) {
            return HashCodeHelper.Calculate(borders.LeftBorder.Info.GetHashCode(), borders.RightBorder.Info.GetHashCode(), borders.TopBorder.Info.GetHashCode(), borders.BottomBorder.Info.GetHashCode(), borders.InsideHorizontalBorder.Info.GetHashCode(), borders.InsideVerticalBorder.Info.GetHashCode());
        }
        public override bool Equals(object obj) {
            if(!base.Equals(obj)) return false;
            TablePropertiesChangeRevision other = obj as TablePropertiesChangeRevision;
            if(other == null) return false;
            TableProperties otherProperties = other.Properties;
            return EqualsCore(otherProperties.Info, otherProperties.GeneralSettings.Info, otherProperties.CellMargins, otherProperties.CellSpacing.Info, otherProperties.TableIndent.Info, otherProperties.PreferredWidth.Info, otherProperties.Borders, otherProperties.FloatingPosition.Info, other.StyleIndex);
        }
        /// <summary>
        /// Stops at the first mismatch. Cell margins are compared with the shared helper from
        /// TableCellPropertiesChangeRevision, and the style index is compared last.
        /// </summary>
        private bool EqualsCore(TablePropertiesOptions propertiesInfo, TableGeneralSettingsInfo generalSettingsInfo, CellMargins cellMargins, WidthUnitInfo cellSpacingInfo, WidthUnitInfo tableIndentInfo, WidthUnitInfo preferredWidthInfo, TableBorders tableBorders, TableFloatingPositionInfo floatingPositionInfo, int styleIndex) {
            return Properties.GeneralSettings.Info.Equals(generalSettingsInfo) && TableCellPropertiesChangeRevision.AreEquals(Properties.CellMargins, cellMargins) && Properties.CellSpacing.Info.Equals(cellSpacingInfo) && Properties.TableIndent.Info.Equals(tableIndentInfo) && Properties.PreferredWidth.Info.Equals(preferredWidthInfo) && AreEquals(Properties.Borders, tableBorders) && Properties.FloatingPosition.Info.Equals(floatingPositionInfo) && StyleIndex == styleIndex;
        }
        private bool AreEquals(TableBorders value1, TableBorders value2) {
            return value1.LeftBorder.Info.Equals(value2.LeftBorder.Info) && value1.RightBorder.Info.Equals(value2.RightBorder.Info) && value1.TopBorder.Info.Equals(value2.TopBorder.Info) && value1.BottomBorder.Info.Equals(value2.BottomBorder.Info) && value1.InsideHorizontalBorder.Info.Equals(value2.InsideHorizontalBorder.Info) && value1.InsideVerticalBorder.Info.Equals(value2.InsideVerticalBorder.Info);
        }
    }
    #endregion
}
