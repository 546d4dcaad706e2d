/*
 * Builds Direct2D path geometries from GDI+-style input (point arrays, arcs, Béziers and
 * GraphicsPath data) through the factory of a shared device context, and caches the geometries
 * made from GraphicsPath objects. Point arrays pass through GetPoints into one reused buffer,
 * where CorrectPoint shifts coordinates by half a unit for odd stroke widths. CreatePath for a
 * GraphicsPath first looks in a dictionary keyed by the path's hash code plus the figure end, and
 * on a miss decodes the path type bytes in CreatePathCore. Each builder opens a sink, writes
 * figures, closes the sink and releases it; uncached geometries go to the caller, and cached ones
 * stay owned by the cache. FillDirectXPath replays the same type bytes into an IDxGraphicsPath
 * instead of a sink.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	public class DirectXGeometryCacheManager : IDisposable
	{
		private Direct2DDeviceContext deviceContext;

		/// <summary>
		/// Scratch buffer shared by both GetPoints overloads. It only grows, so its length can
		/// exceed the input, and each returned array is overwritten by the next call.
		/// </summary>
		private D2D_POINT_2F[] pointsBuffer;

		private ID2D1StrokeStyle solidStyle;

		/// <summary>
		/// Maps an angle in degrees, measured clockwise from the positive x axis as in GDI+, to a
		/// point on the ellipse inscribed in rect. For rect (0,0,100,50) and angle 90, radians is
		/// 0, so x = 50·(1+0) = 50 and y = 25·(1+1) = 50, the bottom centre. Angle 0 gives
		/// (100,25).
		/// </summary>
		private PointF CalcAnglePoint(RectangleF rect, float angle)
		{
			double radians = (-angle + 90f) * 3.1415926535897931 / 180.0;
			float sin = (float)Math.Sin(radians);
			return new PointF(rect.X + rect.Width / 2f * (1f + sin), rect.Y + rect.Height / 2f * (1f + (float)Math.Cos(radians)));
		}

		/// <summary>
		/// With simplification on, a point is kept only when its Manhattan distance from the last
		/// kept point exceeds one unit. After (0,0), the point (0.5,0.4) gives 0.9, so it is
		/// dropped.
		/// </summary>
		private bool GetPointsShouldAddPoint(PointF p1, PointF p2, bool allowSimplify)
		{
			return !allowSimplify || Math.Abs(p1.X - p2.X) + Math.Abs(p1.Y - p2.Y) > 1f;
		}

		/// <summary>
		/// Copies every point, corrected for width, into the shared buffer. The caller must use
		/// points.Length as the count, not the length of the returned array.
		/// </summary>
		protected D2D_POINT_2F[] GetPoints(Point[] points, float width)
		{
			if (pointsBuffer == null || pointsBuffer.Length < points.Length)
			{
				pointsBuffer = new D2D_POINT_2F[points.Length];
				for (int i = 0; i < points.Length; i++)
				{
					pointsBuffer[i] = CorrectPoint(points[i], width);
				}
			}
			else
			{
				for (int j = 0; j < points.Length; j++)
				{
					pointsBuffer[j].Assign(CorrectPoint(points[j], width));
				}
			}
			return pointsBuffer;
		}

		protected D2D_POINT_2F[] GetPoints(PointF[] points, float width, out uint pointCount)
		{
			return GetPoints(points, width, false, out pointCount);
		}

		/// <summary>
		/// Returns the shared buffer with the kept points packed at its start and their number in
		/// pointCount. The first point is always kept, and with allowSimplify false every point is
		/// kept, so indexes stay aligned with the input.
		/// </summary>
		protected D2D_POINT_2F[] GetPoints(PointF[] points, float width, bool allowSimplify, out uint pointCount)
		{
			PointF lastPoint = PointF.Empty;
			uint count = 0u;
			if (pointsBuffer == null || pointsBuffer.Length < points.Length)
			{
				pointsBuffer = new D2D_POINT_2F[points.Length];
				for (int i = 0; i < points.Length; i++)
				{
					if (count == 0 || GetPointsShouldAddPoint(lastPoint, points[i], allowSimplify))
					{
						pointsBuffer[count++] = CorrectPoint(points[i], width);
						lastPoint = points[i];
					}
				}
			}
			else
			{
				for (int j = 0; j < points.Length; j++)
				{
					if (count == 0 || GetPointsShouldAddPoint(lastPoint, points[j], allowSimplify))
					{
						pointsBuffer[count++].Assign(CorrectPoint(points[j], width));
						lastPoint = points[j];
					}
				}
			}
			pointCount = count;
			return pointsBuffer;
		}

		protected internal ID2D1Factory Factory
		{
			get
			{
				return deviceContext.Factory;
			}
		}

		/// <summary>
		/// A null input gives the shared empty array rather than null.
		/// </summary>
		public PointF[] ConvertPoints(Point[] points)
		{
			if (points == null)
			{
				return EmptyArray<PointF>.Instance;
			}
			PointF[] array = new PointF[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				array[i] = new PointF(points[i].X, points[i].Y);
			}
			return array;
		}

		public D2D_POINT_2F CorrectPoint(PointF pointF, float width)
		{
			return CorrectPoint(pointF.X, pointF.Y, width);
		}

		/// <summary>
		/// A width with a non-zero remainder mod 2 (1, 1.5, 3) shifts both coordinates by half a
		/// unit. Width 1 turns (10,20) into (10.5,20.5), and width 2 leaves the point unchanged.
		/// </summary>
		public D2D_POINT_2F CorrectPoint(float x, float y, float width)
		{
			D2D_POINT_2F result = default(D2D_POINT_2F);
			if (width % 2f > 0f)
			{
				result.x = x + 0.5f;
				result.y = y + 0.5f;
			}
			else
			{
				result.x = x;
				result.y = y;
			}
			return result;
		}

		/// <summary>
		/// Unlike CorrectPoint, the shift here is half the width, not half a unit. Width 3 moves X
		/// and Y by 1.5, width 1 by 0.5, and width 2 not at all; the size is never changed.
		/// </summary>
		public RectangleF CorrectRectangleF(RectangleF rectangle, float width)
		{
			if (width % 2f > 0f)
			{
				rectangle.X += width / 2f;
				rectangle.Y += width / 2f;
			}
			return rectangle;
		}

		public D2D_RECT_F CorrectRectangleFCreateD2DRect(RectangleF rectangle, float width)
		{
			return new D2D_RECT_F(CorrectRectangleF(rectangle, width));
		}

		[SecuritySafeCritical]
		public ID2D1PathGeometry CreateArcGeometrySink(RectangleF rect, float startAngle, float sweepAngle, bool isPie)
		{
			ID2D1PathGeometry geometry = Factory.CreatePathGeometry();
			ID2D1GeometrySink sink = geometry.Open();
			D2D_POINT_2F startPoint = new D2D_POINT_2F(CalcAnglePoint(rect, startAngle));
			// A sweep beyond one full turn draws the full ellipse, as in GDI+.
			sweepAngle = Math.Max(-360f, Math.Min(360f, sweepAngle));
			D2D_POINT_2F endPoint = new D2D_POINT_2F(CalcAnglePoint(rect, startAngle + sweepAngle));
			D2D_SIZE_F radius = new D2D_SIZE_F
			{
				width = rect.Width / 2f,
				height = rect.Height / 2f
			};
			sink.BeginFigure(startPoint, D2D1_FIGURE_BEGIN.FILLED);
			D2D1_SWEEP_DIRECTION sweepDirection = (sweepAngle > 0f) ? D2D1_SWEEP_DIRECTION.CLOCKWISE : D2D1_SWEEP_DIRECTION.COUNTER_CLOCKWISE;
			D2D1_ARC_SIZE arcSize = (Math.Abs(sweepAngle) > 180f) ? D2D1_ARC_SIZE.LARGE : D2D1_ARC_SIZE.SMALL;
			D2D1_ARC_SEGMENT arcSegment = new D2D1_ARC_SEGMENT
			{
				arcSize = arcSize,
				point = endPoint,
				rotationAngle = 0f,
				size = radius,
				sweepDirection = sweepDirection
			};
			if (Math.Abs(sweepAngle) >= 360f)
			{
				// A full sweep starts and ends at the same point, so draw it as two halves.
				D2D1_ARC_SEGMENT halfSegment = arcSegment;
				// For a full 360 sweep the midpoint lies 180 degrees on, at the opposite side of
				// the ellipse. The second AddArc then runs from there back to the start.
				halfSegment.point = new D2D_POINT_2F(CalcAnglePoint(rect, startAngle + sweepAngle / 2f));
				halfSegment.arcSize = D2D1_ARC_SIZE.SMALL;
				sink.AddArc(ref halfSegment);
			}
			sink.AddArc(ref arcSegment);
			// A pie adds a line to the centre of rect and closes the figure, so the centre joins
			// both ends of the arc. Otherwise the arc stays open.
			if (isPie)
			{
				sink.AddLine(new D2D_POINT_2F(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
				sink.EndFigure(D2D1_FIGURE_END.CLOSED);
			}
			else
			{
				sink.EndFigure(D2D1_FIGURE_END.OPEN);
			}
			sink.Close();
			Marshal.ReleaseComObject(sink);
			return geometry;
		}

		[SecuritySafeCritical]
		public ID2D1PathGeometry CreateBezierGeometry(PointF[] points)
		{
			ID2D1PathGeometry geometry = Factory.CreatePathGeometry();
			ID2D1GeometrySink sink = geometry.Open();
			sink.BeginFigure(new D2D_POINT_2F(points[0].X, points[0].Y), D2D1_FIGURE_BEGIN.FILLED);
			D2D1_BEZIER_SEGMENT[] segments = new D2D1_BEZIER_SEGMENT[(points.Length - 1) / 3];
			int pointIndex = 1;
			int segmentIndex = 0;
			while (pointIndex < points.Length)
			{
				segments[segmentIndex].point1 = new D2D_POINT_2F(points[pointIndex].X, points[pointIndex].Y);
				segments[segmentIndex].point2 = new D2D_POINT_2F(points[pointIndex + 1].X, points[pointIndex + 1].Y);
				segments[segmentIndex].point3 = new D2D_POINT_2F(points[pointIndex + 2].X, points[pointIndex + 2].Y);
				pointIndex += 3;
				segmentIndex++;
			}
			sink.AddBeziers(segments, (uint)segments.Length);
			sink.EndFigure(D2D1_FIGURE_END.OPEN);
			sink.Close();
			Marshal.ReleaseComObject(sink);
			return geometry;
		}

		[SecuritySafeCritical]
		public ID2D1PathGeometry CreateBezierGeometry(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
		{
			ID2D1PathGeometry geometry = Factory.CreatePathGeometry();
			ID2D1GeometrySink sink = geometry.Open();
			D2D1_BEZIER_SEGMENT segment = default(D2D1_BEZIER_SEGMENT);
			sink.BeginFigure(new D2D_POINT_2F(x1, y1), D2D1_FIGURE_BEGIN.FILLED);
			segment.point1 = new D2D_POINT_2F(x2, y2);
			segment.point2 = new D2D_POINT_2F(x3, y3);
			segment.point3 = new D2D_POINT_2F(x4, y4);
			sink.AddBezier(ref segment);
			sink.EndFigure(D2D1_FIGURE_END.OPEN);
			sink.Close();
			Marshal.ReleaseComObject(sink);
			return geometry;
		}

		public ID2D1PathGeometry CreatePath(Point[] points, D2D1_FIGURE_END figureEnd, float width)
		{
			return CreatePath(ConvertPoints(points), figureEnd, width);
		}

		[SecuritySafeCritical]
		public ID2D1PathGeometry CreatePath(PointF[] pointsF, D2D1_FIGURE_END figureEnd, float width)
		{
			ID2D1PathGeometry geometry = Factory.CreatePathGeometry();
			uint pointCount;
			D2D_POINT_2F[] points = GetPoints(pointsF, width, true, out pointCount);
			ID2D1GeometrySink sink = geometry.Open();
			sink.BeginFigure(points[0], (figureEnd != D2D1_FIGURE_END.OPEN) ? D2D1_FIGURE_BEGIN.FILLED : D2D1_FIGURE_BEGIN.HOLLOW);
			sink.AddLines(points, pointCount);
			sink.EndFigure(figureEnd);
			sink.Close();
			Marshal.ReleaseComObject(sink);
			return geometry;
		}

		/// <summary>
		/// Maps gPath.GetHashCode() plus the figure end value to the built geometry. Entries own
		/// their geometries and dispose them when removed or cleared.
		/// </summary>
		private Dictionary<int, GraphicsPathGeometry> PathGeometryCache { get; set; }

		public DirectXGeometryCacheManager(Direct2DDeviceContext deviceContext, ID2D1StrokeStyle solidStyle)
		{
			this.deviceContext = deviceContext;
			this.solidStyle = solidStyle;
			PathGeometryCache = new Dictionary<int, GraphicsPathGeometry>();
		}

		[SecuritySafeCritical]
		public GraphicsPathGeometry CreatePath(GraphicsPath gPath, PathData pathData, D2D1_FIGURE_END figureEnd, float width)
		{
			int hashCode = gPath.GetHashCode() + (int)figureEnd;
			if (PathGeometryCache.TryGetValue(hashCode, out GraphicsPathGeometry value))
			{
				object target = value.Reference.Target;
				if (target != null && object.Equals(target, gPath) && value.FigureEnd == figureEnd)
				{
					return value;
				}
				PathGeometryCache.Remove(hashCode);
				value.Dispose();
			}
			// A caller-supplied pathData is used as is; otherwise the data is read from gPath.
			PathData actualPathData = (pathData == null) ? gPath.PathData : pathData;
			ID2D1PathGeometry geometry = CreatePathCore(actualPathData, figureEnd, width, gPath.FillMode);
			if (geometry == null)
			{
				return null;
			}
			if (!PathGeometryCache.ContainsKey(hashCode))
			{
				// Past 1000 entries the whole cache is dropped, not just old entries, and this
				// also disposes geometries handed out earlier.
				if (PathGeometryCache.Keys.Count > 1000)
				{
					ClearGeometryCache();
				}
				value = new GraphicsPathGeometry(gPath, actualPathData, geometry, figureEnd);
				PathGeometryCache.Add(hashCode, value);
			}
			return value;
		}

		[SecuritySafeCritical]
		internal ID2D1PathGeometry CreatePathCore(PathData pathData, D2D1_FIGURE_END figureEnd, float width, FillMode fillMode)
		{
			PointF[] points = pathData.Points;
			if (points.Length == 0)
			{
				return null;
			}
			byte[] types = pathData.Types;
			ID2D1PathGeometry geometry = Factory.CreatePathGeometry();
			ID2D1GeometrySink sink = geometry.Open();
			CreatePathCore(points, types, figureEnd, width, sink);
			if (fillMode == FillMode.Winding)
			{
				sink.SetFillMode(D2D1_FILL_MODE.WINDING);
			}
			sink.Close();
			Marshal.ReleaseComObject(sink);
			return geometry;
		}

		[SecuritySafeCritical]
		internal void CreatePathCore(PointF[] pointsF, byte[] pointTypes, D2D1_FIGURE_END figureEnd, float width, ID2D1GeometrySink sink)
		{
			uint pointCount;
			D2D_POINT_2F[] points = GetPoints(pointsF, width, out pointCount);
			bool figureOpen = false;
			for (int i = 0; i < pointCount; i++)
			{
				D2D_POINT_2F point = points[i];
				PathPointType pathPointType = (PathPointType)pointTypes[i];
				// Type 0 starts a figure, and any figure still open is first ended with figureEnd.
				if (pathPointType == PathPointType.Start)
				{
					if (figureOpen)
					{
						sink.EndFigure(figureEnd);
					}
					sink.BeginFigure(point, (figureEnd != D2D1_FIGURE_END.OPEN) ? D2D1_FIGURE_BEGIN.FILLED : D2D1_FIGURE_BEGIN.HOLLOW);
					figureOpen = true;
					continue;
				}
				// Bezier must be tested before Line, because the Bezier value contains the Line
				// bit and would also pass the Line test. The segment uses this point and the next
				// two. The close flag sits on the third point, and i += 2 skips the two points
				// consumed.
				if (pathPointType.HasFlag(PathPointType.Bezier))
				{
					D2D1_BEZIER_SEGMENT segment = new D2D1_BEZIER_SEGMENT
					{
						point1 = point,
						point2 = points[i + 1],
						point3 = points[i + 2]
					};
					sink.AddBezier(ref segment);
					if (((PathPointType)pointTypes[i + 2]).HasFlag(PathPointType.CloseSubpath))
					{
						if (figureOpen)
						{
							sink.EndFigure(D2D1_FIGURE_END.CLOSED);
						}
						figureOpen = false;
					}
					i += 2;
				}
				else if (pathPointType.HasFlag(PathPointType.Line))
				{
					sink.AddLine(point);
				}
				// A close flag ends the figure as CLOSED whatever figureEnd says.
				if (!pathPointType.HasFlag(PathPointType.CloseSubpath))
				{
					continue;
				}
				if (figureOpen)
				{
					sink.EndFigure(D2D1_FIGURE_END.CLOSED);
				}
				figureOpen = false;
			}
			// A figure still open at the end of the data is ended with figureEnd.
			if (figureOpen)
			{
				sink.EndFigure(figureEnd);
			}
		}

		[SecuritySafeCritical]
		public static void FillDirectXPath(CYMENEX.Utils.Drawing.IDxGraphicsPath path, PointF[] points, byte[] pointTypes)
		{
			int count = points.Length;
			bool figureOpen = false;
			PointF? lastPoint = null;
			for (int i = 0; i < count; i++)
			{
				PointF pointF = points[i];
				PathPointType pathPointType = (PathPointType)pointTypes[i];
				if (pathPointType == PathPointType.Start)
				{
					path.StartFigure();
					lastPoint = pointF;
					figureOpen = true;
					continue;
				}
				if (pathPointType.HasFlag(PathPointType.Bezier))
				{
					if (lastPoint.HasValue)
					{
						path.AddBezier(lastPoint.Value, pointF, points[i + 1], points[i + 2]);
					}
					else
					{
						path.AddBezier(pointF, pointF, points[i + 1], points[i + 2]);
					}
					if (((PathPointType)pointTypes[i + 2]).HasFlag(PathPointType.CloseSubpath))
					{
						if (figureOpen)
						{
							path.CloseFigure();
							lastPoint = null;
						}
						figureOpen = false;
					}
					else
					{
						lastPoint = points[i + 2];
					}
					i += 2;
				}
				else if (pathPointType.HasFlag(PathPointType.Line))
				{
					if (lastPoint.HasValue)
					{
						path.AddLine(lastPoint.Value, pointF);
					}
					lastPoint = pointF;
				}
				if (pathPointType.HasFlag(PathPointType.CloseSubpath))
				{
					if (figureOpen)
					{
						path.CloseFigure();
						lastPoint = null;
					}
					figureOpen = false;
				}
			}
			if (figureOpen)
			{
				path.CloseFigure();
			}
		}

		public void Dispose()
		{
			deviceContext = null;
			pointsBuffer = null;
			ClearGeometryCache();
		}

		/// <summary>
		/// Disposes each entry before clearing, so every COM geometry is released and not just
		/// unreferenced.
		/// </summary>
		private void ClearGeometryCache()
		{
			foreach (KeyValuePair<int, GraphicsPathGeometry> item in PathGeometryCache)
			{
				item.Value.Dispose();
			}
			PathGeometryCache.Clear();
		}
	}
}
