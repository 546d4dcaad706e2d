/*
 * Declares the Direct2D geometry for a single axis-aligned rectangle. The shared geometry
 * operations come first, in the same slot order as in the path geometry, so the same bounds,
 * hit-test, combine and measurement calls apply. GetRect at the end returns the rectangle the
 * geometry holds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("2cd906a2-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1RectangleGeometry
    {
        [PreserveSig]
        void GetFactory(out ID2D1Factory factory);
        /// <summary>
        /// Bounds stay axis-aligned under the transform, so a 10 by 10 square rotated 45 degrees
        /// reports bounds about 14.14 wide.
        /// </summary>
        void GetBounds(ref D2D_MATRIX_3X2_F worldTransform, out D2D_RECT_F bounds);
        void GetWidenedBounds(float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out D2D_RECT_F bounds);
        void StrokeContainsPoint(D2D_POINT_2F point, float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out bool contains);
        void FillContainsPoint(D2D_POINT_2F point, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out bool contains);
        void CompareWithGeometry(ID2D1Geometry inputGeometry, ref D2D_MATRIX_3X2_F inputGeometryTransform, float flatteningTolerance, out D2D1_GEOMETRY_RELATION relation);
        /// <summary>
        /// Simplify, Outline, Widen and CombineWithGeometry write their results into the supplied
        /// sink rather than returning a new geometry.
        /// </summary>
        void Simplify(D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        void Tessellate(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1TessellationSink tessellationSink);
        /// <summary>
        /// inputGeometryTransform is applied to inputGeometry before it is combined with this
        /// rectangle using the chosen combine mode.
        /// </summary>
        void CombineWithGeometry(ID2D1Geometry inputGeometry, D2D1_COMBINE_MODE combineMode, ref D2D_MATRIX_3X2_F inputGeometryTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        void Outline(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        /// <summary>
        /// Under an identity transform, a 10 by 20 rectangle gives an area of 200 and a length (its
        /// perimeter) of 60.
        /// </summary>
        void ComputeArea(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out float area);
        void ComputeLength(ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out float length);
        void ComputePointAtLength(float length, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, out D2D_POINT_2F point, out D2D_POINT_2F unitTangentVector);
        void Widen(float strokeWidth, ID2D1StrokeStyle strokeStyle, ref D2D_MATRIX_3X2_F worldTransform, float flatteningTolerance, ID2D1SimplifiedGeometrySink geometrySink);
        /// <summary>
        /// GetRect uses PreserveSig because the native call returns nothing, and the rectangle
        /// comes back through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetRect(out D2D_RECT_F rect);
    }
}
