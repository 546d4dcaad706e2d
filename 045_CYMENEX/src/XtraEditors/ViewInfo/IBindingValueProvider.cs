/*
 * Resolves a value by its binding identifier string; the result is an untyped object.
 */
namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IBindingValueProvider
    {
        object GetValue(string bindingId);
    }
}
