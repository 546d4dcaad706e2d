/*
 * Gets view info for a wrapped shell item by passing it to
 * NativeShellViewHelper.TryCreateShellViewInfo.
 */
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal static class ShellViewInfoCreator
    {
        public static IView Create(WindowsNativeObjectWrapper nativeItemWrapper)
        {
            return NativeShellViewHelper.TryCreateShellViewInfo(nativeItemWrapper);
        }
    }
}
