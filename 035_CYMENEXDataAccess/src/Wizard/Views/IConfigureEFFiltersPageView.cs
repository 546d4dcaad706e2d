/*
 * EF filter editor initialized with DBSetFilter entries and a DBTable dictionary keyed by string;
 * it returns the filters as an array.
 */
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.Xpo.DB;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureEFFiltersPageView
    {
        DBSetFilter[] Filters { get; }
        void Initialize(DBSetFilter[] filters, IDictionary<string, DBTable> dbTables);
    }
}
