/*
 * Binds to the root Direct2D factory, from which geometries, stroke styles, drawing state blocks
 * and render targets are created. Members map to vtable slots in declaration order, starting at
 * slot 3 after the IUnknown methods, so the list must follow the native layout exactly. Creation
 * methods either return the new object or hand it back through a trailing out parameter. Both
 * forms marshal to the same native call: the object pointer is the last argument and the HRESULT
 * is checked.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("06152247-6f50-465a-9245-118bfd3b6007"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Factory
    {
        void ReloadSystemMetrics();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        uint GetDesktopDpi(out float dpiX, out float dpiY);
        /// <summary>
        /// Out-parameter form: the new geometry comes back in rectangleGeometry, and a failing
        /// HRESULT throws rather than leaving it set.
        /// </summary>
        void CreateRectangleGeometry([In] ref D2D_RECT_F rectangle, [Out] out ID2D1RectangleGeometry rectangleGeometry);
        void CreateRoundedRectangleGeometry([In] ref D2D1_ROUNDED_RECT roundedRectangle, [Out] out ID2D1RoundedRectangleGeometry roundedRectangleGeometry);
        /// <summary>
        /// Return-value form of the same pattern: the marshaler treats the returned interface as
        /// the final out argument. This is slot 7, with the ellipse passed by pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1EllipseGeometry CreateEllipseGeometry([In] ref D2D1_ELLIPSE ellipse);
        /// <summary>
        /// The array is passed as a pointer to its first element, and geometriesCount tells the
        /// native side how many entries to read. The count must therefore not exceed
        /// geometries.Length.
        /// </summary>
        void CreateGeometryGroup(D2D1_FILL_MODE fillMode, [In, MarshalAs(UnmanagedType.LPArray)] ID2D1Geometry[] geometries, uint geometriesCount, [Out] out ID2D1GeometryGroup geometryGroup);
        void CreateTransformedGeometry([In] ID2D1Geometry sourceGeometry, [In] ref D2D_MATRIX_3X2_F transform, [Out] out ID2D1TransformedGeometry transformedGeometry);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1PathGeometry CreatePathGeometry();
        /// <summary>
        /// The native side reads dashesCount entries from dashes, so the count must be no larger
        /// than the array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1StrokeStyle CreateStrokeStyle([In] ref D2D1_STROKE_STYLE_PROPERTIES strokeStyleProperties, [In, MarshalAs(UnmanagedType.LPArray)] float[] dashes, uint dashesCount);
        void CreateDrawingStateBlock([In] ref D2D1_DRAWING_STATE_DESCRIPTION drawingStateDescription, [In] IDWriteRenderingParams textRenderingParams, [Out] out ID2D1DrawingStateBlock drawingStateBlock);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RenderTarget CreateWicBitmapRenderTarget([In] IWICBitmap target, [In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1HwndRenderTarget CreateHwndRenderTarget([In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties, [In] ref D2D1_HWND_RENDER_TARGET_PROPERTIES hwndRenderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RenderTarget CreateDxgiSurfaceRenderTarget([In] IDXGISurface dxgiSurface, [In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1DCRenderTarget CreateDCRenderTarget([In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
    }
}
