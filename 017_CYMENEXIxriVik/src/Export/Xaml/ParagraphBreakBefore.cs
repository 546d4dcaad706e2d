/*
 * Break placed before a paragraph in XAML export: none, page or column.
 */
namespace CYMENEX.IxriVik.Export.Xaml {
    #region ParagraphBreakBefore
    public enum ParagraphBreakBefore {
        None,
        Page,
        Column
    }
    #endregion
}
