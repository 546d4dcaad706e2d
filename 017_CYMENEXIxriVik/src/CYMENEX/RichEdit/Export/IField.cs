/*
 * Declares a field with lock and checkbox flags and a generic accessor for its typed form field.
 */
using CYMENEX.Data;

namespace CYMENEX.RichEdit.Export {
    public interface IField {
        bool Locked { get; }
        bool IsCheckBox { get; }
        T GetFormField<T>() where T : IFormField;
    }
}
