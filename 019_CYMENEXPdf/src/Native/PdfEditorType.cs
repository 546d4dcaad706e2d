/*
 * Kinds of inline field editor: text box, combo box or list box.
 */
namespace CYMENEX.Pdf.Native
{
    public enum PdfEditorType
    {
        TextEdit,
        ComboBox,
        ListBox
    }
}
