/*
 * Produces a result typed list from an optional data source and member name. It also takes
 * optional parameter lists for the member and the constructor, plus a flag about the constructor.
 */
#nullable enable

using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.DataAccess.DataAccessExceptions;
using CYMENEX.DataAccess.ObjectBinding;

namespace CYMENEX.DataAccess.Native.ObjectBinding {
    public interface IResultTypedListProvider {
        ResultTypedList GetResult(object? dataSource, string dataMember, ParameterList? dataMemberParameters, bool ctorIsNull, ParameterList? ctorParameters);
    }
}
