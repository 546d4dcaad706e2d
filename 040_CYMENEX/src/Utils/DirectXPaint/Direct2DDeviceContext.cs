/*
 * Wraps a Direct2D device context so it can be driven like GDI+. Callers change a managed
 * transform and clip freely; those changes are stored as pending state in DCState and reach the
 * native context only when a draw call runs CheckState. Drawing methods turn System.Drawing pens,
 * points and paths into stroke styles, brushes and geometries through the brush and geometry cache
 * managers, draw them, and release any geometry built for that one call. Clips are kept in two
 * parallel structures: ClipRects, with the newest entry at index 0, answers bounds queries, while
 * native axis-aligned clips and path layers are counted by ClipCount. Drawing must happen between
 * BeginDraw and EndDraw, and Dispose releases the COM objects and the helper managers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

using System.Security;
using CYMENEX.Utils.DirectXPaint.Svg;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.DirectXPaint
{

	#region direct2d

	/// <summary>
	/// Owns the helper managers and the stroke styles it creates, and releases the device context
	/// it is given when disposed.
	/// </summary>
	[CLSCompliant(false)]
	public class Direct2DDeviceContext : IDisposable
	{
		/// <summary>
		/// Transforms saved by SaveState for RestoreState; only the transform is stored, so clips
		/// are not part of a saved state.
		/// </summary>
		private readonly System.Collections.Generic.Stack<DxMatrix> stateCache = new System.Collections.Generic.Stack<DxMatrix>();

		private DirectXBrushManager brushManager;
		private System.Collections.Generic.List<DirectXClipInfo> clipRects;
		private CustomEffectFactory customEffectFactory;
		private ID2D1DeviceContext dc;
		private ID2D1DeviceContext1 dc1;
		private ID2D1DeviceContext5 dc5;
		private DirectXEffectFactory effectFactory;
		private ID2D1Factory factory;
		private DirectXGeometryCacheManager geometryCacheManager;
		private Direct2DImages images;

		/// <summary>
		/// Solid stroke styles for bevel and round joins, created on first use, shared for the
		/// context's lifetime and released in ReleaseDCResourcesInternal.
		/// </summary>
		ID2D1StrokeStyle bevelSolidStroke;
		ID2D1StrokeStyle roundSolidStroke;
		
		/// <summary>
		/// The world transform as callers see it; it can differ from what the native context holds
		/// until CheckState sends it.
		/// </summary>
		public DxMatrix transformMatrix;
		
		/// <summary>
		/// Single-entry stroke style cache keyed by dash style and line join. A request with
		/// another key releases the previous COM object, so a caller must not keep a returned style
		/// across calls.
		/// </summary>
		private DashStyle cachedDashStyle;
		private LineJoin cachedLineJoin;
		private ID2D1StrokeStyle cachedStrokeStyle;

		/// <summary>
		/// Layers pushed for path clips, with the newest at the end of the list. ClipCount counts
		/// these layers and axis-aligned clips together, while PathClipCount counts layers only.
		/// </summary>
		private List<ID2D1Layer> ClipLayerStack;
		/// <summary>
		/// Running number given to each new DirectXLayerInfo; it only grows.
		/// </summary>
		private Int32 ClipLayerCounter;
		internal Int32 ClipCount;
		/// <summary>
		/// Transform last sent to the native context, used to skip SetTransform calls that would
		/// change nothing.
		/// </summary>
		private DxMatrix ActiveDCTransform;
		/// <summary>
		/// Device-space rectangle of the axis-aligned clip currently pushed natively. It is null
		/// when none is known, for example after a path clip or when the clip was pushed under a
		/// transform with an A10 term.
		/// </summary>
		private RectangleF? ActiveDCNonTransformedClip;

		/// <summary>
		/// Translation that SetTransformCore puts ahead of every transform it sends.
		/// </summary>
		private PointF contextOffset;
		/// <summary>
		/// Containers holding geometry built on this context; they are told to release that
		/// geometry when the context's resources go.
		/// </summary>
		private List<IDirectXGeometryContainer> GeometryContainerList;
		
		protected internal InterpolationMode InterpolationMode { get; internal set; }
		/// <summary>
		/// Last matrix stored through TransformMatrix while no layer was active; lets repeated
		/// identical assignments be dropped.
		/// </summary>
		private DxMatrix DeviceContentActiveMatrix;

		[SecurityCritical]
		public Direct2DDeviceContext(ID2D1DeviceContext dc)
		{
			this.dc = dc;
			DCState = new DirectXContextState();
			dc1 = dc as ID2D1DeviceContext1;
			dc5 = dc as ID2D1DeviceContext5;
			brushManager = new DirectXBrushManager(this);
			geometryCacheManager = new DirectXGeometryCacheManager(this, BevelSolidStroke);
			effectFactory = new DirectXEffectFactory(dc);
			images = new Direct2DImages(dc);
			clipRects = new List<DirectXClipInfo>();
			transformMatrix = DxMatrix.Empty;
			DeviceContentActiveMatrix = TransformMatrix;
			ActiveDCTransform = DxMatrix.Empty;
			customEffectFactory = new CustomEffectFactory(this);
			DirtyRect = RectangleF.Empty;
			GeometryContainerList = new List<IDirectXGeometryContainer>();
		}
		/// <summary>
		/// Releases the wrappers of the three context interfaces, then frees everything else
		/// through ReleaseDCResourcesInternal; by that point the dc fields are already null, so
		/// that method's own resets have no further effect.
		/// </summary>
		[SecuritySafeCritical]
		protected virtual void DisposeCore()
		{
			if (dc != null) {
				Marshal.ReleaseComObject(dc);
				dc = null;
			}
			if (dc1 != null) {
				Marshal.ReleaseComObject(dc1);
				dc1 = null;
			}
			if (dc5 != null) {
				Marshal.ReleaseComObject(dc5);
				dc5 = null;
			}
			ReleaseDCResourcesInternal();
		}
		[SecuritySafeCritical]
		protected internal void ReleaseDCResourcesInternal()
		{
			dc = null;
			dc1 = null;
			dc5 = null;
			ReleaseGeometryContainerList();
			if (bevelSolidStroke != null) {
				Marshal.ReleaseComObject(bevelSolidStroke);
				bevelSolidStroke = null;
			}
			if (roundSolidStroke != null) {
				Marshal.ReleaseComObject(roundSolidStroke);
				roundSolidStroke = null;
			}
			if (cachedStrokeStyle != null) {
				Marshal.ReleaseComObject(cachedStrokeStyle);
				cachedStrokeStyle = null;
			}
			if (customEffectFactory != null) {
				customEffectFactory.Dispose();
				customEffectFactory = null;
			}
			if (effectFactory != null) {
				effectFactory.Dispose();
				effectFactory = null;
			}
			if (brushManager != null) {
				brushManager.Dispose();
				brushManager = null;
			}
			if (images != null) {
				images.Dispose();
				images = null;
			}
			if (geometryCacheManager != null) {
				geometryCacheManager.Dispose();
				geometryCacheManager = null;
			}
			if (ClipLayerStack != null) {
				foreach (ID2D1Layer layer in ClipLayerStack) {
					Marshal.ReleaseComObject(layer);
				}
				ClipLayerStack = null;
			}
		}
		[SecuritySafeCritical]
		private void DrawArcCore(ID2D1Brush brush, RectangleF rect, Single startAngle, Single sweepAngle, Single width, Boolean isPie)
		{
			// CheckState runs before every native draw so that pending transform and clip changes
			// reach the context first.
			CheckState();
			// The geometry manager adjusts the rectangle for the stroke width before it builds the
			// arc or pie outline.
			rect = geometryCacheManager.CorrectRectangleF(rect, width);
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreateArcGeometrySink(rect, startAngle, sweepAngle, isPie);
			dc.DrawGeometry((ID2D1Geometry)pathGeom, brush, width, null);
			// The geometry exists only for this call, so it is released straight after drawing.
			Marshal.FinalReleaseComObject(pathGeom);
		}
		[SecuritySafeCritical]
		private void DrawBeziersCore(ID2D1Brush brush, Single width, PointF[] points)
		{
			// A Bezier run needs a start point plus three points per segment, so only counts of 4,
			// 7, 10 and so on are drawn. A null array or any other count, such as 5, draws
			// nothing.
			if (points == null || (points.Length - 1) % 3 != 0) {
				return;
			}
			CheckState();
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreateBezierGeometry(points);
			dc.DrawGeometry((ID2D1Geometry)pathGeom, brush, width, null);
			Marshal.ReleaseComObject(pathGeom);
		}
		private void DrawLineCore(Color color, Int32 thickness, PointF pt1, PointF pt2, ID2D1StrokeStyle strokeStyle)
		{
			DrawLineCore(BrushManager.GetSolidBrush(color), thickness, pt1, pt2, strokeStyle);
		}
		/// <summary>
		/// For odd thicknesses the endpoints are moved so the stroke covers whole pixels. On each
		/// axis the endpoint with the larger coordinate moves out by one, and when both coordinates
		/// are equal both move by half. Thickness 1 from (10,5) to (20,5) becomes (10,5.5) to
		/// (21,5.5), a single pixel row that includes pixel 20. Even thicknesses are drawn as
		/// given.
		/// </summary>
		private void DrawLineCore(ID2D1Brush brush, Int32 thickness, PointF pt1, PointF pt2, ID2D1StrokeStyle strokeStyle)
		{
			D2D_POINT_2F pt1F = new D2D_POINT_2F(pt1);
			D2D_POINT_2F pt2F = new D2D_POINT_2F(pt2);
			if (thickness % 2 == 1) {
				if (pt2F.x > pt1F.x) {
					pt2F.x += 1;
				}
				else if (pt1F.x > pt2F.x) {
					pt1F.x += 1;
				}
				else {
					pt1F.x += 0.5F;
					pt2F.x += 0.5F;
				}
				if (pt2F.y > pt1F.y) {
					pt2F.y += 1;
				}
				else if (pt1F.y > pt2F.y) {
					pt1F.y += 1;
				}
				else {
					pt1F.y += 0.5F;
					pt2F.y += 0.5F;
				}
			}
			CheckState();
			dc.DrawLine(pt1F, pt2F, brush, thickness, strokeStyle);
		}
		[SecuritySafeCritical]
		internal ID2D1StrokeStyle GetStrokeStyle(Pen pen, DashStyle dashStyle)
		{
			if (dashStyle == DashStyle.Solid) {
				if (pen != null) {
					switch (pen.LineJoin) {
						case LineJoin.Bevel: {
							return BevelSolidStroke;
						}
						case LineJoin.Round: {
							return RoundSolidStroke;
						}
					}
				}
				return null;
			}
			// A custom pattern can change while the dash style stays Custom, so no cache check is
			// made here.
			if (dashStyle == DashStyle.Custom && pen != null) {
				if (cachedStrokeStyle != null) {
					Marshal.ReleaseComObject(cachedStrokeStyle);
					cachedStrokeStyle = null;
				}
				D2D1_STROKE_STYLE_PROPERTIES customProperties = CreateCustomStrokeProperties(pen);
				cachedStrokeStyle = Factory.CreateStrokeStyle(ref customProperties, pen.DashPattern, (UInt32)pen.DashPattern.Length);
				cachedDashStyle = dashStyle;
				cachedLineJoin = pen.LineJoin;
				return cachedStrokeStyle;
			}
			// Without a pen, the join is taken as Miter.
			LineJoin lineJoin = pen == null ? LineJoin.Miter : pen.LineJoin;
			// Example: two Dash calls with a bevel pen share one style, and a Dot call after them
			// releases it and builds another.
			if (cachedDashStyle != dashStyle || cachedLineJoin != lineJoin) {
				if (cachedStrokeStyle != null) {
					Marshal.ReleaseComObject(cachedStrokeStyle);
					cachedStrokeStyle = null;
				}
				D2D1_STROKE_STYLE_PROPERTIES properties = CreateStrokeProperties(dashStyle, lineJoin);
				cachedStrokeStyle = Factory.CreateStrokeStyle(ref properties, null, 0);
				cachedDashStyle = dashStyle;
				cachedLineJoin = lineJoin;
			}
			return cachedStrokeStyle;
		}
		/// <summary>
		/// Builds a new stroke style from recorded pen data. Unlike GetStrokeStyle it caches
		/// nothing, so the caller owns the result.
		/// </summary>
		protected internal ID2D1StrokeStyle CreateStrokeStyle(DirectXPenInfo penInfo)
		{
			Single[] dashPattern = penInfo.DashPattern;
			UInt32 dashPatternCount = (UInt32)(dashPattern == null ? 0 : dashPattern.Length);
			D2D1_STROKE_STYLE_PROPERTIES properties = penInfo.Properties;
			return Factory.CreateStrokeStyle(ref properties, dashPattern, dashPatternCount);
		}
		/// <summary>
		/// Records a pen's stroke properties, plus its pattern for custom dashes, as plain data
		/// that CreateStrokeStyle can turn into a style later; a null pen gives null.
		/// </summary>
		protected internal DirectXPenInfo CreatePenInfo(Pen pen)
		{
			if (pen == null) {
				return null;
			}
			DashStyle dashStyle = pen.DashStyle;
			if (dashStyle == DashStyle.Custom) {
				return new DirectXPenInfo(CreateCustomStrokeProperties(pen), pen.DashPattern);
			}
			return new DirectXPenInfo(CreateStrokeProperties(dashStyle, pen.LineJoin), null);
		}
		/// <summary>
		/// System.Drawing caps above Triangle, such as the anchor caps, have no Direct2D
		/// counterpart and become Flat. Flat, Square, Round and Triangle are passed through by
		/// their numeric value.
		/// </summary>
		private D2D1_STROKE_STYLE_PROPERTIES CreateCustomStrokeProperties(Pen pen)
		{
			return new D2D1_STROKE_STYLE_PROPERTIES {
				dashStyle = D2D1_DASH_STYLE.CUSTOM,
				dashCap = pen.DashCap,
				dashOffset = pen.DashOffset,
				startCap = (D2D1_CAP_STYLE)(UInt32)(pen.StartCap > LineCap.Triangle ? LineCap.Flat : pen.StartCap),
				endCap = (D2D1_CAP_STYLE)(UInt32)(pen.EndCap > LineCap.Triangle ? LineCap.Flat : pen.EndCap),
				lineJoin = pen.LineJoin,
				miterLimit = pen.MiterLimit,
			};
		}
		/// <summary>
		/// Dot, DashDot and DashDotDot get square dash caps, while Dash keeps the default cap. Any
		/// style not listed, Custom included, becomes solid here, which is why custom pens use
		/// CreateCustomStrokeProperties instead.
		/// </summary>
		private D2D1_STROKE_STYLE_PROPERTIES CreateStrokeProperties(DashStyle dashStyle, LineJoin lineJoin)
		{
			D2D1_STROKE_STYLE_PROPERTIES properties = new D2D1_STROKE_STYLE_PROPERTIES();
			properties.lineJoin = lineJoin;
			switch (dashStyle) {
				case DashStyle.Dash: {
					properties.dashStyle = D2D1_DASH_STYLE.DASH;
					break;
				}
				case DashStyle.DashDotDot: {
					properties.dashStyle = D2D1_DASH_STYLE.DASH_DOT_DOT;
					properties.dashCap = D2D1_CAP_STYLE.SQUARE;
					break;
				}
				case DashStyle.DashDot: {
					properties.dashStyle = D2D1_DASH_STYLE.DASH_DOT;
					properties.dashCap = D2D1_CAP_STYLE.SQUARE;
					break;
				}
				case DashStyle.Dot: {
					properties.dashStyle = D2D1_DASH_STYLE.DOT;
					properties.dashCap = D2D1_CAP_STYLE.SQUARE;
					break;
				}
				default: {
					properties.dashStyle = D2D1_DASH_STYLE.SOLID;
					break;
				}
			}
			return properties;
		}
		/// <summary>
		/// Created from Factory on first use and kept until the context's resources are released.
		/// </summary>
		protected ID2D1StrokeStyle BevelSolidStroke {
			get {
				if (bevelSolidStroke == null) {
					D2D1_STROKE_STYLE_PROPERTIES properties = new D2D1_STROKE_STYLE_PROPERTIES {
						lineJoin = D2D1_LINE_JOIN.BEVEL
					};
					bevelSolidStroke = Factory.CreateStrokeStyle(ref properties, null, 0);
				}
				return bevelSolidStroke;
			}
		}
		/// <summary>
		/// Created on first use like BevelSolidStroke, but with round joins.
		/// </summary>
		protected ID2D1StrokeStyle RoundSolidStroke {
			get {
				if (roundSolidStroke == null) {
					D2D1_STROKE_STYLE_PROPERTIES properties = new D2D1_STROKE_STYLE_PROPERTIES {
						lineJoin = D2D1_LINE_JOIN.ROUND
					};
					roundSolidStroke = Factory.CreateStrokeStyle(ref properties, null, 0);
				}
				return roundSolidStroke;
			}
		}
		protected internal void ClearResourceHashList()
		{
			if (images != null) {
				images.ClearHashList();
			}
		}
		/// <summary>
		/// The index the image cache reports is not needed here and is discarded.
		/// </summary>
		protected internal ID2D1Bitmap CreateBitmapFast(Image image)
		{
			Int32 index;
			return images.CreateBitmapFast(image, out index);
		}
		/// <summary>
		/// Answers true whenever the test would need more than translations: when the current
		/// transform is not simple, or when the top clip was recorded under a non-empty transform.
		/// Otherwise the top clip is shifted by the difference between the two translation parts
		/// and tested for overlap. Callers must make sure ClipRects is not empty, since index 0 is
		/// read.
		/// </summary>
		private Boolean IsVisibleBoundsCore(RectangleF bounds)
		{
			if (!transformMatrix.IsSimple) {
				return true;
			}
			DirectXClipInfo clipInfo = ClipRects[0];
			DxMatrix matrix = clipInfo.Transform;
			if (!matrix.IsEmpty) {
				return true;
			}
			RectangleF clipBounds = clipInfo.Bounds;
			clipBounds.Offset(matrix.A02 - transformMatrix.A02, matrix.A12 - transformMatrix.A12);
			return bounds.IntersectsWith(clipBounds);
		}
		protected internal void RemoveDirect2DBitmap(Image image)
		{
			images.RemoveDirect2DBitmap(image);
		}
		/// <summary>
		/// Fetched from the device context on first use and then cached, so dc must still be set at
		/// that point.
		/// </summary>
		protected internal ID2D1Factory Factory {
			get {
				if (factory == null) {
					dc.GetFactory(out factory);
				}
				return factory;
			}
		}
		/// <summary>
		/// Starts a frame from a known state: an Empty managed transform, default interpolation,
		/// nothing pending, no known native clip and clip counters at zero. The native transform is
		/// reset to identity only when the one last sent was not Empty.
		/// </summary>
		public void BeginDraw()
		{
			if (images != null) {
				images.CheckKeyList();
			}
			dc.BeginDraw();
			// This goes through the property setter, so if the stored matrix already equals Empty,
			// nothing is marked pending.
			TransformMatrix = DxMatrix.Empty;
			InterpolationMode = InterpolationMode.Default;
			DCState.Transform = null;
			DCState.ClipBounds = null;
			ActiveDCNonTransformedClip = null;
			if (ActiveDCTransform != DxMatrix.Empty) {
				ActiveDCTransform = DxMatrix.Empty;
				D2D_MATRIX_3X2_F identity = D2D_MATRIX_3X2_F.Identity();
				dc.SetTransform(ref identity);
			}
			ClipCount = 0;
			PathClipCount = 0;
		}
		public void Clear(D2D_COLOR_F color)
		{
			CheckState();
			dc.Clear(ref color);
		}
		public ID2D1Bitmap CreateBitmap(D2D_SIZE_U size, IntPtr srcData, UInt32 pitch, D2D1_BITMAP_PROPERTIES1 props)
		{
			return dc.CreateBitmap(size, srcData, pitch, ref props);
		}
		public ID2D1Bitmap1 CreateBitmapFromDxgiSurface(IDXGISurface surface, D2D1_BITMAP_PROPERTIES1 props)
		{
			return dc.CreateBitmapFromDxgiSurface(surface, ref props);
		}
		public ID2D1Bitmap CreateBitmapFromWicBitmap(IWICBitmap wicBitmap, D2D1_BITMAP_PROPERTIES props)
		{
			return dc.CreateBitmapFromWicBitmap((IWICBitmapSource)wicBitmap, ref props);
		}
		public void CreateMesh(out ID2D1Mesh d2D1Mesh)
		{
			dc.CreateMesh(out d2D1Mesh);
		}
		public void Dispose()
		{
			DisposeCore();
		}
		public void DrawArc(ID2D1Brush brush, RectangleF rect, Single startAngle, Single sweepAngle, Single width)
		{
			DrawArcCore(brush, rect, startAngle, sweepAngle, width, false);
		}
		[SecuritySafeCritical]
		public void DrawBezier(ID2D1Brush brush, Single width, Single x1, Single y1, Single x2, Single y2, Single x3, Single y3, Single x4, Single y4)
		{
			// The geometry is built for this one call and released after the draw.
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreateBezierGeometry(x1, y1, x2, y2, x3, y3, x4, y4);
			CheckState();
			dc.DrawGeometry((ID2D1Geometry)pathGeom, brush, width, null);
			Marshal.ReleaseComObject(pathGeom);
		}
		public void DrawBeziers(ID2D1Brush brush, Single width, Point[] points)
		{
			// Integer points are converted to floats first; the point-count rule is checked in
			// DrawBeziersCore.
			DrawBeziersCore(brush, width, geometryCacheManager.ConvertPoints(points));
		}
		public void DrawBeziers(ID2D1Brush brush, Single width, PointF[] points)
		{
			DrawBeziersCore(brush, width, points);
		}
		public void DrawBitmap(ID2D1Bitmap bitmap, D2D_RECT_F destRect, Single opacity, D2D1_BITMAP_INTERPOLATION_MODE interpolationMode, D2D_RECT_F srcRect)
		{
			CheckState();
			dc.DrawBitmap(bitmap, ref destRect, opacity, interpolationMode, ref srcRect);
		}
		public void DrawEllipse(Single x, Single y, Single width, Single height, ID2D1Brush brush, Single brushWidth)
		{
			CheckState();
			D2D1_ELLIPSE ellipse = new D2D1_ELLIPSE();
			ellipse.point = new D2D_POINT_2F(x + (width * 0.5F), y + (height * 0.5F));
			ellipse.radiusX = width * 0.5F;
			ellipse.radiusY = height * 0.5F;
			dc.DrawEllipse(ref ellipse, brush, brushWidth, null);
		}
		/// <summary>
		/// The rectangle gives the center and radii: (10,20,40,30) gives center (30,35) with radii
		/// 20 and 15. The pen supplies only the width and stroke style, and the brush is passed
		/// separately.
		/// </summary>
		public void DrawEllipse(RectangleF rect, ID2D1Brush brush, Pen pen)
		{
			CheckState();
			D2D1_ELLIPSE ellipse = new D2D1_ELLIPSE();
			ellipse.point = new D2D_POINT_2F(rect.X + (rect.Width * 0.5F), rect.Y + ( rect.Height * 0.5F));
			ellipse.radiusX = rect.Width * 0.5F;
			ellipse.radiusY = rect.Height * 0.5F;
			dc.DrawEllipse(ref ellipse, brush, pen.Width, GetStrokeStyle(pen, pen.DashStyle));
		}
		public void DrawImage(ID2D1Image image, D2D_POINT_2F targetOffset, D2D_RECT_F imageRectangle, D2D1_INTERPOLATION_MODE interpolationMode, D2D1_COMPOSITE_MODE compositeMode)
		{
			CheckState();
			dc.DrawImage(image, ref targetOffset, ref imageRectangle, interpolationMode, compositeMode);
		}
		public void DrawLine(Color color, Int32 thickness, PointF pt1, PointF pt2)
		{
			DrawLineCore(color, thickness, pt1, pt2, BevelSolidStroke);
		}
		public void DrawLine(ID2D1Brush brush, Int32 thickness, PointF pt1, PointF pt2)
		{
			DrawLineCore(brush, thickness, pt1, pt2, BevelSolidStroke);
		}
		[SecuritySafeCritical]
		public void DrawLine(Pen pen, PointF pt1, PointF pt2)
		{
			DashStyle dashStyle = pen.DashStyle;
			ID2D1StrokeStyle strokeStyle = ((dashStyle == DashStyle.Solid) ? BevelSolidStroke : GetStrokeStyle(pen, dashStyle));
			Action<ID2D1Brush> drawAction = delegate(ID2D1Brush brush) {
				DrawLineCore(brush, (Int32)pen.Width, pt1, pt2, strokeStyle);				
			};
			ProcessDrawAction(pen, drawAction);
		}
		[SecuritySafeCritical]
		public void DrawPath(Pen pen, GraphicsPath gPath)
		{
			Single thickness = pen.Width;
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			GraphicsPathGeometry path = geometryCacheManager.CreatePath(gPath, null, D2D1_FIGURE_END.OPEN, thickness * scale);
			if (path == null) {
				return;
			}
			CheckState();
			Action<ID2D1Brush, ID2D1StrokeStyle> drawAction = delegate(ID2D1Brush brush, ID2D1StrokeStyle stroke) {
				dc.DrawGeometry((ID2D1Geometry)path.Geometry, brush, thickness, stroke);
			};
			ProcessDrawAction(pen, drawAction);
		}
		[SecuritySafeCritical]
		public void DrawPath(Pen pen, GdiPath gdiPath)
		{
			if (gdiPath.DirectXPath == null) {
				gdiPath.DirectXPath = new DirectXPathContainer(gdiPath);
			}
			DirectXPathContainer dxPath = (DirectXPathContainer)gdiPath.DirectXPath;
			Single thickness = pen.Width;
			Single lineWidth = TransformMatrix.IsSimple ? pen.Width : 0F;
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			ID2D1Geometry geometry = dxPath.GetDrawGeometry(this, lineWidth * scale);
			if (geometry == null) {
				return;
			}
			CheckState();
			Action<ID2D1Brush, ID2D1StrokeStyle> drawAction = delegate(ID2D1Brush brush, ID2D1StrokeStyle stroke) {
				dc.DrawGeometry(geometry, brush, thickness, stroke);
			};
			ProcessDrawAction(pen, drawAction);
		}
		[SecuritySafeCritical]
		public void DrawPath(Pen pen, DirectXPath gPath)
		{
			gPath.CheckDeviceContext(this);
			Single thickness = pen.Width;
			Single lineWidth = TransformMatrix.IsSimple ? pen.Width : 0F;
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			ID2D1Geometry geometry = gPath.GetDrawGeometry(lineWidth * scale);
			if (geometry == null) {
				return;
			}
			CheckState();
			Action<ID2D1Brush, ID2D1StrokeStyle> drawAction = delegate(ID2D1Brush brush, ID2D1StrokeStyle stroke) {
				dc.DrawGeometry(geometry, brush, thickness, stroke);
			};
			ProcessDrawAction(pen, drawAction);
		}
		[SecuritySafeCritical]
		protected internal void ProcessDrawAction(Pen pen, Action<ID2D1Brush, ID2D1StrokeStyle> drawAction)
		{
			if (pen.PenType == PenType.SolidColor) {
				drawAction(BrushManager.GetSolidBrush(pen.Color), GetStrokeStyle(pen, pen.DashStyle));
			}
			else {
				using (Brush brush = pen.Brush) {
					using (DirectXBrush dxBrush = BrushManager.CreateBrush(brush)) {
						drawAction(dxBrush.Instance, null);
					}
				}
			}
		}
		[SecuritySafeCritical]
		protected internal void ProcessDrawAction(Pen pen, Action<ID2D1Brush> drawAction)
		{
			if (pen.PenType == PenType.SolidColor) {
				drawAction(BrushManager.GetSolidBrush(pen.Color));
			}
			else {
				using (Brush brush = pen.Brush) {
					using (DirectXBrush dxBrush = BrushManager.CreateBrush(brush)) {
						drawAction(dxBrush.Instance);
					}
				}
			}
		}
		public void DrawPie(ID2D1Brush brush, RectangleF rect, Single startAngle, Single sweepAngle, Single width)
		{
			DrawArcCore(brush, rect, startAngle, sweepAngle, width, true);
		}
		[SecuritySafeCritical]
		public void DrawPolygon(Color color, Int32 thickness, Point[] points, D2D1_FIGURE_END end, Pen pen, DashStyle dashStyle)
		{
			CheckState();
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreatePath(points, end, thickness * scale);
			dc.DrawGeometry((ID2D1Geometry)pathGeom, BrushManager.GetSolidBrush(color), thickness, GetStrokeStyle(pen, dashStyle));
			Marshal.ReleaseComObject(pathGeom);
		}
		[SecuritySafeCritical]
		public void DrawPolygon(Color color, Int32 thickness, PointF[] points, D2D1_FIGURE_END end, Pen pen, DashStyle dashStyle)
		{
			CheckState();
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreatePath(points, end, thickness * scale);
			dc.DrawGeometry((ID2D1Geometry)pathGeom, BrushManager.GetSolidBrush(color), thickness, GetStrokeStyle(pen, dashStyle));
			Marshal.ReleaseComObject(pathGeom);
		}
		public void DrawRectangle(RectangleF rect, ID2D1Brush brush, Single strokeWidth, DashStyle dashStyle)
		{
			DrawRectangleCore(rect, brush, null, strokeWidth, dashStyle);
		}
		[SecuritySafeCritical]
		public void DrawRectangle(RectangleF rect, Pen pen)
		{
			Action<ID2D1Brush> drawAction = delegate(ID2D1Brush brush) {
				DrawRectangleCore(rect, brush, pen, pen.Width, pen.DashStyle);
			};
			ProcessDrawAction(pen, drawAction);
		}
		/// <summary>
		/// Snaps the rectangle to device pixels. The width is made at least one device pixel, and
		/// each edge is rounded in device space and divided back. At scale 1 with width 1 and X
		/// 10.3, lineWidth is 1 and corrector is 0.5, so left is (int)10.8 = 10 plus 0.5 = 10.5 and
		/// the stroke is centered in pixel column 10. Width 2 gives a corrector of 0, which puts
		/// the edges on pixel boundaries, and width 0.4 is raised to 1.
		/// </summary>
		protected internal void DrawRectangleCore(RectangleF rect, ID2D1Brush brush, Pen pen, Single strokeWidth, DashStyle dashStyle)
		{
			Single scale = DirectXMatrix.GetScale(TransformMatrix);
			Single lineWidth = Math.Max(1, (Int32)(strokeWidth * scale)) / scale;
			Single corrector = (lineWidth % 2F) / 2F;
			D2D_RECT_F xDraw = new D2D_RECT_F();
			xDraw.left = ((Int32)((rect.X * scale) + 0.5) / scale) + corrector;
			xDraw.top = ((Int32)((rect.Y * scale) + 0.5) / scale) + corrector;
			xDraw.right = ((Int32)((rect.Right * scale) + 0.5) / scale) + corrector;
			xDraw.bottom = ((Int32)((rect.Bottom * scale) + 0.5) / scale) + corrector;
			CheckState();
			dc.DrawRectangle(ref xDraw, brush, lineWidth, GetStrokeStyle(pen, dashStyle));
		}
		public void DrawText(Char[] str, UInt32 length, IDWriteTextFormat format, D2D_RECT_F rect, ID2D1Brush brush, D2D1_DRAW_TEXT_OPTIONS options, DWRITE_MEASURING_MODE measuringMode)
		{
			CheckState();
			dc.DrawText(str, length, format, ref rect, brush, options, measuringMode);
		}
		public void DrawTextLayout(PointF location, IDWriteTextLayout layout, ID2D1Brush brush, D2D1_DRAW_TEXT_OPTIONS options)
		{
			CheckState();
			dc.DrawTextLayout(new D2D_POINT_2F { x = location.X, y = location.Y }, layout, brush, options);
		}
		/// <summary>
		/// The two tags Direct2D reports for a failing call are read and then ignored.
		/// </summary>
		public void EndDraw()
		{
			UInt64 tag1;
			UInt64 tag2;
			dc.EndDraw(out tag1, out tag2);
		}
		public void FillEllipse(Single x, Single y, Single width, Single height, ID2D1Brush brush)
		{
			D2D1_ELLIPSE ellipse = new D2D1_ELLIPSE();
			ellipse.point = new D2D_POINT_2F(x + (width * 0.5F), y + (height * 0.5F));
			ellipse.radiusX = width * 0.5F;
			ellipse.radiusY = height * 0.5F;
			CheckState();
			dc.FillEllipse(ref ellipse, brush);
		}
		[SecuritySafeCritical]
		public void FillPath(System.Drawing.Brush brush, GraphicsPath gPath)
		{
			GraphicsPathGeometry path = geometryCacheManager.CreatePath(gPath, null, D2D1_FIGURE_END.CLOSED, 0F);
			if (path == null) {
				return;
			}
			CheckState();
			using (DirectXBrush dxBrush = BrushManager.CreateBrush(brush)) {
				dc.FillGeometry((ID2D1Geometry)path.Geometry, dxBrush.Instance, null);
			}
		}
		[SecuritySafeCritical]
		public void FillPath(System.Drawing.Brush brush, DirectXPath gPath)
		{
			gPath.CheckDeviceContext(this);
			ID2D1Geometry geometry = gPath.FillGeometry;
			if (geometry == null) {
				return;
			}
			CheckState();
			using (DirectXBrush dxBrush = BrushManager.CreateBrush(brush)) {
				dc.FillGeometry(geometry, dxBrush.Instance, null);
			}
		}
		[SecuritySafeCritical]
		public void FillPath(System.Drawing.Brush brush, GdiPath gdiPath)
		{
			if (gdiPath.DirectXPath == null) {
				gdiPath.DirectXPath = new DirectXPathContainer(gdiPath);
			}
			ID2D1Geometry geometry = ((DirectXPathContainer)gdiPath.DirectXPath).GetFillGeometry(this);
			if (geometry == null) {
				return;
			}
			CheckState();
			using (DirectXBrush dxBrush = BrushManager.CreateBrush(brush)) {
				dc.FillGeometry(geometry, dxBrush.Instance, null);
			}
		}
		[SecuritySafeCritical]
		public void FillPath(DirectXPaint dxPaint, Image image, GdiPath gdiPath, Rectangle imageBounds, ColorMatrix colorMatrix)
		{
			if (gdiPath.DirectXPath == null) {
				gdiPath.DirectXPath = new DirectXPathContainer(gdiPath);
			}
			ID2D1Geometry geometry = ((DirectXPathContainer)gdiPath.DirectXPath).GetFillGeometry(this);
			if (geometry == null) {
				return;
			}
			FillPathCore(dxPaint, image, geometry, imageBounds, colorMatrix);
		}
		[SecuritySafeCritical]
		public void FillPath(DirectXPaint dxPaint, Image image, DirectXPath gPath, Rectangle imageBounds, ColorMatrix colorMatrix)
		{
			gPath.CheckDeviceContext(this);
			ID2D1Geometry geometry = gPath.FillGeometry;
			if (geometry == null) {
				return;
			}
			FillPathCore(dxPaint, image, geometry, imageBounds, colorMatrix);
		}
		[SecuritySafeCritical]
		private void FillPathCore(DirectXPaint dxPaint, Image image, ID2D1Geometry geometry, Rectangle imageBounds, ColorMatrix colorMatrix)
		{
			CheckState();
			ID2D1Image sourceImage;
			ID2D1Brush brush = BrushManager.GetHQImageBrush(dxPaint, image, imageBounds, colorMatrix, out sourceImage);
			dc.FillGeometry(geometry, brush, null);
			if (sourceImage != null) {
				Marshal.ReleaseComObject(sourceImage);
			}
		}
		[SecuritySafeCritical]
		public void FillPie(ID2D1Brush brush, RectangleF rect, Single startAngle, Single sweepAngle)
		{
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreateArcGeometrySink(rect, startAngle, sweepAngle, true);
			CheckState();
			dc.FillGeometry((ID2D1Geometry)pathGeom, brush, null);
			Marshal.ReleaseComObject(pathGeom);
		}
		[SecuritySafeCritical]
		public void FillPolygon(ID2D1Brush brush, Point[] points)
		{
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreatePath(points, D2D1_FIGURE_END.CLOSED, 0F);
			CheckState();
			dc.FillGeometry((ID2D1Geometry)pathGeom, brush, null);
			Marshal.ReleaseComObject(pathGeom);
		}
		[SecuritySafeCritical]
		public void FillPolygon(ID2D1Brush brush, PointF[] points)
		{
			CheckState();
			ID2D1PathGeometry pathGeom = geometryCacheManager.CreatePath(points, D2D1_FIGURE_END.CLOSED, 0F);
			dc.FillGeometry((ID2D1Geometry)pathGeom, brush, null);
			Marshal.ReleaseComObject(pathGeom);
		}
		public void FillRectangle(D2D_RECT_F rect, ID2D1Brush brush)
		{
			CheckState();
			dc.FillRectangle(ref rect, brush);
		}

		/// <summary>
		/// Number of path-clip layers currently pushed; BeginDraw resets it to zero.
		/// </summary>
		public Int32 PathClipCount { get; set; }

		[SecuritySafeCritical]
		public void PushPathClip(GraphicsPath path, PathData pathData, Rectangle clipBounds)
		{
			GraphicsPathGeometry pathGeom = geometryCacheManager.CreatePath(path, pathData, D2D1_FIGURE_END.CLOSED, 0F);
			if (pathGeom == null) {
				return;
			}
			ActiveDCNonTransformedClip = null;
			DCState.ClipBounds = null;
			CheckState();
			ID2D1Layer layer;
			D2D_SIZE_F layerSize = new D2D_SIZE_F();
			dc.CreateLayer(ref layerSize, out layer);
			if (ClipLayerStack == null) {
				ClipLayerStack = new List<ID2D1Layer>();
			}
			ClipLayerStack.Add(layer);
			// Content bounds of int.MaxValue on each side leave the layer unbounded, so only the
			// mask clips.
			const Int32 maxLimit = 2147483647;
			D2D1_LAYER_PARAMETERS parameters = new D2D1_LAYER_PARAMETERS();
			parameters.geometricMask = (ID2D1Geometry)pathGeom.Geometry;
			parameters.contentBounds = new D2D_RECT_F(0, 0, maxLimit, maxLimit);
			parameters.maskTransform = D2D_MATRIX_3X2_F.Identity();
			parameters.opacity = 1F;
			dc.PushLayer(ref parameters, layer);
			DirectXClipInfo clipInfo = new DirectXClipInfo(clipBounds, TransformMatrix);
			ClipRects.Insert(0, clipInfo);
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
			}
			ActiveLayerInfo = new DirectXLayerInfo(path, pathGeom.PathData, TransformMatrix, ClipLayerCounter++);
			ClipCount++;
			PathClipCount++;
		}
		[SecuritySafeCritical]
		public void PushPathClipInternal(DirectXPath dxPath, RectangleF clipBounds, Boolean initLayerFromBackground = false)
		{
			ActiveDCNonTransformedClip = null;
			DCState.ClipBounds = null;
			CheckState();
			ID2D1Layer layer;
			D2D_SIZE_F layerSize = new D2D_SIZE_F();
			dc.CreateLayer(ref layerSize, out layer);
			if (ClipLayerStack == null) {
				ClipLayerStack = new List<ID2D1Layer>();
			}
			ClipLayerStack.Add(layer);
			const Int32 maxLimit = 2147483647;
			D2D1_LAYER_PARAMETERS parameters = new D2D1_LAYER_PARAMETERS();
			if (initLayerFromBackground) {
				parameters.layerOptions = D2D1_LAYER_OPTIONS.INITIALIZE_FOR_CLEARTYPE;
			}
			parameters.geometricMask = dxPath.FillGeometry;
			parameters.contentBounds = new D2D_RECT_F(0, 0, maxLimit, maxLimit);
			parameters.maskTransform = D2D_MATRIX_3X2_F.Identity();
			parameters.opacity = 1F;
			dc.PushLayer(ref parameters, layer);
			// A non-empty DirtyRect narrows the recorded bounds: DirtyRect (0,0,100,100) with clip
			// (50,50,100,100) records (50,50,50,50). Only ClipRects sees this narrowing; the layer
			// mask stays the whole path.
			if (DirtyRect.IsEmpty == false) {
				clipBounds = RectangleF.Intersect(DirtyRect, clipBounds);
			}
			DirectXClipInfo clipInfo = new DirectXClipInfo(clipBounds, TransformMatrix);
			ClipRects.Insert(0, clipInfo);
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
			}
			ActiveLayerInfo = new DirectXLayerInfo((IDxGraphicsPath)dxPath, TransformMatrix, ClipLayerCounter++) { InitFromBackground = initLayerFromBackground };
			ClipCount++;
			PathClipCount++;
		}
		[SecuritySafeCritical]
		public void PopPathClip()
		{
			if (ClipLayerStack == null || ClipLayerStack.Count == 0) {
				PopAxisAlignedClip();
				return;
			}
			if (ClipRects.Count > 0) {
				ClipRects.RemoveAt(0);
			}
			PopPathClipCore();
		}
		[SecuritySafeCritical]
		private void PopPathClipCore()
		{
			Int32 lastStackIndex = ClipLayerStack.Count - 1;
			ID2D1Layer layer = ClipLayerStack[lastStackIndex];
			ClipLayerStack.RemoveAt(lastStackIndex);
			dc.PopLayer();
			Marshal.ReleaseComObject(layer);
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
				ActiveLayerInfo = null;
			}
			ClipCount--;
			PathClipCount--;
		}

		/// <summary>
		/// Needs dc5, which is null when the context lacks that interface.
		/// </summary>
		public ID2D1SvgDocument CreateSvgDocument(System.Runtime.InteropServices.ComTypes.IStream stream, D2D_SIZE_F sz)
		{
			return dc5.CreateSvgDocument(stream, sz);
		}

		public void DrawSvgDocument(ID2D1SvgDocument svgDocument)
		{
			dc5.DrawSvgDocument(svgDocument);
		}

		/// <summary>
		/// Asks the image cache for a bitmap and lets it create one when none is cached.
		/// </summary>
		public ID2D1Bitmap GetDirect2DBitmap(Image image, ImageHashFunctionType fType = ImageHashFunctionType.Standard)
		{
			return images.GetDirect2DBitmap(image, fType, true);
		}
		protected internal ID2D1Bitmap GetDirect2DBitmap(Image image, ImageHashFunctionType fType, Boolean allowCreate, Boolean checkAnimatedImages, Boolean useOffset = false, Boolean useUnsafeMode = false)
		{
			return images.GetDirect2DBitmap(image, fType, allowCreate, checkAnimatedImages, useUnsafeMode);
		}
		protected internal ID2D1Bitmap GetClampDirect2DBitmap(Image image)
		{
			return images.GetClampDirect2DBitmap(image);
		}
		public void UpdateDirect2DBitmapData(Bitmap bitmap, ImageHashFunctionType fType)
		{
			images.UpdateD2DBitmapData(bitmap, fType);
		}
		/// <summary>
		/// Only the A10 element is examined.
		/// </summary>
		public Boolean TransfromMartixHasRotation {
			get {
				return transformMatrix.A10 != 0;
			}
		}
		/// <summary>
		/// True whenever either diagonal element differs from 1.
		/// </summary>
		public Boolean TransfromMartixHasScale {
			get {
				return (transformMatrix.A00 != 1 || transformMatrix.A11 != 1);
			}
		}
		/// <summary>
		/// With no clip recorded, everything counts as visible. Otherwise the bounds are tested
		/// against the top clip and, if that fails, against extraDirtyRect shifted by the same
		/// translation difference IsVisibleBoundsCore uses; an empty extraDirtyRect is skipped.
		/// </summary>
		public Boolean IsVisibleBounds(RectangleF bounds, Rectangle extraDirtyRect)
		{
			if (ClipRects.Count == 0) {
				return true;
			}
			if (IsVisibleBoundsCore(bounds)) {
				return true;
			}
			if (extraDirtyRect.IsEmpty == false) {
				DirectXClipInfo clipInfo = ClipRects[0];
				RectangleF extraClipBounds = (RectangleF)extraDirtyRect;
				extraClipBounds.Offset(clipInfo.Transform.A02 - transformMatrix.A02, clipInfo.Transform.A12 - transformMatrix.A12);
				if (extraClipBounds.IntersectsWith(bounds)) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// The native clip is popped only while ClipRects has an entry, but ClipCount drops on
		/// every call. The layer info is cleared because no layer is active after this.
		/// </summary>
		public void PopAxisAlignedClip()
		{
			if (ClipRects.Count > 0) {
				dc.PopAxisAlignedClip();
				ClipRects.RemoveAt(0);
			}
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
				ActiveLayerInfo = null;
			}
			ClipCount--;
		}
		/// <summary>
		/// Pops the native clip without touching ClipRects; CheckState uses it when replacing the
		/// pushed clip.
		/// </summary>
		private void PopAxisAlignedClipCore()
		{
			dc.PopAxisAlignedClip();
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
				ActiveLayerInfo = null;
			}
			ClipCount--;
		}
		/// <summary>
		/// Pops a path layer while any are on the stack, otherwise an axis-aligned clip.
		/// </summary>
		public void PopClip()
		{
			if (ClipLayerStack != null && ClipLayerStack.Count > 0) {
				PopPathClip();
			}
			else {
				PopAxisAlignedClip();
			}
		}
		private void PopClipCore()
		{
			if (ClipLayerStack != null && ClipLayerStack.Count > 0) {
				PopPathClipCore();
			}
			else {
				PopAxisAlignedClipCore();
			}
		}

		public DirectXLayerInfo ActiveLayerInfo { get; set; }

		public DirectXContextState DCState { get; set; }

		/// <summary>
		/// Replaces the top recorded clip, or adds one when none exists, and marks the rectangle
		/// pending in DCState along with the current transform. Nothing reaches the native context
		/// until the next CheckState, so several SetClip calls between draws lead to at most one
		/// native clip change.
		/// </summary>
		public void SetClip(RectangleF bounds)
		{
			if (ClipRects.Count > 0) {
				ClipRects.RemoveAt(0);
			}
			DirectXClipInfo clipInfo = new DirectXClipInfo(bounds, TransformMatrix);
			ClipRects.Insert(0, clipInfo);
			DCState.ClipTransform = TransformMatrix;
			DCState.ClipBounds = bounds;
		}
		/// <summary>
		/// Pushes at once, in the coordinates of the transform the native context holds now, with
		/// per-primitive antialiasing. It adds no ClipRects entry; callers that need one record it
		/// themselves, as PushClipInternal does.
		/// </summary>
		public void PushAxisAlignedClip(RectangleF bounds)
		{
			D2D_RECT_F rectF = new D2D_RECT_F(bounds);
			dc.PushAxisAlignedClip(ref rectF, D2D1_ANTIALIAS_MODE.PER_PRIMITIVE);
			if (ActiveLayerInfo != null) {
				ActiveLayerInfo.Dispose();
				ActiveLayerInfo = null;
			}
			ClipCount++;
		}
		public void ResetTransform()
		{
			TransformMatrix = DxMatrix.Empty;
		}
		/// <summary>
		/// The transform is reset before the pop, so on an empty stack it is left Empty when the
		/// exception is thrown. Calls to SaveState and RestoreState must be paired.
		/// </summary>
		public void RestoreState()
		{
			ResetTransform();
			if (stateCache.Count > 0) {
				TransformMatrix = stateCache.Pop();
			}
			else {
				throw new ArgumentException("state stack corrupted");
			}
		}
		public void SaveState()
		{
			stateCache.Push(TransformMatrix);
		}
		/// <summary>
		/// The angle is in degrees: 90 gives sin 1 and cos 0, so the matrix is (0, 1, -1, 0, 0, 0).
		/// Prepend passes the current transform as the first operand of DirectXMatrix.Multiply and
		/// Append passes it as the second; SetScale, SetTransform and MultiplyTransform follow the
		/// same rule.
		/// </summary>
		public void SetRotate(Single angle, MatrixOrder order = MatrixOrder.Prepend)
		{
			Double rad = angle * Math.PI / 180.0;
			Single sinValue = (Single)Math.Sin(rad);
			Single cosValue = (Single)Math.Cos(rad);
			DxMatrix rotateMatrix = new DxMatrix(cosValue, sinValue, -sinValue, cosValue, 0F, 0F);
			if (order == MatrixOrder.Prepend) {
				TransformMatrix = DirectXMatrix.Multiply(TransformMatrix, rotateMatrix);
			}
			else {
				TransformMatrix = DirectXMatrix.Multiply(rotateMatrix, TransformMatrix);
			}
		}
		public void SetScale(Single sx, Single sy, MatrixOrder order = MatrixOrder.Prepend)
		{
			DxMatrix scaleMatrix = new DxMatrix(sx, 0F, 0F, sy, 0F, 0F);
			if (order == MatrixOrder.Prepend) {
				TransformMatrix = DirectXMatrix.Multiply(TransformMatrix, scaleMatrix);
			}
			else {
				TransformMatrix = DirectXMatrix.Multiply(scaleMatrix, TransformMatrix);
			}
		}
		public void SetTarget(ID2D1Image target)
		{
			dc.SetTarget(target);
		}
		/// <summary>
		/// Combines a translation by (dx, dy) with the current transform rather than replacing that
		/// transform.
		/// </summary>
		public void SetTransform(Single dx, Single dy, MatrixOrder order = MatrixOrder.Prepend)
		{
			DxMatrix translateMatrix = new DxMatrix(1, 0, 0, 1, dx, dy);
			if (order == MatrixOrder.Prepend) {
				TransformMatrix = DirectXMatrix.Multiply(TransformMatrix, translateMatrix);
			}
			else {
				TransformMatrix = DirectXMatrix.Multiply(translateMatrix, TransformMatrix);
			}
		}
		public void MultiplyTransform(DxMatrix multiplyMatrix, MatrixOrder order = MatrixOrder.Prepend)
		{
			if (order == MatrixOrder.Prepend) {
				TransformMatrix = DirectXMatrix.Multiply(TransformMatrix, multiplyMatrix);
			}
			else {
				TransformMatrix = DirectXMatrix.Multiply(multiplyMatrix, TransformMatrix);
			}
		}
		/// <summary>
		/// Maps bounds back through the inverse of the current transform; with an Empty transform
		/// they are returned unchanged.
		/// </summary>
		protected internal RectangleF TransformBounds(RectangleF bounds)
		{
			if (TransformMatrix.IsEmpty) {
				return bounds;
			}
			DxMatrix matrix = DirectXMatrix.Invert(TransformMatrix);
			return DirectXMatrix.Multiply(bounds, matrix);
		}
		/// <summary>
		/// Takes the top clip into device space through the transform it was recorded with, then
		/// back through the inverse of the current transform; returns Empty when no clip is
		/// recorded.
		/// </summary>
		protected internal RectangleF GetTransformedClipBounds()
		{
			if (ClipRects.Count == 0) {
				return RectangleF.Empty;
			}
			DirectXClipInfo clipInfo = ClipRects[0];
			RectangleF bounds = DirectXMatrix.Multiply(clipInfo.Bounds, clipInfo.Transform);
			DxMatrix matrix = DirectXMatrix.Invert(TransformMatrix);
			return DirectXMatrix.Multiply(bounds, matrix);
		}
		/// <summary>
		/// Top clip in device space, or Empty when no clip is recorded.
		/// </summary>
		protected internal RectangleF GetClipBounds()
		{
			if (ClipRects.Count == 0) {
				return RectangleF.Empty;
			}
			DirectXClipInfo clipInfo = ClipRects[0];
			return DirectXMatrix.Multiply(clipInfo.Bounds, clipInfo.Transform);
		}
		/// <summary>
		/// Snapshot of the top clip, its recording transform and the current transform;
		/// DirectXClipState.Empty when no clip is recorded.
		/// </summary>
		public DirectXClipState GetClipState()
		{
			if (ClipRects.Count == 0) {
				return DirectXClipState.Empty;
			}
			DirectXClipInfo clipInfo = ClipRects[0];
			return new DirectXClipState(clipInfo.Bounds, clipInfo.Transform, TransformMatrix);
		}
		
		public DirectXBrushManager BrushManager {
			get {
				return brushManager;
			}
		}
		/// <summary>
		/// Recorded clips, newest at index 0.
		/// </summary>
		public List<DirectXClipInfo> ClipRects {
			get {
				return clipRects;
			}
		}
		public CustomEffectFactory CustomEffectFactory {
			get {
				return customEffectFactory;
			}
		}
		/// <summary>
		/// Area being repainted; when it is not empty, PushPathClipInternal narrows the clips it
		/// records to it.
		/// </summary>
		public RectangleF DirtyRect { get; set; }
		public DirectXEffectFactory EffectFactory {
			get {
				return effectFactory;
			}
		}
		public ID2D1DeviceContext Instance {
			get {
				return dc;
			}
		}
		public DirectXGeometryCacheManager GeometryManager {
			get {
				return geometryCacheManager;
			}
		}
		/// <summary>
		/// Setting compares against the active layer's matrix when a layer is active, otherwise
		/// against the last matrix set while no layer was active. An equal value returns early with
		/// nothing marked pending. A new value is stored, copied into the layer info when there is
		/// one, and left in DCState.Transform for CheckState to send.
		/// </summary>
		public DxMatrix TransformMatrix {
			get {
				return transformMatrix;
			}
			set {
				if (ActiveLayerInfo != null) {
					if (ActiveLayerInfo.Matrix.Equals(value)) {
						return;
					}
					ActiveLayerInfo.Matrix = value;
				}
				else {
					if (DeviceContentActiveMatrix.Equals(value)) {
						return;
					}
					DeviceContentActiveMatrix = value;
				}
				transformMatrix = value;
				DCState.Transform = value;
			}
		}
		/// <summary>
		/// Sends the matrix to the native context at once and records it as active, so CheckState
		/// later drops any pending copy left by the setter without a second native call.
		/// </summary>
		internal void SetTransformInternal(DxMatrix matrix)
		{
			TransformMatrix = matrix;
			ActiveDCTransform = matrix;
			SetTransformCore(matrix);
		}
		/// <summary>
		/// Records the clip and remembers its device-space rectangle as the active native clip, so
		/// CheckState can tell whether a pending SetClip differs; the clip is then pushed natively
		/// at once.
		/// </summary>
		internal void PushClipInternal(RectangleF clipRectangle)
		{
			ClipRects.Insert(0, new DirectXClipInfo(clipRectangle, TransformMatrix));
			ActiveDCNonTransformedClip = DirectXMatrix.Multiply(clipRectangle, TransformMatrix);
			PushAxisAlignedClip(clipRectangle);
		}
		/// <summary>
		/// Sends pending clip and transform changes to the native context before a draw. A pending
		/// clip is compared in device space with the clip already pushed, and only when they differ
		/// is the old native clip popped and the new one pushed. The pending clip is cleared either
		/// way, and a pending transform is then sent unless it equals the active one.
		/// </summary>
		internal void CheckState()
		{
			if (DCState.ClipBounds != null) {
				RectangleF clipBounds = DCState.ClipBounds.Value;
				DxMatrix clipTransform = DCState.ClipTransform;
				RectangleF nonTransformedClip = DirectXMatrix.Multiply(clipBounds, clipTransform);
				if (ActiveDCNonTransformedClip != nonTransformedClip)
				{
					if (ClipCount > 0) {
						PopClipCore();
					}
					// If the active native transform has no A10 term, the clip is pushed under it,
					// and its device rectangle is mapped back through that transform's inverse
					// when the two transforms differ. Otherwise the native transform switches to
					// the clip's own transform for the push, the device rectangle is not kept, and
					// the current transform is queued so the block below restores it.
					if (ActiveDCTransform.A10 == 0) {
						ActiveDCNonTransformedClip = nonTransformedClip;
						if (ActiveDCTransform != clipTransform) {
							clipBounds = DirectXMatrix.Multiply(nonTransformedClip, DirectXMatrix.Invert(ActiveDCTransform));
						}
					}
					else {
						ActiveDCNonTransformedClip = null;
						if (DCState.Transform == null) {
							DCState.Transform = TransformMatrix;
						}
						SetTransformCore(clipTransform);
						ActiveDCTransform = clipTransform;
					}
					PushAxisAlignedClip(clipBounds);
				}
				DCState.ClipBounds = null;
			}
			if (DCState.Transform != null) {
				DxMatrix matrix = DCState.Transform.Value;
				DCState.Transform = null;
				if (ActiveDCTransform == matrix) {
					return;
				}
				SetTransformCore(matrix);
				ActiveDCTransform = matrix;
			}
		}
		/// <summary>
		/// Stores an offset that SetTransformCore places ahead of every later transform, and
		/// immediately sets the native transform to that translation alone.
		/// </summary>
		public void SetContextOffset(PointF offset)
		{
			contextOffset = offset;
			D2D_MATRIX_3X2_F matrix = new D2D_MATRIX_3X2_F { _11 = 1, _22 = 1, _31 = offset.X, _32 = offset.Y };
			dc.SetTransform(ref matrix);
		}
		/// <summary>
		/// Clears the offset and returns the native transform to identity.
		/// </summary>
		public void ResetContextOffset()
		{
			contextOffset = Point.Empty;
			D2D_MATRIX_3X2_F identity = D2D_MATRIX_3X2_F.Identity();
			dc.SetTransform(ref identity);
		}
		/// <summary>
		/// Combines the offset translation, as the first operand, with the matrix before converting
		/// it to Direct2D's 3x2 layout; with no offset the matrix is sent as it is.
		/// </summary>
		protected internal void SetTransformCore(DxMatrix matrix)
		{
			if (contextOffset.IsEmpty == false) {
				matrix = DirectXMatrix.Multiply(new DxMatrix(1, 0, 0, 1, contextOffset.X, contextOffset.Y), matrix);
			}
			D2D_MATRIX_3X2_F d2matrix = D2D_MATRIX_3X2_F.Create(matrix);
			dc.SetTransform(ref d2matrix);
		}
		/// <summary>
		/// Removes a container that no longer needs its geometry released with the context; does
		/// nothing once the list has been released.
		/// </summary>
		protected internal void ReleaseGeometryContainer(IDirectXGeometryContainer container)
		{
			if ((GeometryContainerList != null) && (GeometryContainerList.Contains(container))) {
				GeometryContainerList.Remove(container);
			}
		}
		/// <summary>
		/// Registers a container so its geometry is released along with the context's resources;
		/// ignored once the list has been released.
		/// </summary>
		protected internal void AddGeometryContainer(IDirectXGeometryContainer container)
		{
			if (GeometryContainerList != null) {
				GeometryContainerList.Add(container);
			}
		}
		/// <summary>
		/// Tells each container to release its geometry, passing false, then drops the list. Later
		/// calls to AddGeometryContainer or ReleaseGeometryContainer then do nothing.
		/// </summary>
		private void ReleaseGeometryContainerList()
		{
			List<IDirectXGeometryContainer> list = GeometryContainerList;
			if (list == null) {
				return;
			}
			foreach (IDirectXGeometryContainer container in list) {
				container.ReleaseGeometry(false);
			}
			list.Clear();
			GeometryContainerList = null;
		}
	}

	#endregion

}
