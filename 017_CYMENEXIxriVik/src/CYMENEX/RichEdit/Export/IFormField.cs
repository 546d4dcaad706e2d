/*
 * Declares the common form-field shape, which only returns its form-field properties.
 */
namespace CYMENEX.RichEdit.Export {
    public interface IFormField {
        IFormFieldProperties GetFormFieldProperties();
    }
}
