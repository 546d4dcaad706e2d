/*
 * Names how a lookup edit value is held: default, value, value list, or CSV string.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public enum LookUpEditValueType
    {
        Default,
        Value,
        ValueList,
        CSVString
    }
}
