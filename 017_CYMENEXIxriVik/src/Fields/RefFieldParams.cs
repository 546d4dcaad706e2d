/*
 * Option bits for reference fields. Every value is zero or a power of two, so they combine with
 * bitwise or, though the enum has no Flags attribute.
 */
namespace CYMENEX.IxriVik.Fields {
    #region RefFieldParams
    public enum RefFieldParams {
        None,
        FindFromEndOfPage = 1,
        DisplayParagraphNumber = 2,
        FullParagraphNumber = 4,
        DisplayParagraphNumberInRelativeContext = 8,
        OnlyNumbers = 0x10,
        RelativePosition = 0x20,
        InsertNote = 0x40
    }
    #endregion
}
