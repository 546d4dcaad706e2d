/*
 * Declares COM interop interfaces that let managed code call Direct2D geometries, solid colour
 * brushes, stroke styles, sprite batches, effect transforms, transform graphs and geometry or
 * tessellation sinks through their native vtables. Each is a ComImport interface over IUnknown, so
 * the runtime picks the native function by the position of the method in the declaration, not by
 * its name. For that reason, interfaces whose native counterparts derive from other Direct2D
 * interfaces repeat the inherited methods first. Geometry operations such as Simplify, Outline,
 * Widen and CombineWithGeometry stream their results into an ID2D1SimplifiedGeometrySink, and
 * Tessellate streams triangles into an ID2D1TessellationSink. Transform and sprite methods move
 * rectangles, colours and matrices across the boundary as marshalled arrays.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Holds only the resource slot that every Direct2D resource starts with; PreserveSig makes the
    /// runtime call it as declared, with no HRESULT check, since the native method returns nothing.
    /// </summary>
    [Guid("2cd90691-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1Resource
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
    }
    #region ID2D1RoundedRectangleGeometry

    /// <summary>
    /// Slot order is GetFactory, then the geometry methods, then GetRoundedRect last; inserting,
    /// removing or reordering any member shifts every later slot and makes calls reach the wrong
    /// native function.
    /// </summary>
    [Guid("2cd906a3-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1RoundedRectangleGeometry
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        /// <summary>
        /// The transform goes by reference, so the native side receives a pointer to the caller's
        /// matrix; because there is no PreserveSig, a failing HRESULT is raised as an exception
        /// instead of being returned.
        /// </summary>
        void GetBounds(ref D2D_MATRIX_3X2_F worldTransform, out D2D_RECT_F bounds);
        /// <summary>
        /// The bounds take the stroke into account, so they come out larger than GetBounds by up to
        /// the stroke width; a null strokeStyle is marshalled as a null interface pointer.
        /// </summary>
        void GetWidenedBounds(
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out D2D_RECT_F bounds
        );
        /// <summary>
        /// Under default marshalling an out Boolean maps to a four-byte Win32 BOOL, which matches
        /// the native result type.
        /// </summary>
        void StrokeContainsPoint(
            D2D_POINT_2F point,
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out Boolean contains
        );
        /// <summary>
        /// Tests the interior of the geometry rather than its outline, after applying
        /// worldTransform and flattening curves to within flatteningTolerance.
        /// </summary>
        void FillContainsPoint(
            D2D_POINT_2F point,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out Boolean contains
        );
        /// <summary>
        /// The other geometry is transformed by inputGeometryTransform before the comparison, and
        /// the relation it has to this geometry is written to relation.
        /// </summary>
        void CompareWithGeometry(
            ID2D1Geometry inputGeometry,
            ref D2D_MATRIX_3X2_F inputGeometryTransform,
            float flatteningTolerance,
            out D2D1_GEOMETRY_RELATION relation
        );
        /// <summary>
        /// The output arrives as calls on geometrySink: BeginFigure, AddLines or AddBeziers, then
        /// EndFigure for each figure.
        /// </summary>
        void Simplify(
            D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        /// <summary>
        /// The triangles reach the caller through AddTriangles calls on tessellationSink, not
        /// through a return value.
        /// </summary>
        void Tessellate(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1TessellationSink tessellationSink
        );
        /// <summary>
        /// Applies combineMode to this geometry and the transformed inputGeometry, and writes the
        /// result as figures into geometrySink.
        /// </summary>
        void CombineWithGeometry(
            ID2D1Geometry inputGeometry,
            D2D1_COMBINE_MODE combineMode,
            ref D2D_MATRIX_3X2_F inputGeometryTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        void Outline(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        /// <summary>
        /// The area comes out in the coordinate space that worldTransform produces, so scaling by 2
        /// on both axes makes the reported area four times larger.
        /// </summary>
        void ComputeArea(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out float area
        );
        void ComputeLength(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out float length
        );
        /// <summary>
        /// Walks length units along the flattened outline and reports the position reached there
        /// together with the unit tangent at that point.
        /// </summary>
        void ComputePointAtLength(
            float length,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out D2D_POINT_2F point,
            out D2D_POINT_2F unitTangentVector
        );
        /// <summary>
        /// Turns the stroke of this geometry into a fillable outline and writes it into
        /// geometrySink.
        /// </summary>
        void Widen(
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink

        );
        /// <summary>
        /// The only member specific to rounded rectangles, so it takes the last slot after all the
        /// shared geometry slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetRoundedRect(out D2D1_ROUNDED_RECT roundedRect);
    }


    #endregion
    #region ID2D1SimplifiedGeometrySink

    /// <summary>
    /// Receives figures one at a time, in order: SetFillMode and SetSegmentFlags, then BeginFigure,
    /// one or more AddLines or AddBeziers, EndFigure, and finally Close.
    /// </summary>
    [Guid("2cd9069e-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1SimplifiedGeometrySink
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetFillMode(D2D1_FILL_MODE fillMode);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetSegmentFlags(D2D1_PATH_SEGMENT vertexFlags);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void BeginFigure(D2D_POINT_2F startPoint, D2D1_FIGURE_BEGIN figureBegin);
        /// <summary>
        /// SizeParamIndex = 1 points the marshaller at pointsCount for the array length, so a
        /// three-point array goes with pointsCount 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddLines(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
            D2D_POINT_2F[] points,
            UInt32 pointsCount
        );
        /// <summary>
        /// As with AddLines, beziersCount gives the number of segments the marshaller copies from
        /// beziers.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddBeziers(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
            D2D1_BEZIER_SEGMENT[] beziers,
            UInt32 beziersCount
        );
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void EndFigure(D2D1_FIGURE_END figureEnd);
        /// <summary>
        /// Has no PreserveSig, so a failing HRESULT from closing the sink surfaces as an exception.
        /// </summary>
        void Close();
    }
    #endregion
    #region ID2D1SolidColorBrush
    /// <summary>
    /// Slot order is the resource method, then the four brush methods (SetOpacity, SetTransform,
    /// GetOpacity, GetTransform), then SetColor and GetColor.
    /// </summary>
    [Guid("2cd906a9-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1SolidColorBrush
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetOpacity(float opacity);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetTransform(ref D2D_MATRIX_3X2_F transform);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        float GetOpacity();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetTransform(out D2D_MATRIX_3X2_F transform);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetColor(ref D2D_COLOR_F color);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D_COLOR_F GetColor();
    }
    #endregion
    #region ID2D1SourceTransform
    /// <summary>
    /// Slot order follows the native chain: the transform node's input count, the three rectangle
    /// mapping methods, then SetRenderInfo and Draw.
    /// </summary>
    [Guid("db1800dd-0c34-4cf9-be90-31cc0a5653e1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1SourceTransform
    {
        /// <summary>
        /// A property getter takes a single vtable slot, and PreserveSig returns the count directly
        /// instead of through an HRESULT.
        /// </summary>
        UInt32 InputCount { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// The input rect array is marshalled as an output buffer, so rects written into it are
        /// copied back to the caller.
        /// </summary>
        void MapOutputRectToInputRects(RECT outputRect, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] RECT[] inputRects, UInt32 inputRectsCount);
        /// <summary>
        /// Neither array has SizeParamIndex, so the marshaller copies each whole managed array,
        /// while inputRectCount tells the native side how many entries to read from each.
        /// </summary>
        void MapInputRectsToOutputRect(
            [In, MarshalAs(UnmanagedType.LPArray)] RECT[] inputRects,
            [In, MarshalAs(UnmanagedType.LPArray)] RECT[] inputOpaqueSubRects,
            UInt32 inputRectCount,
            out RECT outputRect,
            out RECT outputOpaqueSubRect
        );
        /// <summary>
        /// Maps a changed area of the input at inputIndex to the area of the output that becomes
        /// stale because of it.
        /// </summary>
        void MapInvalidRect(
            UInt32 inputIndex,
            RECT invalidInputRect,
            out RECT invalidOutputRect
        );

        void SetRenderInfo(ID2D1RenderInfo renderInfo);

        /// <summary>
        /// Renders drawRect of the output into target, placing it at targetOrigin.
        /// </summary>
        void Draw(ID2D1Bitmap1 target, RECT drawRect, D2D_POINT_2U targetOrigin);

    }
    #endregion
    #region ID2D1SpriteBatch
    /// <summary>
    /// Slot order is the resource method followed by the sprite batch methods.
    /// </summary>
    [Guid("4dc583bf-3a10-438a-8722-e9765224f1f1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1SpriteBatch
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        /// <summary>
        /// Each stride is the byte distance between consecutive elements of its array, for example
        /// Marshal.SizeOf of the element type for a tightly packed array.
        /// </summary>
        void AddSprites(
            UInt32 spriteCount,
            [MarshalAs(UnmanagedType.LPArray)] D2D_RECT_F[] destinationRectangles,
            [MarshalAs(UnmanagedType.LPArray)] D2D_RECT_U[] sourceRectangles,
            [MarshalAs(UnmanagedType.LPArray)] D2D_COLOR_F[] colors,
            [MarshalAs(UnmanagedType.LPArray)] D2D_MATRIX_3X2_F[] transforms,
            UInt32 destinationRectanglesStride,
            UInt32 sourceRectanglesStride,
            UInt32 colorsStride,
            UInt32 transformsStride
        );
        /// <summary>
        /// Overwrites spriteCount existing sprites starting at startIndex instead of appending, and
        /// the strides work as they do in AddSprites.
        /// </summary>
        void SetSprites(
            UInt32 startIndex,
            UInt32 spriteCount,
            [MarshalAs(UnmanagedType.LPArray)] D2D_RECT_F[] destinationRectangles,
            [MarshalAs(UnmanagedType.LPArray)] D2D_RECT_U[] sourceRectangles,
            [MarshalAs(UnmanagedType.LPArray)] D2D_COLOR_F[] colors,
            [MarshalAs(UnmanagedType.LPArray)] D2D_MATRIX_3X2_F[] transforms,
            UInt32 destinationRectanglesStride,
            UInt32 sourceRectanglesStride,
            UInt32 colorsStride,
            UInt32 transformsStride
        );
        /// <summary>
        /// Arrays are marshalled as output buffers, so values written by native code are returned in
        /// them.
        /// </summary>
        void GetSprites(
            UInt32 startIndex,
            UInt32 spriteCount,
            [Out, MarshalAs(UnmanagedType.LPArray)] D2D_RECT_F[] destinationRectangles,
            [Out, MarshalAs(UnmanagedType.LPArray)] D2D_RECT_U[] sourceRectangles,
            [Out, MarshalAs(UnmanagedType.LPArray)] D2D_COLOR_F[] colors,
            [Out, MarshalAs(UnmanagedType.LPArray)] D2D_MATRIX_3X2_F[] transforms
        );
        /// <summary>
        /// Returns the count directly under PreserveSig, which makes it the bound for startIndex
        /// plus spriteCount in SetSprites and GetSprites.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        UInt32 GetSpriteCount();
        void Clear();
    }
    #endregion
    #region ID2D1StrokeStyle
    /// <summary>
    /// Apart from GetFactory, every slot is a getter that reads a property fixed when the stroke
    /// style was created.
    /// </summary>
    [Guid("2cd9069d-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1StrokeStyle
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_CAP_STYLE GetStartCap();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_CAP_STYLE GetEndCap();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_CAP_STYLE GetDashCap();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        float GetMiterLimit();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_LINE_JOIN GetLineJoin();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        float GetDashOffset();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        D2D1_DASH_STYLE GetDashStyle();
        /// <summary>
        /// Call this first and size the array for GetDashes from it: a count of 4 means passing a
        /// new float[4] and 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        UInt32 GetDashesCount();
        /// <summary>
        /// SizeParamIndex = 1 links the array length to dashesCount, and [Out] copies the values
        /// the native side writes back into the caller's array.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetDashes(
            [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] float[] dashes,
            UInt32 dashesCount
        );
    }
    #endregion
    #region ID2D1TessellationSink
    /// <summary>
    /// The receiving side of Tessellate: triangles arrive in batches through AddTriangles, and
    /// Close ends the stream.
    /// </summary>
    [Guid("2cd906c1-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1TessellationSink
    {
        /// <summary>
        /// trianglesCount gives the number of entries the marshaller copies from triangles.
        /// </summary>
        void AddTriangles(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] D2D1_TRIANGLE[] triangles,
            UInt32 trianglesCount);
        void Close();
    }
    #endregion ID2D1TessellationSink
    #region ID2D1Transform
    /// <summary>
    /// Repeats the transform node's InputCount slot before the three mapping methods, matching the
    /// native inheritance order.
    /// </summary>
    [Guid("ef1a287d-342a-4f76-8fdb-da0d6ea9f92b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1Transform
    {
        UInt32 InputCount { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

        /// <summary>
        /// SizeParamIndex = 2 refers to inputRectsCount, the third parameter, counted from zero.
        /// </summary>
        void MapOutputRectToInputRects(RECT outputRect, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] RECT[] inputRects, UInt32 inputRectsCount);
        void MapInputRectsToOutputRect(
            [In, MarshalAs(UnmanagedType.LPArray)] RECT[] inputRects,
            [In, MarshalAs(UnmanagedType.LPArray)] RECT[] inputOpaqueSubRects,
            UInt32 inputRectCount,
            out RECT outputRect,
            out RECT outputOpaqueSubRect
        );
        void MapInvalidRect(
            UInt32 inputIndex,
            RECT invalidInputRect,
            out RECT invalidOutputRect
        );

    }
    #endregion ID2D1Transform
    #region ID2D1TransformGraph
    /// <summary>
    /// Builds the graph behind an effect: nodes are added, linked to each other and to the effect's
    /// inputs, and one node is chosen as the output.
    /// </summary>
    [Guid("13d29038-c3e6-4034-9081-13b53a417992"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1TransformGraph
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        UInt32 GetInputCount();

        /// <summary>
        /// Takes a raw pointer, so the runtime neither marshals nor reference-counts it, and the
        /// caller has to pass a native interface pointer.
        /// </summary>
        void SetSingleTransformNode(IntPtr node);
        /// <summary>
        /// Unlike SetSingleTransformNode, the node here is marshalled as an interface, so a managed
        /// RCW can be passed.
        /// </summary>
        void AddNode(ID2D1TransformNode node);
        void RemoveNode(ID2D1TransformNode node);

        void SetOutputNode(ID2D1TransformNode node);

        /// <summary>
        /// Links the output of fromNode to input toNodeIndex of toNode; both nodes are raw pointers
        /// with no marshalling.
        /// </summary>
        void ConnectNode(
            IntPtr fromNode,
            IntPtr toNode,
            UInt32 toNodeIndex
        );
        /// <summary>
        /// Feeds effect input toEffectInputIndex into input toNodeInputIndex of node.
        /// </summary>
        void ConnectToEffectInput(
            UInt32 toEffectInputIndex,
            IntPtr node,
            UInt32 toNodeInputIndex
        );
        void Clear();
        /// <summary>
        /// Makes the graph pass the effect input at effectInputIndex straight through to the
        /// output.
        /// </summary>
        void SetPassthroughGraph(
            UInt32 effectInputIndex
        );
    }
    /// <summary>
    /// Declares only the input count slot, which the transform interfaces above also repeat first.
    /// </summary>
    [Guid("b2efe1e7-729f-4102-949f-505fa21bf666"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1TransformNode
    {
        UInt32 InputCount { [MethodImpl(MethodImplOptions.PreserveSig)] get; }

    }
    #endregion ID2D1TransformGraph
    #region ID2D1TransformedGeometry
    /// <summary>
    /// Slot order is the resource method, then the geometry methods in the same order as the
    /// rounded rectangle geometry, then GetSourceGeometry and GetTransform.
    /// </summary>
    [Guid("2cd906bb-12e2-11dc-9fed-001143a055f9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    [CLSCompliant(false)]
    public interface ID2D1TransformedGeometry
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetFactory(out ID2D1Factory factory);
        void GetBounds(ref D2D_MATRIX_3X2_F worldTransform, out D2D_RECT_F bounds);
        void GetWidenedBounds(
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out D2D_RECT_F bounds
        );
        void StrokeContainsPoint(
            D2D_POINT_2F point,
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out Boolean contains
        );
        void FillContainsPoint(
            D2D_POINT_2F point,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out Boolean contains
        );
        void CompareWithGeometry(
            ID2D1Geometry inputGeometry,
            ref D2D_MATRIX_3X2_F inputGeometryTransform,
            float flatteningTolerance,
            out D2D1_GEOMETRY_RELATION relation
        );
        void Simplify(
            D2D1_GEOMETRY_SIMPLIFICATION_OPTION simplificationOption,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        void Tessellate(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1TessellationSink tessellationSink
        );
        void CombineWithGeometry(
            ID2D1Geometry inputGeometry,
            D2D1_COMBINE_MODE combineMode,
            ref D2D_MATRIX_3X2_F inputGeometryTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        void Outline(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink
        );
        void ComputeArea(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out float area
        );
        void ComputeLength(
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out float length
        );
        void ComputePointAtLength(
            float length,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            out D2D_POINT_2F point,
            out D2D_POINT_2F unitTangentVector
        );
        void Widen(
            float strokeWidth,
            ID2D1StrokeStyle strokeStyle,
            ref D2D_MATRIX_3X2_F worldTransform,
            float flatteningTolerance,
            ID2D1SimplifiedGeometrySink geometrySink

        );
        /// <summary>
        /// Returns the geometry this one wraps, which GetTransform's matrix is applied to.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetSourceGeometry(out ID2D1Geometry sourceGeometry);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetTransform(out D2D_MATRIX_3X2_F transform);
    }
    #endregion
}
