/*
 * Collects the change plumbing for a table's property groups (cell margins, cell spacing, indent,
 * preferred width, general settings, borders and floating position) in one owner object. Each
 * history factory wraps the changed property in an IndexChangedHistoryItem bound to that
 * property's own piece table. Each change notification does nothing, so edits are recorded for
 * undo without any further reaction from this owner.
 */
namespace CYMENEX.IxriVik.Model {
	public class SimpleTablePropertiesOwner : ITablePropertiesOwner, ICellMarginsOwner, ITableCellSpacingOwner, ITableIndentOwner, ITablePreferredWidthOwner, ITableGeneralSettingsOwner, ITableBordersOwner, ITableFloatingPositionOwner {
		/// <summary>
		/// The piece table is only stored and exposed through PieceTable; none of the factories
		/// below read it.
		/// </summary>
		public SimpleTablePropertiesOwner(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			PieceTable = pieceTable;
		}
		public CYMENEX.IxriVik.Model.PieceTable PieceTable { get; }
		/// <summary>
		/// Explicit interface implementations, so these members are reachable only through a cast
		/// to the owner interface. Each returns the concrete IndexChangedHistoryItem where the
		/// interface asks only for the Core base type.
		/// </summary>
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ICellMarginsOwner.CreateMarginChangedHistoryItem(CYMENEX.IxriVik.Model.MarginUnitBase margin) {
			// The history item takes its piece table from the margin rather than from this owner,
			// so a margin from another piece table is recorded against its own.
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(margin.PieceTable, margin);
		}
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITableCellSpacingOwner.CreateTableCellSpacingChangedHistoryItem(CYMENEX.IxriVik.Model.CellSpacing cellSpacing) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(cellSpacing.PieceTable, cellSpacing);
		}
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITableIndentOwner.CreateTableIndentChangedHistoryItem(CYMENEX.IxriVik.Model.TableIndent tableIndent) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(tableIndent.PieceTable, tableIndent);
		}
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITablePreferredWidthOwner.CreateTablePreferredWidthChangedHistoryItem(CYMENEX.IxriVik.Model.PreferredWidth preferredWidth) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(preferredWidth.PieceTable, preferredWidth);
		}
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITableGeneralSettingsOwner.CreateTableGeneralSettingsChangedHistoryItem(CYMENEX.IxriVik.Model.TableGeneralSettings generalSettings) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(generalSettings.PieceTable, generalSettings);
		}
		/// <summary>
		/// Taking BorderBase lets every border subtype share this one factory.
		/// </summary>
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITableBordersOwner.CreateBorderChangedHistoryItem(CYMENEX.IxriVik.Model.BorderBase border) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(border.PieceTable, border);
		}
		CYMENEX.Office.History.IndexChangedHistoryItemCore<CYMENEX.IxriVik.Model.DocumentModelChangeActions> CYMENEX.IxriVik.Model.ITableFloatingPositionOwner.CreateTableFloatingPositionChangedHistoryItem(CYMENEX.IxriVik.Model.TableFloatingPosition tableFloatingPosition) {
			return new CYMENEX.Office.History.IndexChangedHistoryItem<CYMENEX.IxriVik.Model.DocumentModelChangeActions>(tableFloatingPosition.PieceTable, tableFloatingPosition);
		}
		/// <summary>
		/// Empty handlers: when a property group reports a change, nothing else is notified or
		/// recomputed here.
		/// </summary>
		void CYMENEX.IxriVik.Model.ICellMarginsOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITableCellSpacingOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITableIndentOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITablePreferredWidthOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITableGeneralSettingsOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITableBordersOwner.OnPropertiesChanged() {
		}
		void CYMENEX.IxriVik.Model.ITableFloatingPositionOwner.OnPropertiesChanged() {
		}
	}
}
