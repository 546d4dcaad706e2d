/*
 * Builds a tree of rendering layout data for the drawing objects nested inside a canvas or group
 * shape. A caller starts at one of the two public CreateLayout methods, which push this level's
 * transform, parent group, bounds, fill and a fresh GroupShapeLayoutInfo onto parallel stacks.
 * Each child is then dispatched through Accept to a Visit overload, which reads the stack tops and
 * adds its ShapeLayoutInfo to the current group. Nested groups recurse through the same
 * CreateLayout, and every push is matched by a pop before the built layout is returned. A second
 * visitor class supplies the group transform and collects the path entries used to size gradient
 * and picture group fills.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data.Xml;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.DrawingML;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Layout.Engine;
using CYMENEX.Office.Localization;
using CYMENEX.Office.Model;
using CYMENEX.Office.Fields;
using CYMENEX.Office.Model.Internal;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using EditorUnitConverter = CYMENEX.IxriVik.Utils.EditorUnitConverter;
using SysPoint = System.Drawing.Point;
using SysMatrix = CYMENEX.Drawing.DXMatrix;

namespace CYMENEX.IxriVik.Painters {
    /// <summary>
    /// Every Current* property peeks a stack, and Stack.Peek throws on an empty stack, so the Visit
    /// methods only work while a CreateLayout call has its state pushed.
    /// </summary>
    class InnerDrawingObjectsGroupRenderWalker : IDrawingObjectVisitor {
        readonly bool feedbackMode;
        readonly GroupShapeBoundsCalculator groupShapeBoundsCalculator;
        /// <summary>
        /// A null entry means no transform at this level. The canvas layout always pushes null.
        /// </summary>
        readonly Stack<SysMatrix> transforms = new Stack<SysMatrix>();
        /// <summary>
        /// Empty while the direct children of a canvas are walked. GetBounds relies on that to pick
        /// canvas-relative bounds instead of group-relative ones.
        /// </summary>
        readonly Stack<ModelGroupBase> parentGroup = new Stack<ModelGroupBase>();
        readonly Stack<Rectangle> parentBounds = new Stack<Rectangle>();
        /// <summary>
        /// Lazily built brushes for group fills. The outermost group pushes a placeholder with a
        /// null initializer, so the top entry always resolves to some value, possibly null.
        /// </summary>
        readonly Stack<LazyGroupBrush> fills = new Stack<LazyGroupBrush>();
        readonly Stack<GroupShapeLayoutInfo> innerDrawingsLayoutInfos = new Stack<GroupShapeLayoutInfo>();
        /// <summary>
        /// Set only by the canvas CreateLayout. GetBounds reads it when no parent group is on the
        /// stack.
        /// </summary>
        Rectangle canvasBounds;

        public InnerDrawingObjectsGroupRenderWalker(bool feedbackMode) {
            this.feedbackMode = feedbackMode;
            groupShapeBoundsCalculator = new GroupShapeBoundsCalculator();
        }

        SysMatrix CurrentTransform { get { return transforms.Peek(); } }
        ModelGroupBase CurrentParentGroup { get { return parentGroup.Peek(); } }
        Rectangle CurrentParentBounds { get { return parentBounds.Peek(); } }
        DXBrush CurrentFill { get { return fills.Peek().Value; } }
        GroupShapeLayoutInfo CurrentGroupShapeLayoutInfo { get { return innerDrawingsLayoutInfos.Peek(); } }

        public void Visit(ModelShape shape) {
            DocumentModel documentModel = shape.PieceTable.DocumentModel;
            DocumentModelUnitToLayoutUnitConverter converter = shape.PieceTable.DocumentModel.ToDocumentLayoutUnitConverter;
            Rectangle bounds = GetBounds(shape, shape.PieceTable);
            // A shape is skipped only when both dimensions are zero. A 0 by 40 line still gets
            // laid out.
            if (bounds.Width == 0 && bounds.Height == 0)
                return;
            ShapeProperties shapeProperties = shape.ShapeProperties;
            ShapeLayoutInfo shapeLayoutInfo = ShapeLayoutInfoFactory.GetShapeLayoutInfo(shape);
            RichEditTextRectanglePathInfo textPathInfo = null;
            if (shape.TextBox != null) {
                Rectangle textboxBounds = shape.CalculateTextBounds(bounds);
                bool autoSize = shape.BodyProperties.AutoFit.Type == DrawingTextAutoFitType.AutoSize;
                ImageBasedViewInfo viewInfo = shape.TextBox.ViewInfo;
                if (autoSize && viewInfo != null) {
                    // Shifts auto-sized text by a share of the unused height. For example, a
                    // 1000-unit textbox with 600-unit content and a coefficient of 0.5 moves the
                    // text down 200 units.
                    int heightToAdd = (int)((textboxBounds.Height - viewInfo.Bounds.Height) * shape.RelativeVerticalCoefficient);
                    textboxBounds.Offset(0, heightToAdd);
                }
                IPlatformPath textPath = Office.Services.PlatformShapeRenderDependencies.Instance.Path.CreatePath(CrossPlatformFillMode.Winding);
                // The image is produced lazily. Auto-size re-renders the content at textbox size
                // through GetTextContentImage, while otherwise the cached view-info image is used
                // as is.
                textPathInfo = new RichEditTextRectanglePathInfo(textPath, () => autoSize ? GetTextContentImage(shape, textboxBounds) : viewInfo.Image, textboxBounds);
            }
            // Geometry is calculated in model units, so the layout-unit size is converted back
            // before the call.
            var geometry = shape.GetCalculatedGeometry(converter.ToModelUnits(bounds.Size));
            FillShapeLayoutInfo(shapeLayoutInfo, shapeProperties, shape.ShapeStyle, geometry, bounds, CurrentTransform, textPathInfo);
            // This runs after FillShapeLayoutInfo because it needs the ShapeTransform that call
            // assigns. The false argument means no backward rotation is applied for enclosing
            // groups.
            if (textPathInfo != null)
                textPathInfo.TextTransform = CreateSpecificTextTransform(shape, shapeLayoutInfo.ShapeTransform, bounds, false);
            CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(shapeLayoutInfo);
        }

        /// <summary>
        /// Renders the text box's view-info image into a bitmap sized to the textbox bounds
        /// converted from layout units to pixels, anchored at the origin.
        /// </summary>
        DXImage GetTextContentImage(ModelShape shape, Rectangle textboxBounds) {
            ImageBasedViewInfo viewInfo = shape.TextBox.ViewInfo;
            DocumentModel documentModel = shape.PieceTable.DocumentModel;
            DocumentLayoutUnitConverter converter = documentModel.LayoutUnitConverter;

            int targetWidthInPixels = converter.LayoutUnitsToPixels(textboxBounds.Width);
            int targetHeightInPixels = converter.LayoutUnitsToPixels(textboxBounds.Height);
            Size targetImageSize = new Size(targetWidthInPixels, targetHeightInPixels);
            Point targetImageOffset = new Point(0, 0);

            return Office.Services.PlatformShapeRenderDependencies.Instance.ShapeRender.DrawShapeImage(viewInfo.Image, targetImageSize, targetImageOffset, converter);
        }

        /// <summary>
        /// Follows the same path as shapes, but with no text path and a layout info from the static
        /// factory instead of ShapeLayoutInfoFactory.
        /// </summary>
        public void Visit(ModelConnector connector) {
            Rectangle bounds = GetBounds(connector, connector.PieceTable);
            if (bounds.Width == 0 && bounds.Height == 0)
                return;
            ShapeProperties shapeProperties = connector.ShapeProperties;
            ShapeLayoutInfo shapeLayoutInfo = ShapeLayoutInfo.GetShapeLayoutInfo(true, true);
            DocumentModel documentModel = connector.PieceTable.DocumentModel;
            DocumentModelUnitToLayoutUnitConverter converter = documentModel.ToDocumentLayoutUnitConverter;
            var geometry = connector.GetCalculatedGeometry(converter.ToModelUnits(bounds.Size));
            FillShapeLayoutInfo(shapeLayoutInfo, shapeProperties, connector.ShapeStyle, geometry, bounds, CurrentTransform, null);
            CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(shapeLayoutInfo);
        }

        /// <summary>
        /// Canvases, graphic frames, locked canvases and watermarks inside a group add nothing to
        /// the layout.
        /// </summary>
        public void Visit(ModelCanvas canvas) {
        }

        public void Visit(ModelGraphicFrame frame) {
        }
        #region VisitGroup
        /// <summary>
        /// Bounds are taken relative to the current parent before recursing. CreateLayout then
        /// pushes this group as the new parent, and the finished sub-layout is added to the
        /// enclosing layout as a single entry.
        /// </summary>
        public void Visit(ModelGroup group) {
            Rectangle parentBounds = GetBounds(group, group.PieceTable);
            GroupShapeLayoutInfo groupLayoutInfo = CreateLayout(group, parentBounds, CurrentTransform);
            CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(groupLayoutInfo);
        }
        #endregion
        public void Visit(ModelLockedCanvas lockedCanvas) {
        }

        public void Visit(ModelPicture picture) {
            VisitPictureCore(picture);
        }

        public void Visit(EmbeddedObject embeddedObject) {
            VisitPictureCore(embeddedObject);
        }

        public void Visit(ModelWatermark watermark) {
        }

        public void Visit(ModelChart chart) {
            VisitPictureCore(chart);
        }

        /// <summary>
        /// Pictures, embedded objects and charts all come through here. Unlike shapes, they are
        /// skipped when either dimension is zero, so a 0 by 40 picture is dropped.
        /// </summary>
        void VisitPictureCore(ModelPicture picture) {
            Rectangle bounds = GetBounds(picture, picture.PieceTable);
            if (bounds.Width == 0 || bounds.Height == 0)
                return;
            ShapeLayoutInfo shapeLayoutInfo = RichEditShapesPainter.CreateLayout(picture, bounds, CurrentTransform);
            CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(shapeLayoutInfo);
        }

        /// <summary>
        /// With no enclosing group, bounds come from the canvas rectangle. Otherwise they are
        /// mapped from the top group's coordinate space into its laid-out bounds.
        /// </summary>
        Rectangle GetBounds(IDrawingObject drawingObject, PieceTable pieceTable) {
            if (parentGroup.Count == 0) {
                CanvasBoundsCalculator calculator = new CanvasBoundsCalculator();
                return calculator.GetBounds(drawingObject, pieceTable, canvasBounds);
            } else
                return groupShapeBoundsCalculator.GetBounds(drawingObject, CurrentParentGroup, CurrentParentBounds);
        }

        void FillShapeLayoutInfo(ShapeLayoutInfo shapeLayoutInfo, ShapeProperties shapeProperties, ShapeStyle shapeStyle, ModelShapeCustomGeometry geometry, Rectangle bounds, SysMatrix parentTransform, PathInfoBase textPathInfo) {
            IDocumentModel documentModel = shapeProperties.DocumentModel;
            // The size of one EMU expressed in layout units, passed on to the path calculation.
            float pixelModelUnits = documentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(documentModel.UnitConverter.EmuToModelUnitsF(1));
            List<IPlatformPath> graphicsPaths = ShapeRenderHelper.CalculateGraphicsPaths(geometry, bounds, pixelModelUnits);
            // The transform must be assigned before GetBrush, which receives it to orient the
            // fill.
            shapeLayoutInfo.ShapeTransform = ShapeRenderHelper.CreateShapeTransform(shapeProperties, bounds, parentTransform);
            IPlatformFill brush = GetBrush(shapeProperties, shapeStyle, graphicsPaths, shapeLayoutInfo.ShapeTransform);
            // Connection shapes get path info without the fill brush. Other shapes carry the brush
            // and its IsPermanent flag.
            if (shapeProperties.IsConnectionShape())
                shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculateConnectionShapePathsInfo(geometry, graphicsPaths, 1));
            else
                shapeLayoutInfo.Paths.AddRange(ShapeRenderHelper.CalculatePathsInfo(geometry, graphicsPaths, brush, brush.IsPermanent, 1));
            shapeLayoutInfo.PenInfo = ShapeRenderHelper.GetPenInfo(shapeProperties, shapeStyle, graphicsPaths);
            if (textPathInfo != null)
                shapeLayoutInfo.Paths.Add(textPathInfo);
            // Feedback rendering skips effects to keep the layout lighter.
            if (!feedbackMode)
                ShapeRenderHelper.ApplyEffects(shapeProperties, shapeStyle, shapeLayoutInfo);
        }
        /// <summary>
        /// A group-type fill reuses the nearest enclosing group brush. Reading CurrentFill triggers
        /// its lazy creation, and the clone keeps the shape's brush valid after the group's brush
        /// is disposed on pop. A null brush is wrapped when no ancestor has a concrete fill.
        /// </summary>
        IPlatformFill GetBrush(ShapeProperties shapeProperties, ShapeStyle shapeStyle, List<IPlatformPath> graphicsPaths, SysMatrix shapeTransform) {
            IDrawingFill fill = shapeProperties.Fill;
            if (fill != null && fill.FillType == DrawingFillType.Group) {
                DXBrush brush = CurrentFill != null ? CurrentFill.Clone() : null;
                return new BrushInfo(brush, true);
            } else
                return Office.Services.PlatformShapeRenderDependencies.Instance.Paint.GetBrush(shapeProperties, shapeStyle, graphicsPaths, shapeTransform, 1f);
        }

        SysMatrix CreateSpecificTextTransform(ModelShape shape, SysMatrix shapeTransform, Rectangle bounds, bool backwardRotation) {
            // Returns null, meaning no extra text transform, when the shape has no transform or
            // its text is kept upright.
            if (shapeTransform == null || shape.BodyProperties.UprightText)
                return null;
            SysMatrix result = RichEditShapesPainter.CreateSpecificTextTransform(shapeTransform, bounds, shape.ShapeProperties.Transform2D, backwardRotation);
            // Stack.ToArray yields the innermost group first, so corrections are applied from the
            // nearest group outward.
            ModelGroupBase[] groupsArray = parentGroup.ToArray();
            for (int i = 0; i < groupsArray.Length; i++) {
                ModelGroupBase groupShape = groupsArray[i];
                Transform2D transform = groupShape.GroupShapeProperties.Transform2D;
                // Only the XOR of the group's flips is passed, as a horizontal flip. A group with
                // both FlipH and FlipV set contributes no flip, since the two cancel into a
                // rotation.
                result = CreateSpecificTextTransformEx(result, bounds, 0f, transform.FlipH ^ transform.FlipV, false, backwardRotation);
                if (backwardRotation) {
                    // A vertical flip counts as an extra 180 degrees. For example, a 90-degree
                    // group with FlipV gives 270, and the text is rotated by -270 about the
                    // bounds' centre.
                    float angle = transform.GetRotationAngleInDegrees() % 360f;
                    if (transform.FlipV) {
                        angle += 180f;
                        angle %= 360f;
                    }
                    if (angle != 0f)
                        result.RotateAt(-angle, RectangleUtils.CenterPoint(bounds), DXMatrixOrder.Prepend);
                }
            }

            return result;
        }

        static SysMatrix CreateSpecificTextTransformEx(SysMatrix shapeTransform, Rectangle bounds, float angle, bool flipH, bool flipV, bool backwardRotation) {
            return ShapeRenderHelper.CreateSpecificTextTransform(shapeTransform, bounds, angle, flipH, flipV, backwardRotation);
        }

        /// <summary>
        /// Lays out a canvas. No parent group is pushed, so children are positioned against
        /// canvasBounds, and the transform stack gets null so children start untransformed.
        /// </summary>
        public GroupShapeLayoutInfo CreateLayout(ModelCanvas canvas, Rectangle parentBounds, SysMatrix parentTransform) {
            IEnumerable<IDrawingObject> innerDrawingObjects = canvas.Items;
            transforms.Push(null);
            innerDrawingsLayoutInfos.Push(new GroupShapeLayoutInfo(null));
            canvasBounds = parentBounds;
            var shape = CreateShape(canvas);
            // The background shape is added before the children, so it is first in the layout and
            // sits beneath them.
            ShapeLayoutInfo sharpInfo = RichEditShapesPainter.CreateLayout(shape, parentBounds, parentTransform);
            CurrentGroupShapeLayoutInfo.AddShapeLayoutInfo(sharpInfo);
            FillInnerDrawingsLayoutInfos(innerDrawingObjects);
            // Canvas effects run on the full layout after the children have been added, then the
            // pushed state is popped.
            ShapeEffectRenderingWalker walker = new ShapeEffectRenderingWalker(canvas.Whole.EffectProperties.Effects, canvas.PieceTable.DocumentModel, CurrentGroupShapeLayoutInfo);
            walker.ApplyEffects();
            transforms.Pop();
            GroupShapeLayoutInfo result = innerDrawingsLayoutInfos.Pop();
            return result;
        }

        /// <summary>
        /// Builds a throwaway round-rectangle shape that carries the canvas outline and background
        /// fill. Background effects are copied only when a real fill (not None) is present.
        /// </summary>
        internal ModelShape CreateShape(ModelCanvas canvas) {
            ModelShape shape = new ModelShape(canvas.PieceTable);
            ShapeProperties shapeProperties = shape.ShapeProperties;
            shapeProperties.ShapeType = ShapePreset.RoundRectangle;
            shapeProperties.Outline = canvas.Whole.Outline;
            IDrawingFill drawingFill = canvas.Background.Fill;
            if (drawingFill != null && drawingFill.FillType != DrawingFillType.None) {
                shapeProperties.SetDrawingFillCore(drawingFill);
                foreach (IDrawingEffect effect in canvas.Background.EffectProperties.Effects)
                    shapeProperties.EffectStyle.ContainerEffect.Effects.Add(effect);
            }
            return shape;
        }

        /// <summary>
        /// Pushes are undone in the finally-free sequence below, so an exception thrown while
        /// visiting children leaves the stacks unbalanced for later calls on this instance.
        /// </summary>
        public GroupShapeLayoutInfo CreateLayout(ModelGroupBase groupShape, Rectangle parentBounds, SysMatrix parentTransform) {
            IEnumerable<IDrawingObject> innerDrawingObjects = groupShape.Items;
            parentGroup.Push(groupShape);
            this.parentBounds.Push(parentBounds);
            SysMatrix transformOrNull = CreateGroupShapeTransform(CurrentParentGroup.GroupShapeProperties, CurrentParentBounds, parentTransform);
            // The layout info receives its own clone, so later changes to the stacked matrix do
            // not reach it.
            SysMatrix groupShapeTransform = transformOrNull != null ? transformOrNull : null;
            transforms.Push(groupShapeTransform);
            innerDrawingsLayoutInfos.Push(new GroupShapeLayoutInfo((groupShapeTransform != null) ? (DXMatrix)groupShapeTransform.Clone() : null));
            // Only the outermost group pushes the placeholder, and it is popped last after this
            // group's own fill.
            bool firstInStack = fills.Count == 0;
            if (firstInStack)
                fills.Push(new LazyGroupBrush(null));
            IDrawingFill groupFill = groupShape.GroupShapeProperties.Fill;
            // A Group-type fill pushes nothing, so children resolve CurrentFill to the nearest
            // ancestor's brush.
            bool pushedFill = groupFill != null && groupFill.FillType != DrawingFillType.Group;
            if (pushedFill) {
                // The origin is captured now because the brush initializer may run later, while a
                // nested group's bounds are on top of the stack.
                SysPoint origin = CurrentParentBounds.Location;
                LazyGroupBrush.Initializer initializer = delegate () {
                    return CreateGroupBrush(groupFill, groupShape, origin, groupShapeTransform);
                };
                fills.Push(new LazyGroupBrush(initializer));
            }
            FillInnerDrawingsLayoutInfos(innerDrawingObjects);
            // Effects must run before the pops, since ApplyGroupEffects reads the current group
            // and layout info.
            ApplyGroupEffects();
            parentGroup.Pop();
            this.parentBounds.Pop();
            transforms.Pop();
            if (pushedFill)
                PopFillWithDisposing();
            if (firstInStack)
                PopFillWithDisposing();
            // The layout info is popped last, after the fill brushes have been disposed.
            GroupShapeLayoutInfo result = innerDrawingsLayoutInfos.Pop();
            return result;
        }

        void ApplyGroupEffects() {
            // Skipped in feedback mode, or when the layout info is not marked for group effects.
            if (feedbackMode || !CurrentGroupShapeLayoutInfo.UseForGroupEffects)
                return;
            ShapeEffectRenderingWalker walker = new ShapeEffectRenderingWalker(CurrentParentGroup.GroupShapeProperties, CurrentGroupShapeLayoutInfo);
            walker.ApplyEffects();
        }

        void PopFillWithDisposing() {
            LazyGroupBrush fill = fills.Pop();
            fill.Dispose();
        }

        /// <summary>
        /// Only solid, gradient, pattern and picture fills produce a brush. Any other fill type
        /// yields null.
        /// </summary>
        DXBrush CreateGroupBrush(IDrawingFill fill, ModelGroupBase groupShape, SysPoint origin, SysMatrix transform) {
            switch (fill.FillType) {
                case DrawingFillType.Solid:
                case DrawingFillType.Gradient:
                case DrawingFillType.Pattern:
                case DrawingFillType.Picture:
                    return CreateGroupBrushCore(fill, groupShape, origin, transform);
            }
            return null;
        }

        DXBrush CreateGroupBrushCore(IDrawingFill fill, ModelGroupBase groupShape, SysPoint origin, SysMatrix transform) {
            List<IPlatformPath> boundsPaths = new List<IPlatformPath>();
            try {
                // Gradient and picture fills are sized against the group's content paths. If none
                // are found, no brush is made.
                if (UseGroupBounds(fill)) {
                    GroupFillEntriesCalculator calculator = new GroupFillEntriesCalculator();
                    List<IPlatformPath> entries = calculator.GetEntries(groupShape, origin);
                    if (entries.Count == 0)
                        return null;
                    boundsPaths.AddRange(entries);
                }
                GroupShapeFillRenderVisitor visitor = new GroupShapeFillRenderVisitor((ShapePreset)0, System.Drawing.Color.Empty, (DXBrush)null, boundsPaths, transform);
                // The fill dispatches to the matching visitor method, which builds the brush
                // exposed as Result.
                fill.Visit(visitor);
                return visitor.Result;
            }
            finally {
                // The bounds paths are needed only while the brush is built, so they are disposed
                // on every exit, including early returns and exceptions.
                if (boundsPaths.Count > 0) {
                    foreach (IPlatformPath path in boundsPaths)
                        path.Dispose();
                    boundsPaths.Clear();
                }
            }
        }

        void FillInnerDrawingsLayoutInfos(IEnumerable<IDrawingObject> drawingObjects) {
            foreach (IDrawingObject innerDrawingObject in drawingObjects) {
                // Double dispatch: Accept calls back the Visit overload that matches the object's
                // runtime type.
                innerDrawingObject.Accept(this);
            }
        }

        SysMatrix CreateGroupShapeTransform(GroupShapeProperties shapeProperties, Rectangle bounds, SysMatrix parentTransform) {
            return GroupFillEntriesCalculator.CreateGroupShapeTransform(shapeProperties, bounds, parentTransform);
        }

        bool UseGroupBounds(IDrawingFill fill) {
            // True only for gradient and picture fills, the two types whose brushes are sized to
            // the group's bounds paths.
            return fill.FillType == DrawingFillType.Gradient || fill.FillType == DrawingFillType.Picture;
        }
    }

    #region GroupFillEntriesCalculator
    /// <summary>
    /// Walks a group's items with stacks of transforms and origins to gather path entries into
    /// Result. Each GetEntries call starts a fresh list.
    /// </summary>
    class GroupFillEntriesCalculator : IDrawingObjectVisitor {
        readonly Stack<Matrix> groupTransforms;
        readonly Stack<SysPoint> origins;

        public GroupFillEntriesCalculator() {
            this.groupTransforms = new Stack<Matrix>();
            this.origins = new Stack<SysPoint>();
        }

        List<IPlatformPath> Result { get; set; }
        public List<IPlatformPath> GetEntries(ModelGroupBase groupShape, SysPoint origin) {
            Result = new List<IPlatformPath>();
            origins.Push(origin);
            // The walk starts with a null transform for the top group.
            CalculateBounds(groupShape, null);
            origins.Pop();
            return Result;
        }

        void CalculateBounds(ModelGroupBase groupShape, Matrix transform) {
            groupTransforms.Push(transform);
            foreach (IDrawingObject drawingObject in groupShape.Items)
                drawingObject.Accept(this);
            groupTransforms.Pop();
        }

        /// <summary>
        /// Clones the parent so the caller's matrix is not changed, then prepends the flip and
        /// rotation matrix. With no parent, the flip matrix alone is returned, and the result is
        /// null when both are null.
        /// </summary>
        public static SysMatrix CreateGroupShapeTransform(GroupShapeProperties shapeProperties, Rectangle bounds, SysMatrix parentTransform) {
            Transform2D transform = shapeProperties.Transform2D;
            SysMatrix result = parentTransform != null ? (SysMatrix)parentTransform.Clone() : null;
            SysMatrix flipMatrix = TransformMatrixExtensions.CreateFlipDXTransformUnsafe(bounds, transform.FlipH, transform.FlipV, transform.GetRotationAngleInDegrees());
            if (result != null) {
                if (flipMatrix != null) {
                    result.Multiply(flipMatrix, DXMatrixOrder.Prepend);
                }
            } else {
                result = flipMatrix;
            }
            return result;
        }

        /// <summary>
        /// Each Visit overload of this class has an empty body, so visiting an item adds nothing to
        /// Result.
        /// </summary>
        public void Visit(ModelShape shape) {
        }

        public void Visit(ModelConnector connector) {
        }

        public void Visit(ModelCanvas canvas) {
        }

        public void Visit(ModelGraphicFrame frame) {
        }

        public void Visit(ModelGroup group) {
        }

        public void Visit(ModelLockedCanvas lockedCanvas) {
        }

        public void Visit(ModelPicture picture) {
        }

        public void Visit(EmbeddedObject embeddedObject) {
        }

        public void Visit(ModelWatermark watermark) {
        }

        public void Visit(ModelChart modelChart) {
        }
    }
    #endregion
}
