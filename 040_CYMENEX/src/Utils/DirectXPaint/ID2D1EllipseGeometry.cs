/*
 * Declares the managed view of a Direct2D ellipse geometry, so a wrapper returned by a factory's
 * CreateEllipseGeometry can be called directly. COM interop does not lay out inherited interface
 * slots. The fourteen common geometry members are therefore redeclared here, in the same order as
 * ID2D1Geometry, before the ellipse-specific GetEllipse. The marshaler binds each member to a
 * native vtable slot by its position alone.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// The Guid is the interface id passed to QueryInterface when a wrapper is cast to this type.
    /// InterfaceIsIUnknown means slots 0 to 2 belong to QueryInterface, AddRef and Release, so
    /// GetFactory lands in slot 3.
    /// </summary>
    [CLSCompliant(false), ComImport, Guid("2cd906a4-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1EllipseGeometry
    {
        /// <summary>
        /// PreserveSig keeps the native signature as written, so no HRESULT is checked and no
        /// exception is raised for this call.
        /// </summary>
        [PreserveSig]
        void GetFactory([Out] out ID2D1Factory factory);
        /// <summary>
        /// Without PreserveSig, a failing HRESULT is turned into an exception. The ref transform is
        /// passed as a pointer to the caller's matrix.
        /// </summary>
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
        /// Counting from GetFactory at slot 3, this is slot 17. Inserting or reordering any member
        /// above it would send calls to the wrong native method.
        /// </summary>
        [PreserveSig]
        void GetEllipse([Out] out D2D1_ELLIPSE ellipse);
    }
}
