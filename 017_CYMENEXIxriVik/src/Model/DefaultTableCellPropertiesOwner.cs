/*
 * Creates undo-history items for changes to a table cell's borders, margins, preferred width and
 * general settings, with every item bound to the one PieceTable given at construction. Each
 * factory method wraps the changed property object, together with that PieceTable, in a new
 * IndexChangedHistoryItem and returns it through the IndexChangedHistoryItemCore base type.
 * OnPropertiesChanged does nothing, so a change reported through this owner triggers no further
 * work here.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model
{
    public class DefaultTableCellPropertiesOwner : ITableCellPropertiesOwner, ICellMarginsOwner, ITablePreferredWidthOwner, ITableBordersOwner, ITableCellGeneralSettingsOwner
    {
        /// <summary>
        /// The piece table is stored without a null check, and every history item this owner
        /// creates later receives it.
        /// </summary>
        public DefaultTableCellPropertiesOwner(PieceTable pieceTable)
        {
            this.PieceTable = pieceTable;
        }
        public PieceTable PieceTable { get; }

        #region ITableBordersOwner Members
        public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateBorderChangedHistoryItem(BorderBase border)
        {
            return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, border);
        }
        #endregion

        #region ICellMarginsOwner Members
        public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateMarginChangedHistoryItem(MarginUnitBase margin)
        {
            return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, margin);
        }
        #endregion

        #region ITablePreferredWidthOwner Members
        public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTablePreferredWidthChangedHistoryItem(PreferredWidth preferredWidth)
        {
            return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, preferredWidth);
        }
        #endregion

        #region ITableCellGeneralSettingsOwner Members
        public IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableCellGeneralSettingsChangedHistoryItem(TableCellGeneralSettings generalSettings)
        {
            return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, generalSettings);
        }
        #endregion

        #region IBackColorOwner Members
        /// <summary>
        /// The body is empty, so any caller that reports a property change through this owner gets
        /// no reaction from it.
        /// </summary>
        public void OnPropertiesChanged()
        {
        }
        #endregion
    }
}
