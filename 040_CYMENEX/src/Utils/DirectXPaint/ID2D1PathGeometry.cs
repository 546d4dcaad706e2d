/*
 * Declares the Direct2D geometry built from figures of lines and curves. The general geometry
 * operations (bounds, hit testing, comparison, simplification, tessellation, combining, outlining,
 * measurement and widening) come first in native slot order. Open, Stream and the counting methods
 * follow them. A path is filled by calling Open, writing figures into the returned sink and
 * closing it; only after that do queries and drawing see its contents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd906a5-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1PathGeometry
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        /// <summary>
        /// Bounds are computed after applying worldTransform, so passing an identity matrix gives
        /// the geometry's own bounds.
        /// </summary>
        void GetBounds(ref D2D_MATRIX_3X2_F worldTransform, out D2D_RECT_F bounds);
        /// <summary>
        /// flatteningTolerance bounds how far the line approximation of curves may stray from the
        /// true curve; smaller values are more precise but cost more work.
        /// </summary>
        void GetWidenedBounds(float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out D2D_RECT_F bounds);
        /// <summary>
        /// Hit tests report through the out bool. StrokeContainsPoint tests against the outline
        /// widened by strokeWidth, and FillContainsPoint tests against the interior.
        /// </summary>
        void StrokeContainsPoint(D2D_POINT_2F point, float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out bool contains);
        void FillContainsPoint(D2D_POINT_2F point, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out bool contains);
        void CompareWithGeometry(ID2D1Geometry inputGeometry, ref D2D_MATRIX_3X2_F inputGeometryTransform, float flatteningTolerance, out D2D1_GEOMETRY_RELATION relation);
        uint Simplify(D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        void Tessellate(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1TessellationSink tessellationSink);
        void CombineWithGeometry(ID2D1Geometry inputGeometry, D2D1_COMBINE_MODE combineMode, ref D2D_MATRIX_3X2_F inputGeometryTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        void Outline(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        void ComputeArea(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out float area);
        void ComputeLength(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out float length);
        /// <summary>
        /// On a horizontal line from (0,0) to (10,0), a length of 4 gives the point (4,0) and the
        /// unit tangent (1,0).
        /// </summary>
        void ComputePointAtLength(float length, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out D2D_POINT_2F point, out D2D_POINT_2F unitTangentVector);
        void Widen(float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        /// <summary>
        /// A path geometry can be opened only once, and the returned sink must be closed before the
        /// geometry is used.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ID2D1GeometrySink Open();
        void Stream(ID2D1GeometrySink geometrySink);
        /// <summary>
        /// With PreserveSig the native status comes back unconverted as the uint, and the count
        /// itself arrives through the out parameter.
        /// </summary>
        [PreserveSig]
        uint GetSegmentCount(out uint count);
        void GetFigureCount(out uint count);
    }
}
