/*
 * Binds to the second extended Direct2D factory, whose layout repeats the base factory's slots,
 * then the first extension's slots, and adds one creation method at the end. Slots 3 to 16 hold
 * the base members, 17 to 26 the extension members, and the final CreateDevice sits at slot 27.
 * Overloads that share a name are separate slots, so choosing between them by argument types
 * selects the native method. The pointer-based overloads leave reference counting of the objects
 * they return to the caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Interface id used by QueryInterface when a factory wrapper is cast to this type.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("94f81a73-9212-4376-9c58-b16a3a0d3992"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Factory2
    {
        void ReloadSystemMetrics();
        /// <summary>
        /// Runs without HRESULT checking; the two DPI values are written into the caller's
        /// variables.
        /// </summary>
        [PreserveSig]
        void GetDesktopDpi(out float dpiX, out float dpiY);
        void CreateRectangleGeometry([In] ref D2D_RECT_F rectangle, [Out] out ID2D1RectangleGeometry rectangleGeometry);
        void CreateRoundedRectangleGeometry([In] ref D2D1_ROUNDED_RECT roundedRectangle, [Out] out ID2D1RoundedRectangleGeometry roundedRectangleGeometry);
        ID2D1EllipseGeometry CreateEllipseGeometry([In] ref D2D1_ELLIPSE ellipse);
        void CreateGeometryGroup(D2D1_FILL_MODE fillMode, [In, MarshalAs(UnmanagedType.LPArray)] ID2D1Geometry[] geometries, uint geometriesCount, [Out] out ID2D1GeometryGroup geometryGroup);
        void CreateTransformedGeometry([In] ID2D1Geometry sourceGeometry, [In] ref D2D_MATRIX_3X2_F transform, [Out] out ID2D1TransformedGeometry transformedGeometry);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1PathGeometry CreatePathGeometry();
        ID2D1StrokeStyle CreateStrokeStyle([In] ref D2D1_STROKE_STYLE_PROPERTIES strokeStyleProperties, [In, MarshalAs(UnmanagedType.LPArray)] float[] dashes, uint dashesCount);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1DrawingStateBlock CreateDrawingStateBlock([In] ref D2D1_DRAWING_STATE_DESCRIPTION drawingStateDescription, [In] IDWriteRenderingParams textRenderingParams);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RenderTarget CreateWicBitmapRenderTarget([In] IWICBitmap target, [In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1HwndRenderTarget CreateHwndRenderTarget([In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties, [In] ref D2D1_HWND_RENDER_TARGET_PROPERTIES hwndRenderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RenderTarget CreateDxgiSurfaceRenderTarget([In] IDXGISurface dxgiSurface, [In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1DCRenderTarget CreateDCRenderTarget([In] ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        /// <summary>
        /// Slot 17: produces the older device interface through an out parameter, whereas the last
        /// member of this interface produces the newer one.
        /// </summary>
        void CreateDevice([In] IDXGIDevice dxgiDevice, [Out] out ID2D1Device device);
        void CreateStrokeStyle([In] IntPtr strokeStyleProperties, [In, MarshalAs(UnmanagedType.LPArray)] float[] dashes, uint dashesCount, [Out] out IntPtr strokeStyle);
        /// <summary>
        /// Slot 19, separate from the interface-returning CreatePathGeometry at slot 10. The
        /// pointer it yields carries a reference that the caller must release, for example with
        /// Marshal.Release.
        /// </summary>
        void CreatePathGeometry([Out] out IntPtr pathGeometry);
        void CreateDrawingStateBlock([In] IntPtr drawingStateDescription, [In] IDWriteRenderingParams textRenderingParams, [Out] out IntPtr drawingStateBlock);
        void CreateGdiMetafile([In] IntPtr metafileStream, [Out] out IntPtr metafile);
        void RegisterEffectFromStream([In] ref Guid classId, [In] IntPtr propertyXml, [In] IntPtr bindings, uint bindingsCount, [In] IntPtr effectFactory);
        /// <summary>
        /// The property XML is passed as a null-terminated UTF-16 string that lives only for this
        /// call. bindings and effectFactory stay raw pointers, and the caller must keep them valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void RegisterEffectFromString([In] ref Guid classId, [In, MarshalAs(UnmanagedType.LPWStr)] string propertyXml, [In] IntPtr bindings, uint bindingsCount, [In] IntPtr effectFactory);
        void UnregisterEffect([In] ref Guid classId);
        /// <summary>
        /// Here effects is an array that receives up to effectsCount ids through this
        /// declaration.
        /// </summary>
        void GetRegisteredEffects([Out, MarshalAs(UnmanagedType.LPArray)] Guid[] effects, uint effectsCount, out uint effectsReturned, out uint effectsRegistered);
        /// <summary>
        /// The properties object comes back as a raw pointer holding a reference. Wrapping it with
        /// Marshal.GetObjectForIUnknown and then releasing the raw pointer keeps the count
        /// balanced.
        /// </summary>
        void GetEffectProperties([In] ref Guid effectId, out IntPtr properties);
        /// <summary>
        /// Slot 27, the only member this interface adds. Of the two CreateDevice declarations,
        /// overload resolution picks this one when no out argument is given, and it returns the
        /// wrapper directly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Device1 CreateDevice([In] IDXGIDevice dxgiDevice);
    }
}
