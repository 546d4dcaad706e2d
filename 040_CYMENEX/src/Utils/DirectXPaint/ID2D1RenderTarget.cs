/*
 * Declares the Direct2D render target interface, through which managed code creates bitmaps,
 * brushes, layers and meshes and then draws shapes, geometry, bitmaps and text. Drawing calls
 * belong between BeginDraw and EndDraw, and nested state such as layers and axis-aligned clips has
 * to be pushed and popped in matching pairs inside that span. The order of the declarations
 * reproduces the native vtable, with GetFactory first, so that each call reaches the right native
 * function.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    [Guid("2cd90694-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1RenderTarget
    {
        [PreserveSig]
        void GetFactory(out ID2D1Factory factory);
        /// <summary>
        /// The managed return value stands for the native out pointer, and a failing HRESULT
        /// becomes an exception; pitch is the number of bytes per row of srcData, so 100 pixels of
        /// 4 bytes each need a pitch of at least 400.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Bitmap CreateBitmap(D2D_SIZE_U size, IntPtr srcData, uint pitch, ref D2D1_BITMAP_PROPERTIES bitmapProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Bitmap CreateBitmapFromWicBitmap(IWICBitmapSource wicBitmapSource, ref D2D1_BITMAP_PROPERTIES bitmapProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1Bitmap CreateSharedBitmap(Guid riid, IntPtr data, ref D2D1_BITMAP_PROPERTIES bitmapProperties);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1BitmapBrush CreateBitmapBrush(ID2D1Bitmap bitmap, ref D2D1_BITMAP_BRUSH_PROPERTIES bitmapBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties);
        /// <summary>
        /// Hands back the brush through an explicit out parameter rather than a return value; both
        /// forms map to the same native out pointer.
        /// </summary>
        void CreateSolidColorBrush(ref D2D_COLOR_F color, ref D2D1_BRUSH_PROPERTIES brushProperties, out ID2D1SolidColorBrush solidColorBrush);
        /// <summary>
        /// There is no SizeParamIndex, so the whole managed array is copied, and gradientStopsCount
        /// tells the native side how many stops to use.
        /// </summary>
        void CreateGradientStopCollection(
            [MarshalAs(UnmanagedType.LPArray)]
            D2D1_GRADIENT_STOP[] gradientStops,
            uint gradientStopsCount,
            D2D1_GAMMA colorInterpolationGamma,
            D2D1_EXTEND_MODE extendMode,
            out ID2D1GradientStopCollection gradientStopCollection);
        void CreateLinearGradientBrush(ref D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES linearGradientBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties, ID2D1GradientStopCollection gradientStopCollection, out ID2D1LinearGradientBrush linearGradientBrush);
        void CreateRadialGradientBrush(ref D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES radialGradientBrushProperties, ref D2D1_BRUSH_PROPERTIES brushProperties, ID2D1GradientStopCollection gradientStopCollection, out ID2D1RadialGradientBrush radialGradientBrush);
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1BitmapRenderTarget CreateCompatibleRenderTarget(ref D2D_SIZE_F desiredSize, ref D2D_SIZE_U desiredPixelSize, ref D2D1_PIXEL_FORMAT desiredFormat, D2D1_COMPATIBLE_RENDER_TARGET_OPTIONS options);
        void CreateLayer(ref D2D_SIZE_F size, out ID2D1Layer layer);
        void CreateMesh(out ID2D1Mesh mesh);
        void DrawLine(D2D_POINT_2F point0, D2D_POINT_2F point1, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void DrawRectangle(ref D2D_RECT_F rect, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillRectangle(ref D2D_RECT_F rect, ID2D1Brush brush);
        void DrawRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillRoundedRectangle(ref D2D1_ROUNDED_RECT roundedRect, ID2D1Brush brush);
        void DrawEllipse(D2D1_ELLIPSE ellipse, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillEllipse(D2D1_ELLIPSE ellipse, ID2D1Brush brush);
        void DrawGeometry(ID2D1Geometry geometry, ID2D1Brush brush, float strokeWidth, ID2D1StrokeStyle strokeStyle);
        void FillGeometry(ID2D1Geometry geometry, ID2D1Brush brush, ID2D1Brush opacityBrush);
        void FillMesh(ID2D1Mesh mesh, ID2D1Brush brush);
        void FillOpacityMask(ID2D1Bitmap opacityMask, ID2D1Brush brush, D2D1_OPACITY_MASK_CONTENT content, ref D2D_RECT_F destinationRectangle, ref D2D_RECT_F sourceRectangle);
        void DrawBitmap(ID2D1Bitmap bitmap, ref D2D_RECT_F destinationRectangle, float opacity, D2D1_BITMAP_INTERPOLATION_MODE interpolationMode, ref D2D_RECT_F sourceRectangle);
        /// <summary>
        /// stringLength counts UTF-16 code units in str, so "Hello".ToCharArray() goes with 5.
        /// </summary>
        void DrawText(
            [MarshalAs(UnmanagedType.LPArray)]
            char[] str,
            uint stringLength,
            IDWriteTextFormat textFormat,
            ref D2D_RECT_F layoutRect,
            ID2D1Brush defaultForegroundBrush,
            D2D1_DRAW_TEXT_OPTIONS options,
            DWRITE_MEASURING_MODE measuringMode
        );
        void DrawTextLayout(D2D_POINT_2F origin, IDWriteTextLayout textLayout, ID2D1Brush defaultForegroundBrush, D2D1_DRAW_TEXT_OPTIONS options);
        void DrawGlyphRun(D2D_POINT_2F baselineOrigin, ref DWRITE_GLYPH_RUN glyphRun, ID2D1Brush foregroundBrush, DWRITE_MEASURING_MODE measuringMode);
        /// <summary>
        /// Sets the matrix applied to every later drawing call until it is changed again.
        /// </summary>
        void SetTransform(ref D2D_MATRIX_3X2_F transform);
        void GetTransform(out D2D_MATRIX_3X2_F transform);
        void SetAntialiasMode(D2D1_ANTIALIAS_MODE antialiasMode);
        D2D1_ANTIALIAS_MODE GetAntialiasMode();
        void SetTextAntialiasMode(D2D1_TEXT_ANTIALIAS_MODE textAntialiasMode);
        D2D1_TEXT_ANTIALIAS_MODE GetTextAntialiasMode();
        void SetTextRenderingParams(IDWriteRenderingParams textRenderingParams);
        void GetTextRenderingParams(out IDWriteRenderingParams textRenderingParams);
        /// <summary>
        /// The two tags are attached to the drawing calls that follow and are reported back by
        /// Flush or EndDraw when an operation fails.
        /// </summary>
        void SetTags(UInt64 tag1, UInt64 tag2);
        void GetTags(out UInt64 tag1, out UInt64 tag2);
        /// <summary>
        /// The layer is passed as the interface itself, matching the native pointer slot. Every PushLayer needs
        /// a matching PopLayer before EndDraw.
        /// </summary>
        void PushLayer(ref D2D1_LAYER_PARAMETERS layerParameters, ID2D1Layer layer);
        void PopLayer();
        /// <summary>
        /// Carries out pending drawing now and returns the tags in effect at a failure.
        /// </summary>
        void Flush(out UInt64 tag1, out UInt64 tag2);
        /// <summary>
        /// The block receives the current transform, antialias modes, tags and text parameters, and
        /// RestoreDrawingState puts them back.
        /// </summary>
        void SaveDrawingState([In, Out] ID2D1DrawingStateBlock drawingStateBlock);
        void RestoreDrawingState(ID2D1DrawingStateBlock drawingStateBlock);
        /// <summary>
        /// Every PushAxisAlignedClip needs a matching PopAxisAlignedClip, and the clips nest inside
        /// layers.
        /// </summary>
        void PushAxisAlignedClip(ref D2D_RECT_F clipRect, D2D1_ANTIALIAS_MODE antialiasMode);
        void PopAxisAlignedClip();
        /// <summary>
        /// Fills the whole target, within the current clip, with clearColor.
        /// </summary>
        void Clear(ref D2D_COLOR_F clearColor);
        /// <summary>
        /// Opens the span for drawing calls, which EndDraw closes.
        /// </summary>
        void BeginDraw();
        /// <summary>
        /// A failing HRESULT here becomes an exception, and the tags identify the operation that
        /// failed.
        /// </summary>
        void EndDraw(out UInt64 tag1, out UInt64 tag2);
        D2D1_PIXEL_FORMAT GetPixelFormat();
        /// <summary>
        /// Controls the mapping between pixels and device-independent units, which GetSize and
        /// GetPixelSize both depend on.
        /// </summary>
        void SetDpi(float dpiX, float dpiY);
        void GetDpi(out float dpiX, out float dpiY);
        /// <summary>
        /// Gives the size in device-independent units, while GetPixelSize gives it in pixels: at
        /// 192 DPI a target 200 pixels wide is 100 units wide.
        /// </summary>
        D2D_SIZE_F GetSize();
        D2D_SIZE_U GetPixelSize();
        UInt32 GetMaximumBitmapSize();
        Boolean IsSupported(ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties);
    }
}
