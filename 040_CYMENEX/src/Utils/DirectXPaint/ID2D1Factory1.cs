/*
 * Binds to the extended Direct2D factory, reached by casting a factory wrapper so the runtime
 * queries for this interface's Guid. The first fourteen members repeat the base factory's slots 3
 * to 16 in order. The rest continue from slot 17 with device creation, newer stroke style, path
 * geometry and drawing state block creation, metafiles and custom effect registration. Several
 * names appear twice, and each declaration is a separate slot, so the overload a caller picks
 * decides which native method runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// A direct cast to this type fails with InvalidCastException if the object does not answer
    /// this Guid, whereas an as-cast yields null.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("bb12d362-daee-4b9a-aa1d-14ba401cfa1f"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Factory1
    {
        void ReloadSystemMetrics();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetDesktopDpi(out float dpiX, out float dpiY);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RectangleGeometry CreateRectangleGeometry([In] ref D2D_RECT_F rectangle);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1RoundedRectangleGeometry CreateRoundedRectangleGeometry([In] ref D2D1_ROUNDED_RECT roundedRectangle);
        ID2D1EllipseGeometry CreateEllipseGeometry([In] ref D2D1_ELLIPSE ellipse);
        void CreateGeometryGroup(D2D1_FILL_MODE fillMode, [In, MarshalAs(UnmanagedType.LPArray)] ID2D1Geometry[] geometries, uint geometriesCount, out ID2D1GeometryGroup geometryGroup);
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
        /// Slot 17, the first member beyond the base factory. The device comes back through the out
        /// parameter, and a failing HRESULT throws.
        /// </summary>
        void CreateDevice([In] IDXGIDevice dxgiDevice, [Out] out ID2D1Device device);
        /// <summary>
        /// This is slot 18, separate from the interface-returning CreateStrokeStyle above. Its
        /// properties and result are raw pointers, so the caller lays out the properties in native
        /// memory and must release the returned interface pointer itself.
        /// </summary>
        void CreateStrokeStyle([In] IntPtr strokeStyleProperties, [In, MarshalAs(UnmanagedType.LPArray)] float[] dashes, uint dashesCount, [Out] out IntPtr strokeStyle);
        void CreatePathGeometry([Out] out IntPtr pathGeometry);
        void CreateDrawingStateBlock([In] IntPtr drawingStateDescription, [In] IDWriteRenderingParams textRenderingParams, [Out] out IntPtr drawingStateBlock);
        void CreateGdiMetafile([In] IntPtr metafileStream, [Out] out IntPtr metafile);
        /// <summary>
        /// Every buffer here is a raw pointer, so the caller keeps the property XML, the bindings
        /// array and the effect factory valid in native memory for the duration of the call.
        /// </summary>
        void RegisterEffectFromStream([In] ref Guid classId, [In] IntPtr propertyXml, [In] IntPtr bindings, uint bindingsCount, [In] IntPtr effectFactory);
        /// <summary>
        /// The property XML is marshaled as a BSTR built from the managed string for the length of
        /// this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void RegisterEffectFromString([In] ref Guid classId, [In, MarshalAs(UnmanagedType.BStr)] string propertyXml, [In, MarshalAs(UnmanagedType.LPArray)] D2D1_PROPERTY_BINDING[] bindings, uint bindingsCount, [In] IntPtr effectFactory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void UnregisterEffect([In] ref Guid classId);
        /// <summary>
        /// The caller allocates effects. effectsReturned reports how many entries were filled and
        /// effectsRegistered how many exist, so comparing the two shows whether a larger array is
        /// needed.
        /// </summary>
        void GetRegisteredEffects([Out, MarshalAs(UnmanagedType.LPArray)] Guid[] effects, uint effectsCount, out uint effectsReturned, out uint effectsRegistered);
        /// <summary>
        /// The effect id is passed by pointer, and the properties object comes back as an interface
        /// wrapper.
        /// </summary>
        void GetEffectProperties([In] ref Guid effectId, out ID2D1Properties properties);
    }
}
