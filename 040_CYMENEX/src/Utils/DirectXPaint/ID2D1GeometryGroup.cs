/*
 * Binds to a Direct2D geometry group, a geometry made of several source geometries under one fill
 * mode and created by a factory's CreateGeometryGroup. It repeats the fourteen common geometry
 * members at slots 3 to 16, then adds three queries at slots 17 to 19. Reading the sources takes
 * two calls in order: GetSourceGeometryCount to size an array, then GetSourceGeometries to fill
 * it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Interface id that the runtime passes to QueryInterface when a group wrapper is cast to this
    /// type.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("2cd906a6-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1GeometryGroup
    {
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        void GetBounds([In] ref D2D_MATRIX_3X2_F worldTransform, [Out] out D2D_RECT_F bounds);
        void GetWidenedBounds([In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out D2D_RECT_F bounds);
        void StrokeContainsPoint([In] D2D_POINT_2F point, [In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out bool contains);
        void FillContainsPoint([In] D2D_POINT_2F point, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out bool contains);
        void CompareWithGeometry([In] ID2D1Geometry inputGeometry, [In] ref D2D_MATRIX_3X2_F inputGeometryTransform, [In] float flatteningTolerance, [Out] out D2D1_GEOMETRY_RELATION relation);
        void Simplify([In] D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        void Tessellate([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1TessellationSink tessellationSink);
        void CombineWithGeometry([In] ID2D1Geometry inputGeometry, [In] D2D1_COMBINE_MODE combineMode, [In] ref D2D_MATRIX_3X2_F inputGeometryTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        void Outline([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        void ComputeArea([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out float area);
        void ComputeLength([In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out float length);
        void ComputePointAtLength([In] float length, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [Out] out D2D_POINT_2F point, [Out] out D2D_POINT_2F unitTangentVector);
        void Widen([In] float strokeWidth, [In] ID2D1StrokeStyle strokeStyle, [In] ref D2D_MATRIX_3X2_F worldTransform, [In] float flatteningTolerance, [In] ID2D1SimplifiedGeometrySink geometrySink);
        /// <summary>
        /// Slot 17; returns the fill mode directly instead of through an HRESULT and an out
        /// parameter.
        /// </summary>
        [PreserveSig]
        D2D1_FILL_MODE GetFillMode();
        /// <summary>
        /// Slot 18; the count is returned directly and is the size to allocate before calling
        /// GetSourceGeometries.
        /// </summary>
        [PreserveSig]
        uint GetSourceGeometryCount();
        /// <summary>
        /// Fills the caller's array with up to geometriesCount wrappers. For example, a group built
        /// from three geometries reports 3, so a three-element array with a count of 3 receives all
        /// of them; the count must not exceed the array length.
        /// </summary>
        [PreserveSig]
        void GetSourceGeometries([Out, MarshalAs(UnmanagedType.LPArray)] ID2D1Geometry[] geometries, uint geometriesCount);
    }
}
