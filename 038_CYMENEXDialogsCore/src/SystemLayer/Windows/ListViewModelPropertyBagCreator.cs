/*
 * Wraps the native property bag that PropertyBagHelper builds for an item and its shell view, and
 * returns null when none is built, so callers skip loading and saving.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class ListViewModelPropertyBagCreator
    {
        public static ListViewModelPropertyBag Create(WindowsNativeObjectWrapper nativeItemWrapper, IShellView shellView)
        {
            IPropertyBag nativePropertyBag = PropertyBagHelper.CreatePropertyBag(nativeItemWrapper, shellView);
            return nativePropertyBag != null ? new ListViewModelPropertyBag(nativePropertyBag) : null;
        }
    }
}
