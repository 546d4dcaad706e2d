/*
 * Applies a window accent effect, acrylic by default, by copying an AccentPolicy into unmanaged
 * memory and passing its pointer to user32's SetWindowCompositionAttribute under the accent-policy
 * attribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591
namespace CYMENEX.Utils
{
    public static class DWMProvider
    {
        [DllImport("user32.dll")]
        internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);

        [SecuritySafeCritical]
        public static void SetWCA(IntPtr handle, AccentState state = AccentState.ACCENT_ENABLE_ACRYLIC, int color = 0xf5f7b4)
        {
            var accent = new AccentPolicy();
            accent.AccentState = state;
            accent.GradientColor = color;
            accent.AccentFlags = 16;

            var accentStructSize = Marshal.SizeOf(accent);
            var accentPtr = Marshal.AllocHGlobal(accentStructSize);
            Marshal.StructureToPtr(accent, accentPtr, false);

            var data = new WindowCompositionAttributeData();
            data.Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY;
            // SizeOfData must match the marshalled AccentPolicy so the native side reads exactly
            // that many bytes.
            data.SizeOfData = accentStructSize;
            data.Data = accentPtr;

            // The result is discarded, and the buffer is freed only after this returns because
            // data.Data points into it.
            _ = SetWindowCompositionAttribute(handle, ref data);
            Marshal.FreeHGlobal(accentPtr);
        }
    }
}
