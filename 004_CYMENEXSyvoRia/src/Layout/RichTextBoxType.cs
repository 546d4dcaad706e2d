/*
 * The kinds of rich text box, from text and spaces to line feeds and pictures.
 */
namespace CYMENEX.SyvoRia.Layout {
    public enum RichTextBoxType {
        Text,
        Space,
        Dash,
        LineFeed,
        Picture,
        NonBreakingSpace
    }
}
