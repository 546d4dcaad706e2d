/*
 * Supplies a single value as an object.
 */
namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal interface IValueProvider
    {
        object GetValue();
    }
}
