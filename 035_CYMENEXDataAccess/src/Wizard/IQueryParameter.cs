/*
 * Merges IParameter and IFilterParameter into one type and adds a settable QueryName string that
 * links the parameter to a query by name.
 */
using CYMENEX.Data;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.DataAccess.Wizard
{
    public interface IQueryParameter : IParameter, IFilterParameter
    {
        string QueryName { get; set; }
    }
}
