/*
 * Declares the Direct2D brush that blends colors along a line, created through
 * CreateLinearGradientBrush on the render target. Every member uses PreserveSig, so structs and
 * floats come back directly and no HRESULT is checked.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd906ab-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1LinearGradientBrush
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetOpacity(float opacity);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetTransform([In] ref D2D_MATRIX_3X2_F transform);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        float GetOpacity();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D_MATRIX_3X2_F GetTransform();
        /// <summary>
        /// The start and end points are in the brush's own space before its transform. For example,
        /// a start of (0,0) and an end of (100,0) spread the gradient stops over 100 units
        /// horizontally.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetStartPoint(D2D_POINT_2F startPoint);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetEndPoint(D2D_POINT_2F endPoint);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D_POINT_2F GetStartPoint();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D_POINT_2F GetEndPoint();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetGradientStopCollection(out ID2D1GradientStopCollection gradientStopCollection);
    }
}
