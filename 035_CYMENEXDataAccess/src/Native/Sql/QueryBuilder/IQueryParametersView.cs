/*
 * Declares the parameters editor view: it is initialized with query parameters and returns a
 * parameter set from GetResult.
 */
#nullable enable

using System.Collections.Generic;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder
{
    public interface IQueryParametersView : IView<IParametersPresenter>
    {
        void Initialize(IEnumerable<QueryParameter> parameters);
        IEnumerable<QueryParameter> GetResult();
    }
}
