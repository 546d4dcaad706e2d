/*
 * Explores a database schema: it lists table and view names filtered by object type, reads table
 * or view definitions for the listed names with or without columns, and loads columns for tables
 * passed in.
 */
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    using System;

    public interface ISqlSchemaExplorer
    {
        string[] GetStorageDataObjectsNames(IConnectionOptions connectionOptions, DataObjectTypes types);
        DBTable[] GetStorageTables(IConnectionOptions connectionOptions, params string[] tablesList);
        DBTable[] GetStorageViews(IConnectionOptions connectionOptions, params string[] tablesList);
        DBTable[] GetStorageTables(bool includeColumns, IConnectionOptions connectionOptions, params string[] tablesList);
        DBTable[] GetStorageViews(bool includeColumns, IConnectionOptions connectionOptions, params string[] tablesList);
        void GetColumns(IConnectionOptions connectionOptions, params DBTable[] tables);
    }

    /// <summary>
    /// All is Tables | Views, which is 1 | 2 = 3, so the check (types &amp; Views) != 0 is true for
    /// both Views and All.
    /// </summary>
    [Flags]
    public enum DataObjectTypes {
        Tables = 1,
        Views = 2,
        All = Tables | Views
    }
}
