/*
 * Binds to the Direct2D geometry sink used to record figures into a path geometry. Slots 3 to 9
 * repeat the simplified sink members in order, and the single-segment, quadratic and arc members
 * follow at slots 10 to 14. Callers begin a figure, add segments, end it, and call Close once
 * after the last figure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd9069f-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1GeometrySink
    {
        /// <summary>
        /// The fill mode must be set before the first BeginFigure for it to apply to the recorded
        /// figures.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetFillMode([In] D2D1_FILL_MODE fillMode);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetSegmentFlags([In] D2D1_PATH_SEGMENT vertexFlags);
        /// <summary>
        /// Starts a figure at startPoint. Segments added afterwards continue from it until
        /// EndFigure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void BeginFigure([In] D2D_POINT_2F startPoint, D2D1_FIGURE_BEGIN figureBegin);
        /// <summary>
        /// Reads pointsCount points from the array, each adding one line segment from the previous
        /// end point, so the count must not exceed the array length.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddLines([In, MarshalAs(UnmanagedType.LPArray)] D2D_POINT_2F[] points, uint pointsCount);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddBeziers([In, MarshalAs(UnmanagedType.LPArray)] D2D1_BEZIER_SEGMENT[] beziers, uint beziersCount);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void EndFigure(D2D1_FIGURE_END figureEnd);
        /// <summary>
        /// Unlike the other members, Close checks its HRESULT, so a failure reported when recording
        /// finishes surfaces here as an exception.
        /// </summary>
        void Close();
        /// <summary>
        /// Slot 10, the first member beyond the simplified sink. The point is passed by value,
        /// whereas the Bezier and arc forms pass their segment by pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddLine(D2D_POINT_2F point);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddBezier(ref D2D1_BEZIER_SEGMENT bezier);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddQuadraticBezier(ref D2D1_QUADRATIC_BEZIER_SEGMENT bezier);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddQuadraticBeziers([In, MarshalAs(UnmanagedType.LPArray)] D2D1_QUADRATIC_BEZIER_SEGMENT[] beziers, uint beziersCount);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddArc(ref D2D1_ARC_SEGMENT arc);
    }
}
