/*
 * Declares the generic Direct2D geometry interface, used wherever a geometry of any concrete kind
 * is passed in, such as the input to comparisons, combinations and geometry groups. The members
 * occupy slots 3 to 16 in order: GetFactory from the resource base, then the bounds, hit-testing,
 * comparison, sink-output and measurement methods. Concrete geometry interfaces repeat this block
 * at the same slots before adding their own members.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Interface id that the runtime passes to QueryInterface when any geometry wrapper is cast to
    /// this general type.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("2cd906a1-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1Geometry
    {
        /// <summary>
        /// The native method returns nothing, so PreserveSig passes the call through without
        /// HRESULT handling.
        /// </summary>
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        void GetBounds([In] ref D2D_MATRIX_3X2_F worldTransform, [Out] out D2D_RECT_F bounds);
        void GetWidenedBounds([In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out D2D_RECT_F bounds);
        /// <summary>
        /// contains uses default bool marshaling, a 4-byte Win32 BOOL, which matches the native
        /// result. flatteningTolerance sets how closely curves are approximated by straight
        /// segments.
        /// </summary>
        void StrokeContainsPoint([In] D2D_POINT_2F point, [In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out bool contains);
        void FillContainsPoint([In] D2D_POINT_2F point, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out bool contains);
        void CompareWithGeometry([In] ID2D1Geometry inputGeometry, [In] ref D2D_MATRIX_3X2_F inputGeometryTransform, [In] float flatteningTolerance, [Out] out D2D1_GEOMETRY_RELATION relation);
        /// <summary>
        /// Like CombineWithGeometry, Outline and Widen, this returns no value: the resulting
        /// figures are written into the supplied sink, which the caller then reads.
        /// </summary>
        void Simplify([In] D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        void Tessellate([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1TessellationSink tessellationSink);
        void CombineWithGeometry([In] ID2D1Geometry inputGeometry, [In] D2D1_COMBINE_MODE combineMode, [In] ref D2D_MATRIX_3X2_F inputGeometryTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        void Outline([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        /// <summary>
        /// The area is measured after worldTransform is applied, so an identity matrix gives the
        /// geometry's own area.
        /// </summary>
        void ComputeArea([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out float area);
        void ComputeLength([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out float length);
        void ComputePointAtLength([In] float length, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out D2D_POINT_2F point, [Out] out D2D_POINT_2F unitTangentVector);
        void Widen([In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
    }
}
