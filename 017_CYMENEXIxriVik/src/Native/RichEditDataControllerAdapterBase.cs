/*
 * Abstract data controller adapter whose subclasses supply the available merge field names.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.API.Native;

namespace CYMENEX.IxriVik.Native
{
    public abstract class RichEditDataControllerAdapterBase : OfficeDataControllerAdapterBase
    {
        public abstract MergeFieldName[] GetColumnNames();
    }
}
