/*
 * Declares a checkbox form field that also exposes checkbox-specific properties.
 */
namespace CYMENEX.RichEdit.Export {
    public interface ICheckBox : IFormField {
        ICheckBoxProperties GetCheckBoxProperties();
    }
}
