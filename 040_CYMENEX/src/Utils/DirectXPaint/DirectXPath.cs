/*
 * Records path-building calls (lines, Béziers, arcs, cardinal curves, text, figure starts and
 * closes, flatten steps) as a list of command objects. That list is later replayed in one of three
 * ways: into a GDI+ GraphicsPath, into a GDI+-style point and type array pair, or into Direct2D
 * path geometries built from the device context's factory. Every call that changes the commands,
 * the fill mode or the widen setting ends in ReleaseGeometry. ReleaseGeometry drops the cached
 * stroke geometry, fill geometry and GraphicsPath, so the next read rebuilds them from the
 * commands. The stroke geometry is cached for one stroke width, the fill geometry is passed
 * through a union step, and a stored Widen setting is applied to both when they are built.
 * CheckDeviceContext releases the Direct2D objects when a different context is supplied, and
 * Dispose unregisters the instance from its context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Implements the path interface without drawing anything immediately. The Context setter
    /// registers each instance with its device context through AddGeometryContainer, and
    /// ReleaseGeometry(true) unregisters it through ReleaseGeometryContainer.
    /// </summary>
    [CLSCompliant(false)]
    public class DirectXPath : IDxGraphicsPath, IDisposable, IDirectXGeometryContainer
    {
        /// <summary>
        /// Lazily built GDI+ copy of the commands. ReleaseGeometry only sets it to null; it is
        /// disposed only in Dispose.
        /// </summary>
        GraphicsPath path;
        /// <summary>
        /// Backing field for Context. Assign through the property so that the new context gets the
        /// registration call.
        /// </summary>
        Direct2DDeviceContext context;
        /// <summary>
        /// Stroke geometry built for the width held in StrokeWidth. GetDrawGeometry releases it and
        /// rebuilds when a different width is asked for.
        /// </summary>
        ID2D1PathGeometry drawGeometry;
        /// <summary>
        /// Filled geometry after the union step. GetBounds, IsVisible and IsOutlineVisible all read
        /// it through FillGeometry.
        /// </summary>
        ID2D1PathGeometry fillGeometry;

        /// <summary>
        /// Setting Context here registers the new path with a non-null context. The command list
        /// starts empty, so both geometry getters return null until a segment or string is added.
        /// </summary>
        public DirectXPath(Direct2DDeviceContext context)
        {
            Context = context;
            CommandList = new List<DxPathCommandInfo>();
        }

        #region Properties

        /// <summary>
        /// Built on first read and kept until the next change to the commands. A caller holding an
        /// earlier instance keeps the old shape, because ReleaseGeometry does not dispose it.
        /// </summary>
        public GraphicsPath Path
        {
            get
            {
                if (path == null)
                {
                    path = CreateGraphicsPath();
                }
                return path;
            }
        }

        /// <summary>
        /// Each read runs GetPathData over the whole command list, so reading PathTypes and
        /// PathPoints performs two separate passes of the same algorithm over the same commands.
        /// </summary>
        public byte[] PathTypes
        {
            get
            {
                List<PointF> points;
                List<byte> types;
                GetPathData(out points, out types);
                return types.ToArray();
            }
        }

        public PointF[] PathPoints
        {
            get
            {
                List<PointF> points;
                List<byte> types;
                GetPathData(out points, out types);
                return points.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Replays the commands in list order into a new GDI+ path. A command flagged OpenPoint
        /// starts a new figure before its segment is added; without the flag, GDI+ AddLine and
        /// AddBezier continue the current figure.
        /// </summary>
        GraphicsPath CreateGraphicsPath()
        {
            GraphicsPath path = new GraphicsPath();
            foreach (DxPathCommandInfo info in CommandList)
            {
                if(info.OpenPoint)
                    path.StartFigure();
                switch (info.Type)
                {
                    // Flatten converts everything added so far to lines. The stored DxMatrix
                    // fields go into the Matrix constructor's m11, m12, m21, m22, dx, dy slots as
                    // A00, A10, A01, A11, A02, A12, and Value is the flatness.
                    case DxPathCommandType.Flatten:
                        DxMatrix mxd = info.Matrix;
                        using (Matrix mx = new Matrix(mxd.A00, mxd.A10, mxd.A01, mxd.A11, mxd.A02, mxd.A12))
                        {
                            path.Flatten(mx, info.Value);
                        }
                        break;
                    case DxPathCommandType.Open:
                        path.StartFigure();
                        break;
                    case DxPathCommandType.Line:
                        path.AddLine(info.Point1, info.Point2);
                        break;
                    case DxPathCommandType.Bezier:
                        path.AddBezier(info.Point1, info.Point2, info.Point3, info.Point4);
                        break;
                    case DxPathCommandType.Close:
                        path.CloseFigure();
                        break;
                    // Text is outlined into its own temporary path so that the command's matrix
                    // transforms only these glyphs. It is then merged with connect set to true.
                    case DxPathCommandType.String:
                        RectangleF rec = info.Rect;
                        StringFormat format = info.Format.CreateStringFormat();

                        using (GraphicsPath pt = new GraphicsPath())
                        {
                            // A layout rectangle whose width and height both equal LayoutMaxSize
                            // is what the origin-based AddString overloads store. It is mapped
                            // back to the point-origin AddString call, so the text is laid out
                            // without a box.
                            if (rec.Width == DWriteProvider.LayoutMaxSize
                                && rec.Height == DWriteProvider.LayoutMaxSize)
                            {
                                pt.AddString(info.Text, info.FontFamily, info.Style, info.EmSize, rec.Location, format);
                            }
                            else
                            {
                                pt.AddString(info.Text, info.FontFamily, info.Style, info.EmSize, rec, format);
                            }

                            DxMatrix textMatrix = info.Matrix;

                            using (Matrix mx = new Matrix(textMatrix.A00, textMatrix.A10, textMatrix.A01, textMatrix.A11, textMatrix.A02, textMatrix.A12))
                            {
                                pt.Transform(mx);
                            }
                            path.AddPath(pt, true);
                        }
                        break;
                }
            }
            // Only Winding needs setting, since a new GraphicsPath already uses Alternate, the
            // other FillMode value.
            if (FillMode == FillMode.Winding)
            {
                path.FillMode = FillMode.Winding;
            }
            return path;
        }

        #region Properties

        /// <summary>
        /// Assigning the same instance does nothing. A new non-null context gets
        /// AddGeometryContainer(this). The old context is not told here; CheckDeviceContext and
        /// ReleaseGeometry(true) unregister first.
        /// </summary>
        Direct2DDeviceContext Context
        {
            get
            {
                return context;
            }
            set
            {
                if (context == value)
                {
                    return;
                }
                context = value;
                if (context != null)
                {
                    context.AddGeometryContainer(this);
                }
            }
        }
        /// <summary>
        /// Width that drawGeometry was last built for. It is only meaningful while drawGeometry is
        /// not null.
        /// </summary>
        float StrokeWidth { get; set; }

        /// <summary>
        /// Caches one stroke geometry per width. For example, asking for width 1 and then width 2
        /// releases the first COM object and builds a new one, while asking for 2 again reuses it.
        /// Returns null while the command list is empty.
        /// </summary>
        [SecuritySafeCritical]
        public ID2D1Geometry GetDrawGeometry(float width)
        {
            if(drawGeometry != null && StrokeWidth != width)
            {
                Marshal.ReleaseComObject(drawGeometry);
                drawGeometry = null;
            }
            if (drawGeometry == null)
            {
                drawGeometry = CreateGeometry(false, width);
                StrokeWidth = width;
            }        
            return drawGeometry;
        }

        /// <summary>
        /// Built with width 0, so CreateGeometry uses an offset of 0 (0 % 2 == 0) and begins
        /// figures as FILLED. Stays null while there are no commands.
        /// </summary>
        public ID2D1Geometry FillGeometry
        {
            get
            {
                if (fillGeometry == null)
                {
                    fillGeometry = CreateGeometry(true, 0);
                }
                return fillGeometry;
            }
        }
        #endregion

        /// <summary>
        /// Object.Equals also covers null on either side. For a different context, the geometries
        /// made by the old factory are released and the old context's registration is removed
        /// before the new context is stored and registered.
        /// </summary>
        public void CheckDeviceContext(Direct2DDeviceContext context)
        {
            if (Object.Equals(context, Context))
            {
                return;
            }
            ReleaseGeometry(true);
            Context = context;
        }

        #region CreateImplementation

        /// <summary>
        /// Streams the commands into one open geometry sink. openCount is 0 or 1, since every
        /// BeginFigure is preceded by ending any figure still open. lastPoint holds the end of the
        /// last segment so that a segment starting elsewhere gets a joining line. Flatten, union
        /// and widen steps each replace result with a new geometry and release the old one.
        /// </summary>
        [SecuritySafeCritical]
        ID2D1PathGeometry CreateGeometry(bool isFillGeometry, float width)
        {
            // An empty command list yields null, which callers treat as nothing to draw, empty
            // bounds or a failed hit test.
            if (CommandList.Count == 0)
            {
                return null;
            }

            // The offset is passed with every point to D2D_POINT_2F. For example, width 1 gives
            // 0.5, width 2 gives 0, and width 1.5 gives 0.5 because 1.5 % 2 is 1.5.
            float widthOffset = (width % 2 == 0) ? 0 : 0.5f;

            ID2D1PathGeometry result = Context.Factory.CreatePathGeometry();

            ID2D1PathGeometry emptyGeometry = null;
            ID2D1GeometrySink sink = result.Open();
            // Direct2D sinks default to the alternate fill mode, so only WINDING is set
            // explicitly.
            if (FillMode == FillMode.Winding)
            {
                sink.SetFillMode(D2D1_FILL_MODE.WINDING);
            }
            int openCount = 0;

            int i = 0;
            DxPathCommandInfo command = CommandList[0];

            // Set by an Open command, so the next Line or Bezier begins a fresh figure at its
            // first point.
            bool joinNextFigure = false;
            PointF? lastPoint = null;
            for (; i < CommandList.Count; i++)
            {
                command = CommandList[i];
                // A sink cannot be closed with a figure open, so any open figure is ended first.
                // Simplify then writes the shape built so far, as lines under the command's matrix
                // with Value as tolerance, into a new sink. Later commands keep adding to that new
                // sink, so they are not flattened.
                if (command.Type == DxPathCommandType.Flatten)
                {
                    if (openCount > 0)
                    {
                        openCount--;
                        sink.EndFigure(D2D1_FIGURE_END.OPEN);
                        lastPoint = null;
                    }
                    sink.Close();

                    ID2D1PathGeometry flattenResult = Context.Factory.CreatePathGeometry();
                    ID2D1GeometrySink flattenSink = flattenResult.Open();

                    result.Simplify(D2D1_GEOMETRY_SIMPLIFICATION_OPTION.LINES, new D2D_MATRIX_3X2_F(command.Matrix), command.Value, flattenSink);

                    Marshal.ReleaseComObject(sink);
                    Marshal.ReleaseComObject(result);
                    sink = flattenSink;
                    result = flattenResult;
                    continue;
                }

                bool isOpenFigure = false;
                // The figure still open from before the Open command is ended unclosed. Only a
                // Line or Bezier starts the new figure here; any other command just clears the
                // flag, and Open sets it again below.
                if (joinNextFigure)
                {
                    if (openCount > 0)
                    {
                        openCount--;
                        sink.EndFigure(D2D1_FIGURE_END.OPEN);
                        lastPoint = null;
                    }
                    joinNextFigure = false;

                    // isOpenFigure tells the segment code below that its start point is already
                    // the figure's begin point, so it must not begin a second figure or add a
                    // joining line.
                    if (command.Type == DxPathCommandType.Line || command.Type == DxPathCommandType.Bezier)
                    {
                        openCount++;
                        sink.BeginFigure(new D2D_POINT_2F(command.Point1, widthOffset), isFillGeometry ? D2D1_FIGURE_BEGIN.FILLED : D2D1_FIGURE_BEGIN.HOLLOW);
                        lastPoint = command.Point1;
                        isOpenFigure = true;
                    }
                }
                switch (command.Type)
                {
                    // Text always ends the current figure, closed for fill and open for stroke,
                    // before its outlines are written. The empty geometry returned is kept for
                    // reuse by later strings and by the union step.
                    case DxPathCommandType.String:
                        if (openCount > 0)
                        {
                            openCount--;
                            sink.EndFigure(isFillGeometry ? D2D1_FIGURE_END.CLOSED : D2D1_FIGURE_END.OPEN);
                        }
                        emptyGeometry = AddStringToDirectXGeometry(emptyGeometry, sink, command);
                        lastPoint = null;
                        break;
                    case DxPathCommandType.Open:
                        joinNextFigure = true;
                        lastPoint = null;
                        break;
                    case DxPathCommandType.Bezier:
                        // Unless a figure was just begun, a new one starts when none is open or
                        // the command is flagged as a figure start. Otherwise a line bridges any
                        // gap: after a line ending at (10,0), a curve starting at (10,0) adds
                        // nothing, but one starting at (12,0) first adds a line to (12,0).
                        if (!isOpenFigure)
                        {
                            if (openCount == 0 ||  command.OpenPoint)
                            {
                                OpenNewFigureCore(command, sink, isFillGeometry, widthOffset, ref openCount);
                                joinNextFigure = false;
                            }
                            else if (lastPoint != command.Point1)
                            {
                                sink.AddLine(new D2D_POINT_2F(command.Point1, widthOffset));
                            }
                        }
                        D2D1_BEZIER_SEGMENT segment = new D2D1_BEZIER_SEGMENT();
                        segment.point1 = new D2D_POINT_2F(command.Point2, widthOffset);
                        segment.point2 = new D2D_POINT_2F(command.Point3, widthOffset);
                        segment.point3 = new D2D_POINT_2F(command.Point4, widthOffset);
                        lastPoint = command.Point4;
                        sink.AddBezier(segment);
                        break;
                    case DxPathCommandType.Line:
                        if (!isOpenFigure)
                        {
                            if (openCount == 0 || command.OpenPoint)
                            {
                                OpenNewFigureCore(command, sink, isFillGeometry, widthOffset, ref openCount);
                                joinNextFigure = false;
                            }
                            else if (lastPoint != command.Point1)
                            {
                                sink.AddLine(new D2D_POINT_2F(command.Point1, widthOffset));
                            }
                        }
                        sink.AddLine(new D2D_POINT_2F(command.Point2, widthOffset));
                        lastPoint = command.Point2;
                        break;
                    // Close ends the figure as CLOSED even in stroke geometry, so the closing edge
                    // is stroked. A Close with no open figure is ignored.
                    case DxPathCommandType.Close:
                        if (openCount != 0)
                        {
                            openCount--;
                            sink.EndFigure(D2D1_FIGURE_END.CLOSED);
                            lastPoint = null;
                        }
                        break;
                }
            }
            // A figure still open at the end is closed for fill, so its area is bounded, and left
            // open for stroke, so no closing edge is drawn.
            while (openCount > 0)
            {
                openCount--;
                sink.EndFigure(isFillGeometry ? D2D1_FIGURE_END.CLOSED : D2D1_FIGURE_END.OPEN);
            }
            sink.Close();

            // The fill result is rebuilt through a union with an empty geometry; when text was
            // added, the same empty geometry that received the glyphs is reused. Stroke geometry
            // is kept as built so open figures remain.
            if (isFillGeometry)
            {
                OptimizeGeometryRenderingPerfomance(ref result, ref emptyGeometry, ref sink);
            }
            // After the union step, sink refers to the union's sink, so this releases whichever
            // sink was used last.
            Marshal.ReleaseComObject(sink);

            if (emptyGeometry != null)
            {
                Marshal.ReleaseComObject(emptyGeometry);
            }
            // Widen runs after the union step and is applied to stroke and fill geometry alike.
            if (WidenPenInfo != null)
            {
                result = ProcessWiden(result);
            }

            return result;
        }

        /// <summary>
        /// Union of an empty geometry with result writes result's outline into a fresh closed sink.
        /// Both refs are swapped to the new objects and the old geometry and sink are released, so
        /// the caller's later release of sink targets the union sink. If no text created
        /// emptyGeometry, one is made here.
        /// </summary>
        [SecuritySafeCritical]
        void OptimizeGeometryRenderingPerfomance(ref ID2D1PathGeometry result, ref ID2D1PathGeometry emptyGeometry, ref ID2D1GeometrySink sink)
        {
            if (emptyGeometry == null)
            {
                emptyGeometry = Context.Factory.CreatePathGeometry();
                ID2D1GeometrySink emptySink = emptyGeometry.Open();
                emptySink.Close();
                Marshal.ReleaseComObject(emptySink);
            }

            ID2D1PathGeometry optimizeGeometry = Context.Factory.CreatePathGeometry();
            ID2D1GeometrySink optimizeSink = optimizeGeometry.Open();


            emptyGeometry.CombineWithGeometry(result,
                 D2D1_COMBINE_MODE.UNION, D2D_MATRIX_3X2_F.Identity(), 0,
                 optimizeSink);
            optimizeSink.Close();

            Marshal.ReleaseComObject(sink);
            Marshal.ReleaseComObject(result);
            result = optimizeGeometry;
            sink = optimizeSink;
        }

        /// <summary>
        /// Returns emptyGeometry, creating it on first use, so CreateGeometry can hand the same
        /// object to the union step and release it once at the end.
        /// </summary>
        [SecuritySafeCritical]
        ID2D1PathGeometry AddStringToDirectXGeometry(ID2D1PathGeometry emptyGeometry, ID2D1GeometrySink sink, DxPathCommandInfo command)
        {
            string str = command.Text;
            StringFormatInfo format = command.Format;

            // When glyph runs are allowed the text is built with DirectWrite and its matrix is
            // applied during the union; otherwise GDI+ builds the outline, and the matrix is
            // applied to it before it is added.
            if (DWriteProvider.AllowDrawGlyphRun(str, format))
            {
                // CombineWithGeometry writes its output into the main sink passed in, not into the
                // empty geometry. The same empty geometry therefore stays empty and can serve
                // every string.
                if(emptyGeometry == null)
                {
                    emptyGeometry = Context.Factory.CreatePathGeometry();
                    ID2D1GeometrySink emptySink = emptyGeometry.Open();
                    emptySink.Close();
                    Marshal.ReleaseComObject(emptySink);
                }
                ID2D1PathGeometry stringPath = Context.Factory.CreatePathGeometry();
                ID2D1GeometrySink stringSink = stringPath.Open();
                // Style is stored as an int and cast to FontStyle here. The layout rectangle,
                // including the LayoutMaxSize marker, is passed on unchanged.
                DWriteProvider.Default.AddStringToGeometry(stringSink, str, command.FontFamily, command.EmSize, (FontStyle)command.Style, new D2D_RECT_F(command.Rect), format);
                stringSink.Close();

                emptyGeometry.CombineWithGeometry(stringPath,
                    D2D1_COMBINE_MODE.UNION, new D2D_MATRIX_3X2_F(command.Matrix), 0,
                    sink);
                Marshal.ReleaseComObject(stringSink);
                Marshal.ReleaseComObject(stringPath);
            }
            else
            {
                // Same point-origin check as the GraphicsPath replay. The transformed outline's
                // points and types are then written into the main sink through
                // GeometryManager.CreatePathCore, with figures ended closed.
                using (GraphicsPath gp = new GraphicsPath())
                {
                    StringFormat stringFormat = command.Format.CreateStringFormat();
                    RectangleF rec = command.Rect;
                    if (rec.Width == DWriteProvider.LayoutMaxSize 
                        && rec.Height == DWriteProvider.LayoutMaxSize)
                    {
                        gp.AddString(str, command.FontFamily, command.Style, command.EmSize, rec.Location, stringFormat);
                    }
                    else
                    {
                        gp.AddString(str, command.FontFamily, command.Style, command.EmSize, rec, stringFormat);
                    }
                    DxMatrix textMatrix = command.Matrix;
                    using (Matrix mx = new Matrix(textMatrix.A00, textMatrix.A10, textMatrix.A01, textMatrix.A11, textMatrix.A02, textMatrix.A12))
                    {
                        gp.Transform(mx);
                    }
                    PathData pd = gp.PathData;
                    Context.GeometryManager.CreatePathCore(pd.Points, pd.Types, D2D1_FIGURE_END.CLOSED, 0, sink);
                }
            }
            return emptyGeometry;
        }

        /// <summary>
        /// Replaces the geometry with its widened outline using the stored pen width, the stroke
        /// style built from the pen info, the stored matrix and flatness. The input geometry and
        /// the temporary stroke style are released.
        /// </summary>
        [SecuritySafeCritical]
        ID2D1PathGeometry ProcessWiden(ID2D1PathGeometry result)
        {
            ID2D1PathGeometry widenResult = Context.Factory.CreatePathGeometry();
            ID2D1GeometrySink sink = widenResult.Open();
            ID2D1StrokeStyle style = Context.CreateStrokeStyle(WidenPenInfo.PenInfo);
            result.Widen(WidenPenInfo.Width, style, WidenPenInfo.Matrix, WidenPenInfo.Flatness, sink);
            sink.Close();

            Marshal.ReleaseComObject(style);
            Marshal.ReleaseComObject(sink);
            Marshal.ReleaseComObject(result);
            result = widenResult;
            return result;
        }

        /// <summary>
        /// Ends any figure still open, always unclosed, then begins a new one at the command's
        /// first point. This keeps openCount at most 1.
        /// </summary>
        void OpenNewFigureCore(DxPathCommandInfo command, ID2D1GeometrySink sink, bool isFillGeometry, float offset, ref int openCount)
        {
            if (openCount > 0)
            {
                openCount--;
                sink.EndFigure(D2D1_FIGURE_END.OPEN);
            }
            openCount++;
            sink.BeginFigure(new D2D_POINT_2F(command.Point1, offset), isFillGeometry ? D2D1_FIGURE_BEGIN.FILLED : D2D1_FIGURE_BEGIN.HOLLOW);
        }
        #endregion

        #region IDxGraphicsPath.Implementation

        public void AddArc(RectangleF rect, float startAngle, float sweepAngle)
        {
            AddArc(rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Approximates one elliptical arc piece of at most 90 degrees with a single cubic Bézier.
        /// rs and re are ellipse parameters. theta is half the parametric sweep and th2 its
        /// midpoint; note cosAngle holds sin(th2) and sinAngle holds cos(th2). Worked values for a
        /// circle, start 0, sweep 90: theta = π/4, k ≈ 0.3905, divider ≈ 0.3166. The start is (a+r,
        /// b), the first control point is about (a+r, b+0.5523r), and the end is (a, b+r).
        /// </summary>
        void AddArcPartCore(float x, float y, float width, float height, float startAngle, float sweepAngle, PointF? startPoint)
        {
            float rx = width / 2;
            float ry = height / 2;

            double rs = GetEllipseRad(startAngle, rx, ry);
            double re = GetEllipseRad(startAngle + sweepAngle, rx, ry);

            double theta = (re - rs) / 2;
            double th2 = rs + theta;

            float cos1 = (float)Math.Cos(theta);
            float sin1 = (float)Math.Sin(theta);
            float cosAngle = (float)Math.Sin(th2);
            float sinAngle = (float)Math.Cos(th2);
            // k is (4 − cos θ)/3 − cos θ; together with divider = (1 − cos θ)(3 − cos θ)/(3 sin
            // θ), these give the usual control-point distance for an arc of half-angle θ.
            float k = (1 - cos1) * 4 / 3;
            float divider = sin1 - k * cos1 / sin1;

            float a = x + width / 2;
            float b = y + height / 2;

            float X1 = a + rx * (cos1 * sinAngle + sin1 * cosAngle);
            float Y1 = b + ry * (cos1 * cosAngle - sin1 * sinAngle);

            float C0 = a + rx * ((cos1 + k) * sinAngle + divider * cosAngle);
            float D0 = b + ry * ((cos1 + k) * cosAngle - divider * sinAngle);

            float D1 = a + rx * ((cos1 + k) * sinAngle - divider * cosAngle);
            float E1 = b + ry * ((cos1 + k) * cosAngle + divider * sinAngle);

            float A2 = a + rx * (cos1 * sinAngle - sin1 * cosAngle);
            float B2 = b + ry * (cos1 * cosAngle + sin1 * sinAngle);

            // Only the first piece of a pie receives startPoint. That piece gets a line from the
            // centre marked as a figure start. The curve itself is never a figure start, so
            // without startPoint it continues the current figure.
            if(startPoint.HasValue)
            {
                AddLineCore(startPoint.Value, new PointF(X1, Y1), true);
            }
            AddBezierCore(new PointF(X1, Y1), new PointF(C0, D0), new PointF(D1, E1), new PointF(A2, B2), false);
        }

        /// <summary>
        /// Converts an angle in degrees, measured to a point on the ellipse, into the parameter t
        /// of (rx·cos t, ry·sin t). It uses tan t = rx·tan(angle)/ry. For example, rx 2, ry 1,
        /// angle 45 gives atan(2) ≈ 63.4°, and the point (0.894, 0.894) does lie on the 45° ray.
        /// </summary>
        double GetEllipseRad(float angle, float rx, float ry)
        {
            double ii = angle * Math.PI / 180;
            double divider = Math.Atan(rx * Math.Tan(ii) / ry);

            divider += (int)angle / 360 * 2 * Math.PI; //Прибавляем количество полных кругов

            // atan only covers −90° to 90°. The normalised angle selects a correction: +π for
            // angles above 90 up to 270 (135° on a circle gives −π/4 + π = 3π/4), and +2π above
            // 270 so the fourth quadrant follows the third.
            angle = angle >= 0 ? angle % 360 : angle % 360 + 360;

            if (angle > 270)
            {
                divider += 2 * Math.PI;
            }

            if (angle > 90 && angle <= 270)
            {
                return divider + Math.PI;
            }
            else
            {
                return divider;
            }
        }


        public void AddArc(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            AddArcCore(x, y, width, height, startAngle, sweepAngle, null);
        }
        /// <summary>
        /// A negative sweep becomes a positive one starting from the other end: start 30 with sweep
        /// −200 becomes start −170 with sweep 200, so the curve is emitted in increasing-angle
        /// order. Sweeps are capped at 360 and cut into pieces of at most 90 degrees; the example
        /// gives 90, 90 and 20.
        /// </summary>
        void AddArcCore(float x, float y, float width, float height, float startAngle, float sweepAngle, PointF? startPoint)
        {
            if (sweepAngle < 0)
            {
                if(sweepAngle < -360)
                {
                    sweepAngle = -360;
                }
                startAngle += sweepAngle;
                sweepAngle = -sweepAngle;
            }
            if (sweepAngle > 360)
            {
                sweepAngle = 360;
            }

            // A start of 0 maps to 360 here; GetEllipseRad turns 360 into 2π, which is the same
            // point on the ellipse.
            startAngle = startAngle > 0 ? startAngle % 360 :  startAngle % 360 + 360;

            while (sweepAngle > 90)
            {
                AddArcPartCore(x, y, width, height, startAngle, 90, startPoint);
                startPoint = null;
                sweepAngle -= 90;
                startAngle += 90;
            }
            AddArcPartCore(x, y, width, height, startAngle, sweepAngle, startPoint);
        }

        /// <summary>
        /// Not marked as a figure start, so during replay it continues the current figure and is
        /// joined by a line when its start differs from the previous end.
        /// </summary>
        public void AddBezier(PointF pt1, PointF pt2, PointF pt3, PointF pt4)
        {
            AddBezierCore(pt1, pt2, pt3, pt4, false);
        }

        public void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            AddBezier(new PointF(x1, y1), new PointF(x2, y2), new PointF(x3, y3), new PointF(x4, y4));
        }

        /// <summary>
        /// Needs 3n+1 points, otherwise nothing is added. With 7 points the loop runs for i = 1 and
        /// 4, giving curves (0,1,2,3) and (3,4,5,6); each curve's end becomes the next one's start.
        /// </summary>
        public void AddBeziers(Point[] points)
        {

            if (points.Length < 4 || (points.Length - 1) % 3 != 0)
                return;
            PointF pt1 = points[0];
            for (int i = 1; i < points.Length - 2; i = i + 3)
            {
                PointF pt4 = points[i + 2];
                AddBezierCore(pt1, points[i], points[i + 1], pt4, false);
                pt1 = pt4;
            }
        }

        public void AddBeziers(PointF[] points)
        {

            if (points.Length < 4 || (points.Length - 1) % 3 != 0)
                return;
            PointF pt1 = points[0];
            for (int i = 1; i < points.Length - 2; i = i + 3)
            {
                PointF pt4 = points[i + 2];
                AddBezierCore(pt1, points[i], points[i + 1], pt4, false);
                pt1 = pt4;
            }
        }

        /// <summary>
        /// Uses tension 0.5 when no tension is given.
        /// </summary>
        public void AddClosedCurve(PointF[] points)
        {
            AddClosedCurve(points, 0.5f);
        }

        /// <summary>
        /// endIndex is the last index, so endIndex − startIndex is the number of segments between
        /// consecutive points.
        /// </summary>
        public void AddClosedCurve(PointF[] points, float tension)
        {
            AddCurveCore(points, 0, points.Length - 1, tension, true);
        }

        public void AddClosedCurve(Point[] points)
        {
            AddClosedCurve(points, 0.5f);
        }

        public void AddClosedCurve(Point[] points, float tension)
        {
            AddCurveCore(points, 0, points.Length - 1, tension, true);
        }

        public void AddCurve(PointF[] points, float tension)
        {
            AddCurveCore(points, 0, points.Length - 1, tension, false);
        }

        public void AddCurve(Point[] points)
        {
            AddCurve(points, 0.5f);
        }

        /// <summary>
        /// Points up to index offset + numberOfSegments are read, so the array must reach that
        /// index.
        /// </summary>
        public void AddCurve(Point[] points, int offset, int numberOfSegments, float tension)
        {
            AddCurveCore(points, offset, offset + numberOfSegments, tension, false);
        }

        public void AddCurve(PointF[] points, int offset, int numberOfSegments, float tension)
        {
            AddCurveCore(points, offset, offset + numberOfSegments, tension, false);
        }

        public void AddCurve(PointF[] points)
        {
            AddCurve(points, 0.5f);
        }

        public void AddCurve(Point[] points, float tension)
        {
            AddCurveCore(points, 0, points.Length - 1, tension, false);
        }

        /// <summary>
        /// Turns one cardinal-spline segment into a Bézier. Each control point moves from its end
        /// point along the chord between its neighbours, scaled by tension/3. Example with tension
        /// 0.5, previous (0,0), start (10,0), end (20,10) and next (30,10): the controls are
        /// (13.33, 1.67) and (16.67, 8.33).
        /// </summary>
        void AddCurveCore(PointF point1, PointF point4,
            PointF prevPoint, PointF nextPoint, float tension, bool openFigure)
        {
            float x2 = point1.X + (tension * (point4.X - prevPoint.X)) / 3;
            float y2 = point1.Y + (tension * (point4.Y - prevPoint.Y)) / 3;
            float x3 = point4.X - (tension * (nextPoint.X - point1.X)) / 3;
            float y3 = point4.Y - (tension * (nextPoint.Y - point1.Y)) / 3;
            AddBezierCore(point1, new PointF(x2, y2), new PointF(x3, y3), point4, openFigure);
        }

        void AddCurveCore(PointF[] points, int startIndex, int endIndex, float tension, bool closed)
        {
            // count is the number of segments; e.g. 2 points give 1, which is drawn as a plain
            // line between them.
            int count = endIndex - startIndex;
            if (count < 1)
            {
                return;
            }
            if (count == 1)
            {
                if (closed)
                {
                    AddLineCore(points[startIndex], points[startIndex + 1], true);
                    AddCloseCommand();
                }
                else
                {
                    AddLine(points[startIndex], points[startIndex + 1]);
                }
                return;
            }
            bool flag = closed;
            // At an open end the missing neighbour is the end point itself, so the tangent there
            // is taken from one side only. For a closed curve the neighbours wrap around.
            for (int i = startIndex; i < endIndex; i++)
            {
                PointF point;
                PointF point2 = points[i];
                PointF point3 = points[i + 1];
                if (i > startIndex)
                {
                    point = points[i - 1];
                }
                else if (closed)
                {
                    point = points[endIndex];
                }
                else
                {
                    point = point2;
                }
                PointF point4;
                if ((i + 2) <= endIndex)
                {
                    point4 = points[i + 2];
                }
                else if (closed)
                {
                    point4 = points[startIndex];
                }
                else
                {
                    point4 = point3;
                }
                // flag marks only the first segment of a closed curve as a figure start. Open
                // curves are never marked, so they continue the current figure.
                AddCurveCore(point2, point3, point, point4, tension, flag);
                flag = false;
            }
            // A closed curve gets one more segment from the last point back to the first before
            // the Close. For example, 3 points give segments 0→1, 1→2 and 2→0.
            if (closed)
            {
                AddCurveCore(points[endIndex], points[startIndex], points[endIndex - 1], points[startIndex + 1], tension, false);
                AddCloseCommand();
            }
        }

        /// <summary>
        /// Same algorithm as the PointF overload; each Point is converted to PointF when it is
        /// read.
        /// </summary>
        void AddCurveCore(Point[] points, int startIndex, int endIndex, float tension, bool closed)
        {
            int count = endIndex - startIndex;
            if (count < 1)
            {
                return;
            }
            if (count == 1)
            {
                if (closed)
                {
                    AddLineCore(points[startIndex], points[startIndex + 1], true);
                    AddCloseCommand();
                }
                else
                {
                    AddLine(points[startIndex], points[startIndex + 1]);
                }
                return;
            }
            bool flag = closed;
            for (int i = startIndex; i < endIndex; i++)
            {
                PointF point;
                PointF point2 = points[i];
                PointF point3 = points[i + 1];
                if (i > startIndex)
                {
                    point = points[i - 1];
                }
                else if (closed)
                {
                    point = points[endIndex];
                }
                else
                {
                    point = point2;
                }
                PointF point4;
                if ((i + 2) <= endIndex)
                {
                    point4 = points[i + 2];
                }
                else if (closed)
                {
                    point4 = points[startIndex];
                }
                else
                {
                    point4 = point3;
                }
                AddCurveCore(point2, point3, point, point4, tension, flag);
                flag = false;
            }
            if (closed)
            {
                AddCurveCore(points[endIndex], points[startIndex], points[endIndex - 1], points[startIndex + 1], tension, false);
                AddCloseCommand();
            }
        }

        public void AddEllipse(RectangleF rect)
        {
            AddEllipse(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Builds four quarter Béziers starting at the left middle, through the top, right and
        /// bottom, and back to the left. Only the first is a figure start, and a Close follows. For
        /// (0,0,100,50), dx ≈ 27.61, dy ≈ 13.81, and the start point is (0,25).
        /// </summary>
        public void AddEllipse(float x, float y, float width, float height)
        {
            // Magic number alert! For a pretty circular curves, you should use 4.0*(sqrt(2.0)-1.0)/3.0
            float k = 0.5522847498307933984022516322796f;
            float dx = width / 2.0f * k;
            float dy = height / 2.0f * k;
            float r = x + width;
            float b = y + height;
            float cx = x + width / 2;
            float cy = y + height / 2;

            AddBezierCore(new PointF(x, cy), new PointF(x, cy - dy), new PointF(cx - dx, y), new PointF(cx, y), true);
            AddBezierCore(new PointF(cx, y), new PointF(cx + dx, y), new PointF(r, cy - dy), new PointF(r, cy), false);
            AddBezierCore(new PointF(r, cy), new PointF(r, cy + dy), new PointF(cx + dx, b), new PointF(cx, b), false);
            AddBezierCore(new PointF(cx, b), new PointF(cx - dx, b), new PointF(x, cy + dy), new PointF(x, cy), false);
            AddCloseCommand();
        }

        /// <summary>
        /// Not a figure start, so during replay it continues the current figure.
        /// </summary>
        public void AddLine(PointF pt1, PointF pt2)
        {
            AddLineCore(pt1, pt2, false);
        }

        public void AddLine(float x1, float y1, float x2, float y2)
        {
            AddLine(new PointF(x1, y1), new PointF(x2, y2));
        }

        /// <summary>
        /// PointCount grows by 2 even when Point1 repeats the previous end. For example, two joined
        /// lines give a PointCount of 4, while GetPathData yields 3 points.
        /// </summary>
        void AddLineCore(PointF point1, PointF point2, bool openPoint)
        {
            CommandList.Add(new DxPathCommandInfo()
            {
                Type = DxPathCommandType.Line,
                Point1 = point1,
                Point2 = point2,
                OpenPoint = openPoint
            });
            
            PointCount += 2;
            ReleaseGeometry(false);
        }

        /// <summary>
        /// PointCount grows by 4 per curve, whether or not its start is shared with the previous
        /// segment.
        /// </summary>
        void AddBezierCore(PointF point1, PointF point2, PointF point3, PointF point4, bool openPoint)
        {
            CommandList.Add(new DxPathCommandInfo()
            {
                Type = DxPathCommandType.Bezier,
                Point1 = point1,
                Point2 = point2,
                Point3 = point3,
                Point4 = point4,
                OpenPoint = openPoint
            });
            PointCount += 4;
            ReleaseGeometry(false);
        }

        public void AddLines(PointF[] points)
        {
            AddLinesCore(points, false);
        }

        /// <summary>
        /// n points give n − 1 joined lines, and only the first line carries openFigure. Fewer than
        /// 2 points add nothing.
        /// </summary>
        void AddLinesCore(PointF[] points, bool openFigure)
        {
            int length = points.Length;

            if (length < 2)
                return;

            PointF pt1 = points[0];
            for (int i = 1; i < length; i++)
            {
                PointF pt2 = points[i];
                AddLineCore(pt1, pt2, openFigure);
                openFigure = false;
                pt1 = pt2;
            }
        }

        void AddLinesCore(Point[] points, bool openFigure)
        {
            int length = points.Length;

            if (length < 2)
                return;

            PointF pt1 = points[0];
            for (int i = 1; i < length; i++)
            {
                PointF pt2 = points[i];
                AddLineCore(pt1, pt2, openFigure);
                openFigure = false;
                pt1 = pt2;
            }
        }

        public void AddLines(Point[] points)
        {
            AddLinesCore(points, false);
        }

        /// <summary>
        /// Only another DirectXPath is accepted; any other implementation is ignored. With connect
        /// false, a Close is appended first, so this path's current figure is ended closed before
        /// the copied commands. PointCount is left unchanged here.
        /// </summary>
        public void AddPath(IDxGraphicsPath addingPath, bool connect)
        {
            DirectXPath path = addingPath as DirectXPath;
            if (path == null)
            {
                return;
            }

            if (!connect)
            {
                AddCloseCommand();
            }
            foreach (DxPathCommandInfo info in path.CommandList)
            {
                // Commands are copied through Clone rather than shared; TransformCore edits
                // command objects in place.
                CommandList.Add(info.Clone());
            }
            ReleaseGeometry(false);
        }

        /// <summary>
        /// The arc is preceded by a line from the ellipse centre to the arc start, and the Close
        /// draws the edge from the arc end back to the centre.
        /// </summary>
        public void AddPie(float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            PointF center = new PointF(x + width / 2, y + height / 2);

            AddArcCore(x, y, width, height, startAngle, sweepAngle, center);
            AddCloseCommand();
        }

        public void AddPie(Rectangle rect, float startAngle, float sweepAngle)
        {
            AddPie(rect.X, rect.Y, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <summary>
        /// The first edge starts a new figure and the Close supplies the edge from the last point
        /// back to the first. Fewer than 2 points add nothing.
        /// </summary>
        public void AddPolygon(Point[] points)
        {
            if (points.Length < 2)
                return;

            AddLinesCore(points, true);
            AddCloseCommand();
        }

        void AddCloseCommand()
        {
            CommandList.Add(new DxPathCommandInfo() { Type = DxPathCommandType.Close });
            ReleaseGeometry(false);
        }

        public void AddPolygon(PointF[] points)
        {
            if (points.Length < 2)
                return;

            AddLinesCore(points, true);
            AddCloseCommand();
        }

        /// <summary>
        /// Three edges run from (X,Y) down to (X,Bottom), across to (Right,Bottom) and up to
        /// (Right,Y). The Close supplies the top edge, and the first edge starts a new figure.
        /// </summary>
        public void AddRectangle(RectangleF rect)
        {
            PointF pt2 = new PointF(rect.X, rect.Bottom);
            PointF pt3 = new PointF(rect.Right, rect.Bottom);
            AddLineCore(rect.Location, pt2, true);
            AddLineCore(pt2, pt3, false);
            AddLineCore(pt3, new PointF(rect.Right, rect.Y), false);
            AddCloseCommand();
        }

        public void AddRectangles(Rectangle[] rects)
        {
            foreach (Rectangle rect in rects)
            {
                AddRectangle(rect);
            }
        }

        public void AddRectangles(RectangleF[] rects)
        {
            foreach (RectangleF rect in rects)
            {
                AddRectangle(rect);
            }
        }

        /// <summary>
        /// Stores a layout rectangle of LayoutMaxSize by LayoutMaxSize at the origin; the text
        /// replays read this as a point origin.
        /// </summary>
        public void AddString(string s, FontFamily family, int style, float emSize, PointF origin, StringFormat format)
        {
            AddString(s, family, style, emSize, new RectangleF(origin.X, origin.Y, DWriteProvider.LayoutMaxSize, DWriteProvider.LayoutMaxSize), format);
        }

        /// <summary>
        /// The family is looked up by name in FontFamilyCache, and an unknown name adds nothing.
        /// StringFormat.GenericTypographic is used as the format.
        /// </summary>
        public void AddString(string s, string family, int style, float emSize, PointF origin)
        {
            FontFamily fontFamily;
            StringFormat format = StringFormat.GenericTypographic;
            if (FontFamilyCache.TryGetValue(family, out fontFamily))
            {
                AddString(s, fontFamily, style, emSize, new RectangleF(origin.X, origin.Y, DWriteProvider.LayoutMaxSize, DWriteProvider.LayoutMaxSize), format);
            }
        }

        /// <summary>
        /// The text keeps its own matrix, starting at DxMatrix.Empty. Later transforms are
        /// multiplied into that matrix instead of moving any points. Each string adds 1 to
        /// PointCount.
        /// </summary>
        public void AddString(string s, FontFamily family, int style, float emSize, RectangleF layoutRect, StringFormat format)
        {
            CommandList.Add(new DxPathCommandInfo() { 
                Type = DxPathCommandType.String, 
                Text = s, 
                Matrix = DxMatrix.Empty, 
                EmSize = emSize, 
                FontFamily = family, 
                Style = style,
                Rect = layoutRect,
                Format = new StringFormatInfo(format)
            });
            PointCount += 1;
            ReleaseGeometry(false);
        }

        /// <summary>
        /// openCount works as a flag here: 1 while a figure has segments and no Close. For example,
        /// commands Line(start), Line, Open, Line(start) become Line, Line, Close, Open, Line,
        /// Close.
        /// </summary>
        public void CloseAllFigures()
        {
            int openCount = 0;
            // An Open, text, flatten or figure-starting segment arriving while a figure is open
            // gets a Close inserted before it; i is advanced past the inserted Close so the
            // command is looked at once. A figure still open at the end is closed as well.
            for (int i = 0; i < CommandList.Count; i++)
            {
                DxPathCommandInfo info = CommandList[i];
                switch (info.Type)
                {
                    case DxPathCommandType.Open:
                    case DxPathCommandType.String:
                    case DxPathCommandType.Flatten:
                        if (openCount > 0)
                        {
                            InsertCloseCommand(i);
                            i++;
                            openCount = 0;
                        }
                        break;
                    case DxPathCommandType.Close:
                        openCount = 0;
                        break;
                    case DxPathCommandType.Line:
                    case DxPathCommandType.Bezier:
                        if (info.OpenPoint && openCount > 0)
                        {
                            InsertCloseCommand(i);
                            i++;
                        }
                        openCount = 1;
                        break;
                }
            }
            if (openCount > 0)
            {
                AddCloseCommand();
            }
        }

        /// <summary>
        /// Inserts at index i, so the command that was at i moves to i + 1; CloseAllFigures
        /// advances its index to match.
        /// </summary>
        void InsertCloseCommand(int i)
        {
            CommandList.Insert(i, new DxPathCommandInfo() { Type = DxPathCommandType.Close });
            ReleaseGeometry(false);
        }

        public void CloseFigure()
        {
            AddCloseCommand();
        }

        /// <summary>
        /// The GraphicsPath handed out by Path is disposed here, so callers still holding it must
        /// not use it afterwards. ResetCore(true) also unregisters from the context and leaves
        /// Context null.
        /// </summary>
        public void Dispose()
        {
            if (path != null)
            {
                ((IDisposable)path).Dispose();
                path = null;
            }
            ResetCore(true);
        }

        /// <summary>
        /// Default flatness of 0.25.
        /// </summary>
        public void Flatten(IDxMatrix matrix)
        {
            Flatten(matrix, 0.25f);
        }

        public void Flatten()
        {
            Flatten(DirectXMatrix.Empty, 0.25f);
        }

        /// <summary>
        /// Recorded as a command and applied at each replay to everything added before it. A matrix
        /// that is not a DirectXMatrix becomes DxMatrix.Empty. The point-data replay uses only the
        /// flatness value.
        /// </summary>
        public void Flatten(IDxMatrix matrix, float flatness)
        {
            DirectXMatrix dxMatrix = matrix as DirectXMatrix;
            DxMatrix mx = dxMatrix == null ? DxMatrix.Empty : dxMatrix.DxMatrix;
            CommandList.Add(new DxPathCommandInfo() { Type = DxPathCommandType.Flatten, Matrix = mx, Value = flatness });
            ReleaseGeometry(false);
        }

        /// <summary>
        /// Bounds come from the fill geometry, so open figures are counted as closed and any Widen
        /// setting is already applied. With no commands, the result is an empty rectangle.
        /// </summary>
        public RectangleF GetBounds()
        {
            ID2D1Geometry geometry = FillGeometry;
            if (geometry == null)
            {
                return Rectangle.Empty;
            }
            D2D_RECT_F rect;
            geometry.GetBounds(D2D_MATRIX_3X2_F.Identity(), out rect);
            return RectangleF.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
        }

        /// <summary>
        /// Widens the fill geometry by the pen's width and stroke style, then passes the resulting
        /// box through DirectXMatrix.Multiply. A matrix that is not a DirectXMatrix is rebuilt from
        /// its Elements.
        /// </summary>
        public RectangleF GetBounds(IDxMatrix matrix, Pen pen)
        {
            ID2D1Geometry geometry = FillGeometry;
            if (geometry == null)
            {
                return Rectangle.Empty;
            }
            D2D_RECT_F rect;
            geometry.GetWidenedBounds(pen.Width, Context.GetStrokeStyle(pen, pen.DashStyle), D2D_MATRIX_3X2_F.Identity(), 0, out rect);
            RectangleF bounds = RectangleF.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);

            DirectXMatrix dxMatrix = matrix as DirectXMatrix;
            DxMatrix mx = dxMatrix == null ? new DxMatrix(matrix.Elements) : dxMatrix.DxMatrix;
            return DirectXMatrix.Multiply(bounds, mx);
        }

        public RectangleF GetBounds(IDxMatrix matrix)
        {
            DirectXMatrix dxMatrix = matrix as DirectXMatrix;
            DxMatrix mx = dxMatrix == null ? new DxMatrix(matrix.Elements) : dxMatrix.DxMatrix;
            return DirectXMatrix.Multiply(GetBounds(), mx);
        }

        /// <summary>
        /// Scans backwards past Open, Close, String and Flatten commands and returns the end of the
        /// last line or curve. Because transforms edit the points in place, the result is in
        /// transformed coordinates. With no segments, PointF.Empty is returned.
        /// </summary>
        public PointF GetLastPoint()
        {
            for(int i = CommandList.Count - 1; i > -1; i--)
            {
                DxPathCommandInfo info = CommandList[i];
                if (info.Type == DxPathCommandType.Line)
                {
                    return info.Point2;
                }
                else if (info.Type == DxPathCommandType.Bezier)
                {
                    return info.Point4;
                }
            }
            return PointF.Empty;
        }

        public bool IsOutlineVisible(PointF point, Pen pen)
        {
            return IsOutlineVisible(point.X, point.Y, pen);
        }

        /// <summary>
        /// Tests against the stroke of the fill geometry, whose figures are ended closed. A point
        /// on the closing edge of a figure left open can therefore count as on the outline.
        /// </summary>
        public bool IsOutlineVisible(float x, float y, Pen pen)
        {
            if (FillGeometry == null)
            {
                return false;
            }
            bool result;
            FillGeometry.StrokeContainsPoint(new D2D_POINT_2F(x, y), pen.Width,
                Context.GetStrokeStyle(pen, pen.DashStyle),
                D2D_MATRIX_3X2_F.Identity(), 0, out result);
            return result;
        }

        public bool IsVisible(PointF point)
        {
            return IsVisible(point.X, point.Y);
        }

        /// <summary>
        /// Uses the fill geometry, so the FillMode in force when it was built decides how
        /// overlapping areas count.
        /// </summary>
        public bool IsVisible(float x, float y)
        {
            if (FillGeometry == null)
            {
                return false;
            }
            bool result;
            FillGeometry.FillContainsPoint(new D2D_POINT_2F(x, y), D2D_MATRIX_3X2_F.Identity(), 0, out result);
            return result;
        }

        /// <summary>
        /// Unlike Dispose, the context registration is kept and the GraphicsPath is not disposed.
        /// </summary>
        [SecuritySafeCritical]
        public void Reset()
        {
            ResetCore(false);
        }

        /// <summary>
        /// PointCount is reset together with the commands. WidenPenInfo and FillMode stay as they
        /// are.
        /// </summary>
        void ResetCore(bool remove)
        {
            CommandList.Clear();
            PointCount = 0;
            ReleaseGeometry(remove);
        }

        /// <summary>
        /// With remove set, the context's registration is removed first and Context is then set to
        /// null. The setter does not register a null context, so the instance ends up detached.
        /// </summary>
        [SecuritySafeCritical]
        public void ReleaseGeometry(bool remove)
        {
            if (remove && Context != null)
            {
                Context.ReleaseGeometryContainer(this);
            }
            if (drawGeometry != null)
            {
                Marshal.ReleaseComObject(drawGeometry);
                drawGeometry = null;
            }
            if (fillGeometry != null)
            {
                Marshal.ReleaseComObject(fillGeometry);
                fillGeometry = null;
            }
            // Every change to the commands calls this, so the cached GraphicsPath is dropped too
            // and rebuilt on the next read; callers may still hold it, so it is not disposed.
            path = null;
            if (remove)
            {
                Context = null;
            }
        }

        /// <summary>
        /// Данный метод менее стабилен чем System.Drawing. Можно использовать с очень осторожностью.
        /// </summary>
        public void Reverse()
        {
            // Walks the old list from its end. Open and Close swap roles, and each segment is
            // re-added with its points in reverse order. String and Flatten commands are re-added
            // unchanged. Each old command adds exactly one new one, so index count − 1 afterwards
            // holds the reversal of the old first command.
            List<DxPathCommandInfo> list = CommandList;
            int count = list.Count;
            if (count == 0)
                return;

            CommandList = new List<DxPathCommandInfo>();
            bool? isOpenFigure = null;
            // A segment's figure-start flag passes to the next segment added, which begins the
            // preceding figure in reversed order.
            bool openNext = false;
            for (int i = count - 1; i > -1; i--)
            {
                DxPathCommandInfo info = list[i];
                DxPathCommandType type = info.Type;
                // Records how the old list ended: an Open or segment means its last figure was
                // left open, a Close means it was closed. Trailing String or Flatten commands are
                // skipped for this check.
                if (!isOpenFigure.HasValue)
                {
                    if (IsOpenOrDrawCommand(type))
                    {
                        isOpenFigure = true;
                    }
                    else if(type == DxPathCommandType.Close)
                    {
                        isOpenFigure = false;
                    }
                }
                switch (type)
                {
                    case DxPathCommandType.Open:
                        AddCloseCommand();
                        break;
                    case DxPathCommandType.Close:
                        StartFigure();
                        break;
                    case DxPathCommandType.Line:
                        AddLineCore(info.Point2, info.Point1, openNext);
                        openNext = info.OpenPoint;
                        break;
                    case DxPathCommandType.String:
                    case DxPathCommandType.Flatten:
                        CommandList.Add(info);
                        break;
                    case DxPathCommandType.Bezier:
                        AddBezierCore(info.Point4, info.Point3, info.Point2, info.Point1, openNext);
                        openNext = info.OpenPoint;
                        break;
                }
            }
            // Fixes the new end to match the old one. For example, [Line a→b (start), Line b→c,
            // Close] becomes [Open, Line c→b, Line b→a], and a Close is appended because the old
            // list ended closed.
            if (CommandList[count - 1].Type != DxPathCommandType.Close && isOpenFigure == false)
            {
                AddCloseCommand();
            }
            if (CommandList[count - 1].Type == DxPathCommandType.Close && isOpenFigure == true)
            {
                CommandList.RemoveAt(count - 1);
            }
            list.Clear();
            ReleaseGeometry(false);
        }

        /// <summary>
        /// Used only by Reverse to tell how the original list ended.
        /// </summary>
        bool IsOpenOrDrawCommand(DxPathCommandType type)
        {
            switch (type)
            {
                case DxPathCommandType.Open:
                case DxPathCommandType.Line:
                case DxPathCommandType.Bezier:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The next Line or Bezier replayed into Direct2D or GDI+ begins a new figure at its first
        /// point.
        /// </summary>
        public void StartFigure()
        {
            CommandList.Add(new DxPathCommandInfo() { Type = DxPathCommandType.Open });
            ReleaseGeometry(false);
        }

        /// <summary>
        /// A matrix that is not a DirectXMatrix is ignored here, unlike in GetBounds, which
        /// rebuilds one from Elements.
        /// </summary>
        public void Transform(IDxMatrix matrix)
        {
            DirectXMatrix dxMatrix = matrix as DirectXMatrix;
            if (dxMatrix == null)
            {
                return;
            }
            TransformCore(dxMatrix.DxMatrix);
        }

        /// <summary>
        /// Edits the command objects in place. Line and curve points are mapped directly, text gets
        /// the matrix multiplied into its own, and Flatten, Open and Close are unchanged. The
        /// cached geometry is released first, so nothing stale remains.
        /// </summary>
        void TransformCore(DxMatrix dxMatrix)
        {
            
            ReleaseGeometry(false);
            foreach (DxPathCommandInfo info in CommandList)
            {
                switch (info.Type)
                {
                    case DxPathCommandType.Line:
                        info.Point1 = DirectXMatrix.Multiply(info.Point1.X, info.Point1.Y, dxMatrix);
                        info.Point2 = DirectXMatrix.Multiply(info.Point2.X, info.Point2.Y, dxMatrix);
                        break;
                    case DxPathCommandType.Bezier:
                        info.Point1 = DirectXMatrix.Multiply(info.Point1.X, info.Point1.Y, dxMatrix);
                        info.Point2 = DirectXMatrix.Multiply(info.Point2.X, info.Point2.Y, dxMatrix);
                        info.Point3 = DirectXMatrix.Multiply(info.Point3.X, info.Point3.Y, dxMatrix);
                        info.Point4 = DirectXMatrix.Multiply(info.Point4.X, info.Point4.Y, dxMatrix);
                        break;
                    case DxPathCommandType.String:
                        info.Matrix = DirectXMatrix.Multiply(info.Matrix, dxMatrix);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies only an affine map defined by three destination points.
        /// </summary>
        public void Warp(PointF[] destPoints, RectangleF srcRect)
        {
            DxMatrix result = GetWarpMatrix(destPoints, srcRect); ;
            TransformCore(result);
        }

        /// <summary>
        /// destPoints[0], [1] and [2] are where srcRect's top-left, top-right and bottom-left
        /// corners go. The scales are edge lengths over the rectangle size, the angles come from
        /// the two edges, and the translation sends srcRect.Location to destPoints[0]. For srcRect
        /// (0,0,10,20) with destinations (5,5), (25,5) and (5,45), both scales are 2 and the
        /// offsets are 5 and 5.
        /// </summary>
        DxMatrix GetWarpMatrix(PointF[] destPoints, RectangleF srcRect)
        {
            PointF a = destPoints[0];
            PointF r = destPoints[1];
            PointF g = destPoints[2];
            double bottomX = g.X - a.X;
            double bottomY = g.Y - a.Y;
            double rightX = r.X - a.X;
            double rightY = r.Y - a.Y;

            double angle = Math.Atan(bottomX / bottomY);

            if (bottomY < 0)
            {
                angle += Math.PI;
            }

            double angle2 = Math.Atan(rightY / rightX); 

            if (rightX < 0)
            {
                angle2 += Math.PI;
            }

            double distance = Math.Sqrt(rightX * rightX + rightY * rightY);
            double distance2 = Math.Sqrt(bottomX * bottomX + bottomY * bottomY);

            float xScale = (float)(distance / srcRect.Width);
            float yScale = (float)(distance2 / srcRect.Height);
            float bmterms0 = (float)Math.Cos(angle2) * xScale;
            float bmterms3 = (float)Math.Sin(angle2) * xScale;
            float bmterms1 = (float)Math.Sin(angle) * yScale;
            float bmterms2 = (float)Math.Cos(angle) * yScale;

            float bmterms4 = a.X - srcRect.X * bmterms0 - srcRect.Y * bmterms1;
            float bmterms5 = a.Y - srcRect.X * bmterms3 - srcRect.Y * bmterms2;

            return new DxMatrix(bmterms0, bmterms3, bmterms1, bmterms2, bmterms4, bmterms5);
        }

        /// <summary>
        /// The warp is combined with the given matrix through DirectXMatrix.Multiply before the
        /// points are moved. A matrix that is not a DirectXMatrix is ignored.
        /// </summary>
        public void Warp(PointF[] destPoints, RectangleF srcRect, IDxMatrix matrix)
        {
            DxMatrix warpMatrix = GetWarpMatrix(destPoints, srcRect);
            DirectXMatrix dxMatrix = matrix as DirectXMatrix;
            if (dxMatrix != null)
            {
                warpMatrix = DirectXMatrix.Multiply(dxMatrix.DxMatrix, warpMatrix);
            }

            TransformCore(warpMatrix);
        }

        /// <summary>
        /// Passes only the first three arguments on; warpMode does not change the result.
        /// </summary>
        public void Warp(PointF[] destPoints, RectangleF srcRect, IDxMatrix matrix, WarpMode warpMode)
        {
            Warp(destPoints, srcRect, matrix);
        }

        /// <summary>
        /// Passes only the first three arguments on; warpMode and flatness do not change the
        /// result.
        /// </summary>
        public void Warp(PointF[] destPoints, RectangleF srcRect, IDxMatrix matrix, WarpMode warpMode, float flatness)
        {
            Warp(destPoints, srcRect, matrix);
        }

        /// <summary>
        /// Once set, it is applied to every later geometry build; Reset leaves it in place.
        /// </summary>
        DirectXWidenInfo WidenPenInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Only stores the pen, matrix and flatness and drops the caches; widening happens when a
        /// geometry is next built. A null pen does nothing, and the matrix must not be null because
        /// its Elements are read.
        /// </summary>
        public void Widen(Pen pen, IDxMatrix matrix, float flatness)
        {
            if (pen == null)
            {
                return;
            }

            DirectXPenInfo penInfo = Context.CreatePenInfo(pen);
            WidenPenInfo = new DirectXWidenInfo(penInfo, new D2D_MATRIX_3X2_F(matrix.Elements), pen.Width, flatness);
            ReleaseGeometry(false);
        }

        /// <summary>
        /// Uses DirectXMatrix.Empty and a flatness of 1.
        /// </summary>
        public void Widen(Pen pen)
        {
            Widen(pen, DirectXMatrix.Empty, 1);
        }

        public void Widen(Pen pen, IDxMatrix matrix)
        {
            Widen(pen, matrix, 1);
        }
        #endregion

        #region Properties by interface

        /// <summary>
        /// Counts 2 per line, 4 per curve and 1 per string as they are added. It is not the number
        /// of points that PathPoints returns.
        /// </summary>
        public int PointCount { get; internal set; }

        FillMode fillMode;

        /// <summary>
        /// Changing the mode releases the cached geometries and GraphicsPath so they are rebuilt
        /// with the new rule.
        /// </summary>
        public FillMode FillMode
        {
            get
            {
                return fillMode;
            }
            set
            {
                if (fillMode == value)
                {
                    return;
                }
                fillMode = value;
                ReleaseGeometry(false);
            }
        }
        
        /// <summary>
        /// The single source every replay reads. Reverse replaces the whole list.
        /// </summary>
        List<DxPathCommandInfo> CommandList { get; set; }
        #endregion

        /// <summary>
        /// Produces GDI+ path data: type 0 starts a figure, 1 is a line point, 3 is a Bézier point,
        /// and bit 128 marks a figure's last point. A shared end point is written once. For
        /// example, Line (0,0)-(10,0), Line (10,0)-(10,10), Close gives three points with types 0,
        /// 1, 129. Strings produce no points.
        /// </summary>
        void GetPathData(out List<PointF> points, out List<byte> types)
        {
            points = new List<PointF>();
            types = new List<byte>();
            bool startFigure = true;
            // The MinValue sentinel ensures that the first segment and the first segment after a
            // Close always write their start point.
            PointF lastAddedPoint = new PointF(float.MinValue, float.MinValue);
            foreach (DxPathCommandInfo info in CommandList)
            {
                if(info.OpenPoint)
                {
                    startFigure = true;
                }
                switch (info.Type)
                {
                    case DxPathCommandType.Flatten:
                        ProcessFlatten(points, types, info.Value);
                        break;
                    case DxPathCommandType.Open:
                        startFigure = true;
                        break;
                    case DxPathCommandType.Line:
                        if (lastAddedPoint != info.Point1)
                        {
                            points.Add(info.Point1);
                            types.Add((byte)(startFigure ? 0 : 1));
                        }
                        points.Add(info.Point2);
                        types.Add((byte)1);
                        startFigure = false;
                        lastAddedPoint = info.Point2;
                        break;
                    case DxPathCommandType.Bezier:
                        if (lastAddedPoint != info.Point1)
                        {
                            points.Add(info.Point1);
                            types.Add(startFigure ? (byte)0 : (byte)1);
                        }
                        points.Add(info.Point2);
                        points.Add(info.Point3);
                        points.Add(info.Point4);
                        types.Add((byte)3);
                        types.Add((byte)3);
                        types.Add((byte)3);
                        startFigure = false;
                        lastAddedPoint = info.Point4;
                        break;
                    // Close sets bit 128 on the last type unless it is already set, and starts a
                    // new figure for the next segment.
                    case DxPathCommandType.Close:
                        int count = types.Count;
                        if (count > 0)
                        {
                            byte b = types[count - 1];
                            if (b > 0)
                            {
                                if (b < 128)
                                {
                                    types[count - 1] = (byte)(b + 128);
                                }
                            }
                            else
                            {
                                types.Add(128);
                            }
                        }
                        startFigure = true;
                        lastAddedPoint = new PointF(float.MinValue, float.MinValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Flattens every curve already collected, in place. A Flatten command affects only the
        /// points that come before it in the command list.
        /// </summary>
        void ProcessFlatten(List<PointF> points, List<byte> types, float flatness)
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (types[i] == 3)
                {
                    // A curve is flattened from the point before its first control point, which is
                    // its start point.
                    if (i != 0)
                    {
                        i--;
                    }
                    // The returned index is the last point inserted, so the loop resumes after the
                    // flattened curve.
                    i = ProcessFlatten(points, types, i, flatness);
                }
            }
        }

        /// <summary>
        /// Replaces the curve starting at insertIndex with line points. A figure start keeps type 0
        /// and any other start point becomes 1. The three control points are removed, and the
        /// subdivision's points after the first are inserted as type 1, skipping any that equal the
        /// previous point.
        /// </summary>
        int ProcessFlatten(List<PointF> points, List<byte> types, int insertIndex, float flatness)
        {
            List<PointF> resPointsList = new List<PointF>();
            ProcessFlattenCore(resPointsList, points[insertIndex], points[insertIndex + 1], points[insertIndex + 2], points[insertIndex + 3], flatness);
            if (types[insertIndex] != 0)
            {
                types[insertIndex] = 1;
            }
            types.RemoveRange(insertIndex + 1, 3);
            points.RemoveRange(insertIndex + 1, 3);
            int resCount = resPointsList.Count;
            PointF last = points[insertIndex];
            insertIndex++;
            for (int i = 1; i < resCount; i++)
            {
                PointF p = resPointsList[i];
                if (p != last)
                {
                    points.Insert(insertIndex, p);
                    types.Insert(insertIndex, 1);
                    insertIndex++;
                    last = p;
                }

            }
            return insertIndex - 1;
        }


        /// <summary>
        /// Midpoint of the two points, the t = 0.5 step of de Casteljau subdivision.
        /// </summary>
        PointF CalcSegmentPoint(PointF segmentPoint1, PointF segmentPoint2)
        {
            return new PointF((0.5f * segmentPoint1.X) + (0.5f * segmentPoint2.X),
                             (0.5f * segmentPoint1.Y) + (0.5f * segmentPoint2.Y));
        }

        /// <summary>
        /// Splits the curve at t = 0.5. For (0,0), (0,10), (10,10), (10,0), the halves meet at
        /// (5,7.5). Each half is either accepted, appending its four control points as polyline
        /// vertices, or split again. Shared end points are removed by the caller.
        /// </summary>
        void ProcessFlattenCore(List<PointF> resList,
            PointF pt1, PointF pt2, PointF pt3, PointF pt4, float flatness)
        {
            PointF pt12 = CalcSegmentPoint(pt1, pt2);
            PointF pt23 = CalcSegmentPoint(pt2, pt3);
            PointF pt34 = CalcSegmentPoint(pt3, pt4);

            PointF pt123 = CalcSegmentPoint(pt12, pt23);
            PointF pt234 = CalcSegmentPoint(pt23, pt34);

            PointF pt1234 = CalcSegmentPoint(pt123, pt234);
            bool b1 = CheckFlatness(pt1, pt12, pt123, pt1234, flatness);
            if (b1)
            {
                resList.AddRange(new PointF[] { pt1, pt12, pt123, pt1234 });
            }
            else
            {
                ProcessFlattenCore(resList, pt1, pt12, pt123, pt1234, flatness);
            }

            bool b2 = CheckFlatness(pt1234, pt234, pt34, pt4, flatness);

            if (b2)
            {
                resList.AddRange(new PointF[] { pt1234, pt234, pt34, pt4 });
            }
            else
            {
                ProcessFlattenCore(resList, pt1234, pt234, pt34, pt4, flatness);
            }
        }

        /// <summary>
        /// Takes, per axis, the larger squared deviation of each inner control point from where a
        /// straight line would place it, and compares the sum with flatness directly. Points (0,0),
        /// (1,0), (2,0), (3,0) give 0, which is flat. The half (0,0), (0,5), (2.5,7.5), (5,7.5)
        /// gives 25 + 56.25 = 81.25, which is above 0.25, so it is split again.
        /// </summary>
        static bool CheckFlatness(PointF p0, PointF p1, PointF p2, PointF p3, float flatness)
        {
            double ax = 3 * p1.X - 2 * p0.X - p3.X;
            ax *= ax;
            double ay = 3 * p1.Y - 2 * p0.Y - p3.Y;
            ay *= ay;
            double bx = 3 * p2.X - 2 * p3.X - p0.X;
            bx *= bx;
            double by = 3 * p2.Y - 2 * p3.Y - p0.Y;
            by *= by;
            if (ax < bx) ax = bx;
            if (ay < by) ay = by;
            return (ax + ay <= flatness);
        }
    }
}
