/*
 * Records the row formatting of a tracked row-property change. It compares that formatting with
 * other revisions or with a live row by general settings, height, width before, width after and
 * cell spacing, and hashes the same five values. Merged row properties start from the stored
 * properties. The row's own properties are then merged in, resolved against the table style and
 * conditional style that account for revisions.
 */
using System;

namespace CYMENEX.IxriVik.Model
{
    #region TableRowPropertiesChangeRevision
    public class TableRowPropertiesChangeRevision : Revision {
        readonly TableRowProperties properties;
        public TableRowPropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
            : base(pieceTable, author, dateTime) {
            this.properties = new TableRowProperties(this.PieceTable);
        }
        #region Properties
        public override RevisionType Type { get { return RevisionType.TableRowPropertiesChange; } }
        public TableRowProperties Properties { get { return properties; } }
        #endregion
        internal override RevisionColor GetColorCore() {
            return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
        }
        public MergedTableRowProperties GetMergedTableRowProperties(TableRow row) {
            Table table = row.Table;
            // A row with no table passes both style inputs on as null.
            TableStyle parentStyle = table?.GetTableStyleConsiderRevisions();
            TableConditionalStyleProperties conditionalStyleProperties = table?.GetConditionalStylePropertiesConsiderRevisions();
            TableRowPropertiesMerger merger = new TableRowPropertiesMerger(this.Properties);
            merger.Merge(row.GetMergedTableRowProperties(parentStyle, conditionalStyleProperties));
            return merger.MergedProperties;
        }
        public override int GetHashCode() {
            // Hashes only the property groups that the equality check compares.
            return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), Properties.GeneralSettings.Info.GetHashCode(), Properties.Height.Info.GetHashCode(), Properties.WidthBefore.Info.GetHashCode(), Properties.WidthAfter.Info.GetHashCode(), Properties.CellSpacing.Info.GetHashCode());
        }
        /// <summary>
        /// The widths are passed after-then-before, matching EqualsCore's parameter order, so each
        /// one is compared with its namesake.
        /// </summary>
        public bool AreFormatsEqual(TableRow row) {
            TableRowProperties rowProperties = row.Properties;
            return EqualsCore(rowProperties.GeneralSettings.Info, rowProperties.Height.Info, rowProperties.WidthAfter.Info, rowProperties.WidthBefore.Info, rowProperties.CellSpacing.Info);
        }
        public override bool Equals(object obj) {
            if(!base.Equals(obj)) return false;
            TableRowPropertiesChangeRevision other = obj as TableRowPropertiesChangeRevision;
            if(other == null) return false;
            TableRowProperties rowProperties = other.Properties;
            return EqualsCore(rowProperties.GeneralSettings.Info, rowProperties.Height.Info, rowProperties.WidthAfter.Info, rowProperties.WidthBefore.Info, rowProperties.CellSpacing.Info);
        }
        /// <summary>
        /// Stops at the first mismatch. The order is general settings, height, width before, width
        /// after, cell spacing.
        /// </summary>
        private bool EqualsCore(TableRowGeneralSettingsInfo generalSettingsInfo, HeightUnitInfo heightInfo, WidthUnitInfo widthAfterInfo, WidthUnitInfo widthBeforeInfo, WidthUnitInfo cellSpacingInfo) {
            return Properties.GeneralSettings.Info.Equals(generalSettingsInfo) && Properties.Height.Info.Equals(heightInfo) && Properties.WidthBefore.Info.Equals(widthBeforeInfo) && Properties.WidthAfter.Info.Equals(widthAfterInfo) && Properties.CellSpacing.Info.Equals(cellSpacingInfo);
        }
    }
    #endregion
}
