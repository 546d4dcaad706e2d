/*
 * Two indicator kinds, for comments and for number formatting.
 */
namespace CYMENEX.SyvoRia.Layout {
    public enum IndicatorType {
        Comment,
        NumberFormatting
    }
}
