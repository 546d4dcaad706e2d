/*
 * Extension helpers over DirectWrite wrappers: choosing a localized string with a fallback, and
 * converting a native line breakpoint into a DXLineBreakpoint.
 */
using DirectXBreakpoint = CYMENEX.DirectX.Common.DirectWrite.DWRITE_LINE_BREAKPOINT;

using CYMENEX.DirectX.NativeInterop.DirectWrite;
namespace CYMENEX.Drawing.Internal.Fonts.DirectWrite
{
    static class DirectWriteExtensions
    {
        public static string? GetLocalizedString(this DWriteLocalizedStrings str, string locale)
        {
            if (str.FindLocaleName(locale, out int index))
                return str.GetString(index);
            else if (str.GetCount() > 0)
                return str.GetString(0);

            return null;
        }
    }

    public static class DirectWriteShapingExtensions
    {
        public static DXLineBreakpoint ToDXBreakpoint(this DirectXBreakpoint breakpoint)
            => new DXLineBreakpoint(breakpoint.BreakConditionAfter, breakpoint.IsWhitespace, breakpoint.IsSoftHyphen);

    };
}
