/*
 * Declares the contract for a data federation query node view model: the node and its kind,
 * whether the alias can change or tables can be removed, before and after update events, adding
 * and removing tables by source and name, and listing missing items.
 */
#nullable enable
using System;
using System.Collections.Generic;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Utils;
using Source = CYMENEX.DataAccess.DataFederation.Source;


namespace CYMENEX.DataAccess.Native.DataFederation.QueryBuilder
{
    public interface IQueryNodeViewModel {
        QueryNode Query { get; }
        bool CanChangeAlias { get; }
        bool CanRemoveTable { get; }
        QueryNodeType QueryNodeType { get; }
        event EventHandler BeforeUpdate;
        event EventHandler AfterUpdate;
        void AddTable(Source source, string tableName);
        void RemoveTable(Source source, string tableName);
        IEnumerable<IMissingItem> GetMissingItems();
    }

    public enum QueryNodeType {
        Select,
        Union,
        UnionAll,
        Transform
    }
}
