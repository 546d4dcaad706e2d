/*
 * Declares the filter editor view for the SQL query builder. It extends the general filter view
 * with group filter text, skip and top counts, a distinct flag, enable flags for record limits,
 * top, skip and the group filter, and group column info.
 */
#nullable enable

using System;
using System.Collections.Generic;
using CYMENEX.DataAccess.UI;
using CYMENEX.DataAccess.Native.Filtering;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder
{
    public interface IFiltersView : CYMENEX.DataAccess.UI.IFilterView, IView<IFilterPresenter>
    {
        string GroupFilterString { get; set; }
        int SkipRecords { get; set; }
        int TopRecords { get; set; }
        bool Distinct { get; set; }
        bool RecordsLimitationEnabled { get; set; }
        bool TopEditEnabled { get; set; }
        bool SkipEditEnabled { get; set; }
        bool GroupFilterEnabled { get; set; }
        /// <summary>
        /// The event is nullable, so raise it only after checking that it has subscribers.
        /// </summary>
        event EventHandler? ChangeRecordsLimitationState;
        void SetGroupColumnsInfo(IEnumerable<FilterViewTableInfo> info);
    }
}
