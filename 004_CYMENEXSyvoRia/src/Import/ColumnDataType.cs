/*
 * Data type tags for imported columns, with explicit values running from General at 0 through Text
 * at 5.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum ColumnDataType
    {
        General = 0,
        Numeric = 1,
        DateTime = 2,
        Boolean = 3,
        Error = 4,
        Text = 5,
    }
}
