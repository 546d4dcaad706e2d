/*
 * Enumerates table height unit types: minimum, automatic, or exact.
 */
namespace CYMENEX.IxriVik.Utils
{
    public enum TableHeightUnitType
    {
        Min,
        Auto,
        Exact,
    }
}
