/*
 * Declares two parallel adapter hierarchies for table properties. On the export side, a cell
 * adapter returns merged properties for a TableCell, a row adapter adds row properties, and a
 * table adapter adds table properties. The other side builds row and table adapters on
 * ITableCellPropertiesAdapter instead. The table-level interfaces list the cell interface again
 * beside the row one, which C# allows and which adds no members.
 */
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Doc {
    #region ITableCellPropertiesExportAdapter
    public interface ITableCellPropertiesExportAdapter {
        MergedTableCellProperties GetTableCellProperties(TableCell cell);
    }
    #endregion

    #region ITableRowPropertiesExportAdapter
    public interface ITableRowPropertiesExportAdapter : ITableCellPropertiesExportAdapter {
        TableRowProperties TableRowProperties { get; }
    }
    #endregion

    #region ITablePropertiesExportAdapter
    public interface ITablePropertiesExportAdapter : ITableRowPropertiesExportAdapter, ITableCellPropertiesExportAdapter {
        TableProperties TableProperties { get; }
    }
    #endregion

    #region ITableRowPropertiesAdapter
    public interface ITableRowPropertiesAdapter : ITableCellPropertiesAdapter {
        TableRowProperties TableRowProperties { get; }
    }
    #endregion

    #region ITablePropertiesAdapter
    public interface ITablePropertiesAdapter : ITableRowPropertiesAdapter, ITableCellPropertiesAdapter {
        TableProperties TableProperties { get; }
    }
    #endregion
}
