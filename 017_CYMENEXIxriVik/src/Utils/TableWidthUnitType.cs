/*
 * Enumerates the four table width unit types: Fixed, Auto, Nil and Pct.
 */
namespace CYMENEX.IxriVik.Utils
{
    public enum TableWidthUnitType
    {
        Fixed,
        Auto,
        Nil,
        Pct
    }
}
