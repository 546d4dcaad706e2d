/*
 * Declares an effect transform that shifts its input by an offset point; GetInputCount uses
 * PreserveSig because the native call returns the count directly.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("3fe6adea-7643-4f53-bd14-a0ce63f24042"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1OffsetTransform
    {
        [PreserveSig]
        uint GetInputCount();
        void SetOffset(D2D_POINT_2L offset);
        D2D_POINT_2L GetOffset();
    }
}
