/*
 * Indicator drawing modes: default, none, outline or full.
 */
namespace CYMENEX.XtraEditors
{
    public enum IndicatorDrawMode
    {
        Default,
        None,
        Outline,
        Full
    }
}
