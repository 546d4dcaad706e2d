/*
 * Declares the Direct2D brush that paints with an image. The common brush members (factory,
 * opacity, transform) come first in native slot order, and the image-specific setters and getters
 * follow them. A caller sets the image, then optionally a source rectangle, extend modes and
 * interpolation mode, before using the brush to fill shapes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("fe9e984d-3f95-407c-b5db-cb94d4e8f87c"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1ImageBrush
    {
        /// <summary>
        /// MethodImpl PreserveSig has the same effect as the PreserveSig attribute. The native
        /// return value is used as-is, so GetOpacity yields the float directly and no HRESULT check
        /// is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetOpacity(float opacity);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetTransform(ref D2D_MATRIX_3X2_F transform);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        float GetOpacity();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetTransform(out D2D_MATRIX_3X2_F transform);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetImage(ID2D1Image image);
        /// <summary>
        /// The extend modes decide what is painted outside the source rectangle along each axis,
        /// for example repeating the image as tiles or clamping its edge pixels.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetExtendModeX(D2D1_EXTEND_MODE extendModeX);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetExtendModeY(D2D1_EXTEND_MODE extendModeY);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetInterpolationMode(D2D1_INTERPOLATION_MODE interpolationMode);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetSourceRectangle(ref D2D_RECT_F sourceRectangle);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Image GetImage();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_EXTEND_MODE GetExtendModeX();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_EXTEND_MODE GetExtendModeY();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_INTERPOLATION_MODE GetInterpolationMode();
        void GetSourceRectangle();
    }
}
