/*
 * Column metadata for details-style views: each column has a property key, field name, caption,
 * value type, hide rule and formatter.
 */
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using CYMENEX.Dialogs.Core.SystemLayer.Windows;

namespace CYMENEX.Dialogs.Core.View
{
    public interface IColumnInfo
    {
        PropertyKey PropertyKey { get; }

        string FieldName { get; }

        string ColumnName { get; }

        System.Type PropertyType { get; }

        bool AllowHide { get; }

        IFormatter FormatProvider { get; }
    }

    /// <summary>
    /// Lists the visible columns, the rename column and the sort entries, and supports equality.
    /// </summary>
    public interface IColumnInfoProvider : System.IEquatable<IColumnInfoProvider>
    {
        IColumnInfo[] VisibleColumns { get; }

        IColumnInfo RenameColumn { get; }

        /// <summary>
        /// Returned as an IList, a list type with add and remove members.
        /// </summary>
        IList<SortInfo> SortInfoList { get; }
    }

    public interface IColumnView : IView
    {
        IColumnInfoProvider ColumnInfoProvider { get; }
    }
}
