/*
 * Break placed at a paragraph in OpenDocument export: none, page or column.
 */
namespace CYMENEX.IxriVik.Export.OpenDocument {
    #region ParagraphBreakType
    public enum ParagraphBreakType {
        None,
        Page,
        Column
    };
    #endregion
}
