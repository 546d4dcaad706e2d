/*
 * Enumerates how a table grid interval is measured: percent based, model units, or not set.
 */
namespace CYMENEX.IxriVik.Tables.Native
{
    public enum TableGridIntervalType
    {
        PercentBased,
        ModelUnit,
        NotSet,
    }
}
