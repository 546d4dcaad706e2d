/*
 * Callback an editor uses to submit, validate (with a string result) or dismiss its value.
 */
namespace CYMENEX.Pdf.Drawing
{
    public interface IPdfViewerValueEditingCallBack
    {
        void PostEditor(object value);
        string ValidateEditor(object value);
        void HideEditor();
    }
}
