/*
 * Declares the managed view of a Direct2D render target bound to a window. The program uses it to
 * create brushes, bitmaps, layers and meshes and then to issue drawing calls. Callers bracket
 * drawing with BeginDraw and EndDraw and change state such as the transform, antialias mode, clips
 * and layers in between. They call Resize when the window's pixel size changes. The members
 * inherited from the resource and render-target interfaces come first, in native order, because
 * the runtime dispatches by slot position; the window-specific members follow at the end.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// ComImport with this IID and IUnknown layout lets a native pointer be cast to this interface.
    /// Each method maps to the vtable slot at its position, so inserting, removing or reordering
    /// members would call the wrong native function.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("2cd90698-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1HwndRenderTarget
    {
        /// <summary>
        /// PreserveSig passes the native return through unchanged instead of treating it as an
        /// HRESULT, since GetFactory returns no status; members without it have failure HRESULTs
        /// turned into exceptions.
        /// </summary>
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        /// <summary>
        /// pitch is the byte stride between rows of srcData, so a 100-pixel-wide image at 32 bits
        /// per pixel has a pitch of 400.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Bitmap CreateBitmap(D2D_SIZE_U size, IntPtr srcData, uint pitch, ref D2D1_BITMAP_PROPERTIES bitmapProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Bitmap CreateBitmapFromWicBitmap(IWICBitmapSource wicBitmapSource, ref D2D1_BITMAP_PROPERTIES bitmapProperties);
        void CreateSharedBitmap(Guid riid, IntPtr data, ref D2D1_BITMAP_PROPERTIES bitmapProperties, [Out] out ID2D1Bitmap bitmap);
        void CreateBitmapBrush(ID2D1Bitmap bitmap, ref D2D1_BITMAP_BRUSH_PROPERTIES bitmapBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties, out ID2D1BitmapBrush bitmapBrush);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1SolidColorBrush CreateSolidColorBrush([In] ref D2D_COLOR_F color, [In] ref D2D1_BRUSH_PROPERTIES brushProperties);
        /// <summary>
        /// gradientStopsCount tells the native side how many elements to read from the marshalled
        /// array, so it must not exceed gradientStops.Length.
        /// </summary>
        void CreateGradientStopCollection([In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct)] D2D1_GRADIENT_STOP[] gradientStops, uint gradientStopsCount, D2D1_GAMMA colorInterpolationGamma, D2D1_EXTEND_MODE extendMode, out ID2D1GradientStopCollection stops);
        /// <summary>
        /// The stop collection is accepted as a plain object and marshalled as IUnknown; the native
        /// side reads it as the collection produced by CreateGradientStopCollection.
        /// </summary>
        ID2D1LinearGradientBrush CreateLinearGradientBrush(ref D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES linearGradientBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties, [MarshalAs(UnmanagedType.IUnknown)] object gradientStopCollection);
        void CreateRadialGradientBrush(ref D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES radialGradientBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties, ID2D1GradientStopCollection gradientStopCollection, out ID2D1RadialGradientBrush radialGradientBrush);
        void CreateCompatibleRenderTarget(ref D2D_SIZE_F desiredSize, ref D2D_SIZE_U desiredPixelSize, ref D2D1_PIXEL_FORMAT desiredFormat, D2D1_COMPATIBLE_RENDER_TARGET_OPTIONS options, out ID2D1BitmapRenderTarget bitmapRenderTarget);
        void CreateLayer(ref D2D_SIZE_F size, [Out] out ID2D1Layer layer);
        void CreateMesh([Out] out ID2D1Mesh mesh);
        void DrawLine(D2D_POINT_2F point0, D2D_POINT_2F point1, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void DrawRectangle(ref D2D_RECT_F rect, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillRectangle(ref D2D_RECT_F rect, ID2D1Brush brush);
        void DrawRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, ID2D1Brush brush);
        void DrawEllipse(ref D2D1_ELLIPSE ellipse, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillEllipse(ref D2D1_ELLIPSE ellipse, ID2D1Brush brush);
        void DrawGeometry(ID2D1Geometry geometry, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillGeometry(ID2D1Geometry geometry, ID2D1Brush brush, ID2D1Brush opacityBrush);
        void FillMesh(ID2D1Mesh mesh, ID2D1Brush brush);
        void FillOpacityMask(ID2D1Bitmap opacityMask, ID2D1Brush brush, D2D1_OPACITY_MASK_CONTENT content, ref D2D_RECT_F destinationRectangle, ref D2D_RECT_F sourceRectangle);
        void DrawBitmap(ID2D1Bitmap bitmap, ref D2D_RECT_F destinationRectangle, float opacity, D2D1_BITMAP_INTERPOLATION_MODE interpolationMode, ref D2D_RECT_F sourceRectangle);
        /// <summary>
        /// str is marshalled as a native character array and stringLength gives the count to draw,
        /// for example 5 for "Hello".ToCharArray().
        /// </summary>
        void DrawText([MarshalAs(UnmanagedType.LPArray)] char[] str, uint stringLength, IDWriteTextFormat textFormat, ref D2D_RECT_F layoutRect, ID2D1Brush defaultForegroundBrush, D2D1_DRAW_TEXT_OPTIONS options, DWRITE_MEASURING_MODE measuringMode);
        void DrawTextLayout(D2D_POINT_2F origin, IDWriteTextLayout textLayout, ID2D1Brush defaultForegroundBrush, D2D1_DRAW_TEXT_OPTIONS options);
        void DrawGlyphRun(D2D_POINT_2F baselineOrigin, ref DWRITE_GLYPH_RUN glyphRun, ID2D1Brush foregroundBrush, DWRITE_MEASURING_MODE measuringMode);
        void SetTransform(ref D2D_MATRIX_3X2_F transform);
        void GetTransform(out D2D_MATRIX_3X2_F transform);
        void SetAntialiasMode(D2D1_ANTIALIAS_MODE antialiasMode);
        D2D1_ANTIALIAS_MODE GetAntialiasMode();
        void SetTextAntialiasMode(D2D1_TEXT_ANTIALIAS_MODE textAntialiasMode);
        D2D1_TEXT_ANTIALIAS_MODE GetTextAntialiasMode();
        void SetTextRenderingParams(IDWriteRenderingParams textRenderingParams);
        void GetTextRenderingParams(out IDWriteRenderingParams textRenderingParams);
        void SetTags(ulong tag1, ulong tag2);
        void GetTags(out ulong tag1, out ulong tag2);
        /// <summary>
        /// Every PushLayer must be matched by a PopLayer, and layers and axis-aligned clips pop in
        /// reverse order of pushing, before EndDraw.
        /// </summary>
        void PushLayer(ref D2D1_LAYER_PARAMETERS layerParameters, ID2D1Layer layer);
        void PopLayer();
        void Flush(out ulong tag1, out ulong tag2);
        void SaveDrawingState([In, Out] ID2D1DrawingStateBlock drawingStateBlock);
        void RestoreDrawingState(ID2D1DrawingStateBlock drawingStateBlock);
        void PushAxisAlignedClip(ref D2D_RECT_F clipRect, D2D1_ANTIALIAS_MODE antialiasMode);
        void PopAxisAlignedClip();
        void Clear(ref D2D_COLOR_F clearColor);
        /// <summary>
        /// Drawing, Clear and state pushes are valid only between BeginDraw and a matching EndDraw.
        /// </summary>
        void BeginDraw();
        /// <summary>
        /// A failing EndDraw raises a COMException carrying the HRESULT. tag1 and tag2 report the
        /// tags set by SetTags at the failing operation, which helps locate it.
        /// </summary>
        void EndDraw(out ulong tag1, out ulong tag2);
        D2D1_PIXEL_FORMAT GetPixelFormat();
        void SetDpi(float dpiX, float dpiY);
        void GetDpi(out float dpiX, out float dpiY);
        D2D_SIZE_F GetSize();
        D2D_SIZE_U GetPixelSize();
        uint GetMaximumBitmapSize();
        bool IsSupported(ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
        /// <summary>
        /// PreserveSig is required here because the native call returns the window-state enum
        /// directly rather than an HRESULT.
        /// </summary>
        [PreserveSig]
        D2D1_WINDOW_STATE CheckWindowState();
        /// <summary>
        /// pixelSize is in device pixels; calling this after the window resizes keeps the target's
        /// buffer matching the client area.
        /// </summary>
        void Resize(ref D2D_SIZE_U pixelSize);
        IntPtr GetHwnd();
    }
}
