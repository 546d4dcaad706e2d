/*
 * Lookup rows for a column picker, each naming a table and a column and producing the
 * ColumnDataItem that a pick stands for. The base class keeps the display names equal to the raw
 * names unless a subclass changes them through the protected setters. The two subclasses replace
 * the produced item with an all-columns or row-count kind whose column is null.
 */
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.Localization;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    public class ColumnLookUpDataItem
    {
        public ColumnLookUpDataItem(string table, string column)
        {
            Table = table;
            TableDisplayName = table;
            Column = column;
            ColumnDisplayName = column;
        }

        public string Table { get; private set; }
        public string TableDisplayName { get; protected set; }
        public string Column { get; private set; }
        public string ColumnDisplayName { get; protected set; }
        /// <summary>
        /// Built on each read from Table and Column.
        /// </summary>
        public virtual ColumnDataItem ColumnData
        {
            get { return new ColumnDataItem(Table, Column); }
        }
    }

    public class AllColumnsLookUpDataItem : ColumnLookUpDataItem
    {
        public AllColumnsLookUpDataItem(string table)
            : base(table, DataAccessLocalizer.GetString(DataAccessStringId.AllColumns))
        { }

        public override ColumnDataItem ColumnData
        {
            get { return new ColumnDataItem(ColumnDataItem.Kind.AllColumns, Table, null); }
        }
    }

    public class RowCountLookUpDataItem : ColumnLookUpDataItem
    {
        public RowCountLookUpDataItem()
            : base(DataAccessLocalizer.GetString(DataAccessStringId.RowCountTableName),
                    DataAccessLocalizer.GetString(DataAccessStringId.RowCountColumnName))
        { }

        public override ColumnDataItem ColumnData
        {
            get { return new ColumnDataItem(ColumnDataItem.Kind.RowCount, Table, null); }
        }
    }
}
