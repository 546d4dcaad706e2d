/*
 * Models a drawing canvas: a container that owns a list of child drawing objects along with
 * background formatting, whole-shape formatting and group shape properties, all created against
 * the canvas's piece table. The constructor wires change events from each of these parts into
 * OnPropertyChanged, translating property keys into DrawingObjectChangeType values, while changes
 * to the child list are reported as size changes. Its size lives on the Container and its offset
 * in the child transform of the group shape properties. When the container is resized, children
 * that stick out past the right or bottom edge are moved back inside, and ApplyChildTransform2D
 * rescales children from a child coordinate space into the canvas size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Internal.Operations;
using CYMENEX.Office.Services;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Export;
using CYMENEX.Office.Layout.Rendering;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Model {
    public class ModelCanvas : ContainerDrawingObject {
        private readonly BackgroundFormatting background;
        private readonly WholeE2OFormatting whole;
        private readonly UndoableCollection<IDrawingObject> items;
        private readonly GroupShapeProperties groupShapeProperties;
        /// <summary>
        /// The four parts must exist before SubscribeToPropertyChanged attaches handlers to them,
        /// so that call comes last.
        /// </summary>
        public ModelCanvas(PieceTable pieceTable) : base(pieceTable) {
            background = new BackgroundFormatting(PieceTable);
            whole = new WholeE2OFormatting(PieceTable);
            items = new UndoableCollection<IDrawingObject>(PieceTable);
            groupShapeProperties = new GroupShapeProperties(PieceTable.DocumentModel);
            SubscribeToPropertyChanged();
        }
        #region Props
        protected internal override Transform2D Transform2D { get { return null; } }
        public override bool IsWatermark { get { return false; } }
        /// <summary>
        /// A canvas has no rotation of its own: the getter is fixed at zero and any attempt to set
        /// it throws.
        /// </summary>
        public override int RotationAngle { get { return 0; } set { throw new InvalidOperationException(); } }
        /// <summary>
        /// Size is stored on the Container: without one, reading yields SizeF.Empty and writing
        /// throws InvalidOperationException.
        /// </summary>
        protected override SizeF SizeInternal {
            get { return Container != null ? Container.Size : SizeF.Empty; }
            set {
                if (Container == null)
                    throw new InvalidOperationException();
                Container.Size = value;
            }
        }
        protected override PointF OffsetInternal {
            get { return new PointF(groupShapeProperties.ChildTransform2D.OffsetX, groupShapeProperties.ChildTransform2D.OffsetY); }
            set {
                // Both offset components go through one DoAtomicAction so X and Y change together
                // as a single action.
                DocumentModel.DoAtomicAction(() => {
                    groupShapeProperties.ChildTransform2D.OffsetX = value.X;
                    groupShapeProperties.ChildTransform2D.OffsetY = value.Y;
                });
            }
        }
        public override DrawingObjectType Type { get { return DrawingObjectType.Canvas; } }
        /// <summary>
        /// Non-visual properties come from the containing DrawingObjectRun; inside any other
        /// container, or with none, this is null.
        /// </summary>
        public override NonVisualDrawingObjectProperties NonVisualDrawingProperties { get { DrawingObjectRun drawingObjectRun = Container as DrawingObjectRun; return drawingObjectRun != null ? drawingObjectRun.DrawingObjectProperties : null; } }
        public GroupShapeProperties GroupShapeProperties { get { return groupShapeProperties; } }
        public BackgroundFormatting Background { get { return background; } }
        public WholeE2OFormatting Whole { get { return this.whole; } }
        public override IEnumerable<IDrawingObject> Items { get { return items; } }
        public override bool FitToContent { get { return false; } }
        /// <summary>
        /// True only when the effect list is switched on and holds at least one effect.
        /// </summary>
        public override bool HasEffects { get { return Whole.EffectProperties.ApplyEffectList && Whole.EffectProperties.Effects.Count > 0; } }
        public override ICommonDrawingLocks Locks { get { return null; } }
        #endregion
        #region Events
        void OnGroupShapePropertiesChanged(object sender, OfficePropertyChangedEventArgs e) {
            DrawingObjectChangeType changeType = CalculateGroupShapePropertyChangeType(sender, e.PropertyKey);
            OnPropertyChanged(changeType, e);
        }
        /// <summary>
        /// The sender is matched by reference: the shape properties themselves and both of their
        /// transforms map to their own calculators, and any other sender yields None.
        /// </summary>
        DrawingObjectChangeType CalculateGroupShapePropertyChangeType(object sender, PropertyKey propertyKey) {
            if (sender == GroupShapeProperties)
                return ShapePropertyChangeTypeCalculator.Calculate(propertyKey);
            else if (sender == GroupShapeProperties.ChildTransform2D)
                return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
            else if (sender == GroupShapeProperties.Transform2D)
                return Transform2DPropertyChangeTypeCalculator.Calculate(propertyKey);
            return DrawingObjectChangeType.None;
        }
        void SubscribeToPropertyChanged() {
            Background.PropertyChanged += OnBackgroundChanged;
            Whole.PropertyChanged += OnWholeChanged;
            items.Modified += OnItemsModified;
            groupShapeProperties.PropertyChanged += OnGroupShapePropertiesChanged;
        }
        #endregion
        /// <summary>
        /// The copy is built in the target piece table; background, whole formatting and a clone of
        /// every child are applied inside one transacted change, and the shape id is carried over
        /// only when the copy manager asks for it.
        /// </summary>
        public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
            ModelCanvas result = new ModelCanvas(copyManager.TargetPieceTable);
            result.DoTransactedChanges(() => {
                result.Background.CopyFrom(Background);
                result.Whole.CopyFrom(Whole);
                foreach (IDrawingObject item in Items) {
                    result.AddItem(item.Clone(copyManager));
                }
            });
            if (copyManager.ShouldCopyShapeId)
                result.ShapeId = ShapeId;
            return result;
        }
        public override void Accept(IDrawingObjectVisitor visitor) {
            visitor.Visit(this);
        }
        /// <summary>
        /// Rejects null, a Canvas or LockedCanvas as a child, and an object already in the list;
        /// Container is set to this canvas before the object joins the undoable collection.
        /// </summary>
        protected override void AddItemImpl(IDrawingObject drawingObject) {
            Guard.ArgumentNotNull(drawingObject, "drawingObject");
            Guard.ArgumentMatch(drawingObject, "drawingObject", v => IsDrawingObjectValid(v.Type));
            Guard.ArgumentMatch(drawingObject, "drawingObject", v => !items.Contains(v));
            drawingObject.Container = this;
            items.Add(drawingObject);
        }
        bool IsDrawingObjectValid(DrawingObjectType type) {
            return type != DrawingObjectType.Canvas && type != DrawingObjectType.LockedCanvas;
        }
        /// <summary>
        /// Container is cleared before removal is tried; the result reports whether the object was
        /// found in the list.
        /// </summary>
        protected override bool RemoveItemImpl(IDrawingObject drawingObject) {
            Guard.ArgumentNotNull(drawingObject, "drawingObject");
            drawingObject.Container = null;
            return items.Remove(drawingObject);
        }
        /// <summary>
        /// Uses only the size of the children's union bounds and ignores their position, so
        /// children spanning 10 to 50 horizontally give a minimum width of 40.
        /// </summary>
        public override SizeF CalculateMinSize() {
            return CalculateChildrenBounds().Size;
        }
        public override void OnContainerSizeChanged(bool keepAspectRatio) {
            base.OnContainerSizeChanged(keepAspectRatio);
            // Example: a container 100 wide and 80 high with children reaching right 130 and
            // bottom 70 gives diffRight 30 and diffBottom -10, so every child's X offset drops by
            // 30 and Y stays. All children shift by the same amount, keeping their relative
            // layout.
            RectangleF childrenBounds = CalculateChildrenBounds();
            float diffRight = childrenBounds.Right - Container.Size.Width;
            float diffBottom = childrenBounds.Bottom - Container.Size.Height;
            if (diffRight > 0 || diffBottom > 0) {
                foreach (IDrawingObject item in Items) {
                    PointF offset = item.Offset;
                    if (diffRight > 0)
                        offset.X -= diffRight;
                    if (diffBottom > 0)
                        offset.Y -= diffBottom;
                    item.Offset = offset;
                }
            }
        }
        protected override SizeF GetMinSize() {
            return CalculateChildrenBounds().Size;
        }
        /// <summary>
        /// Starting from null instead of RectangleF.Empty keeps the origin from being pulled into
        /// the union; with no children the result is RectangleF.Empty.
        /// </summary>
        internal RectangleF CalculateChildrenBounds() {
            RectangleF? result = null;
            foreach (IDrawingObject item in Items)
                result = result.HasValue ? RectangleF.Union(result.Value, item.ExtendedBounds) : item.ExtendedBounds;
            return result ?? RectangleF.Empty;
        }
        /// <summary>
        /// Any change to the child list is reported as a size change, since the minimum size is
        /// derived from the children.
        /// </summary>
        void OnItemsModified(object sender, EventArgs e) {
            OnPropertyChanged(DrawingObjectChangeType.Size);
        }
        void OnBackgroundChanged(object sender, OfficePropertyChangedEventArgs e) {
            DrawingObjectChangeType changeType = BackgroundFormattingChangeTypeCalculator.Calculate(e.PropertyKey);
            OnPropertyChanged(changeType, e);
        }
        void OnWholeChanged(object sender, OfficePropertyChangedEventArgs e) {
            DrawingObjectChangeType changeType = WholeE2OFormattingChangeTypeCalculator.Calculate(e.PropertyKey);
            OnPropertyChanged(changeType, e);
        }
        /// <summary>
        /// The scales map the child space onto the canvas: Size.Width 200 over cx 100 gives 2. A
        /// zero cx or cy makes the float division infinite or NaN.
        /// </summary>
        public void ApplyChildTransform2D(float offsetX, float offsetY, float cx, float cy) {
            float horizontalScale = Size.Width / cx;
            float verticalScale = Size.Height / cy;
            ApplyChildTransform2DCore(offsetX, offsetY, horizontalScale, verticalScale);
        }
        /// <summary>
        /// Each child offset is measured from (offsetX, offsetY) and then scaled, and its extent is
        /// scaled too: OffsetX 60 with offsetX 10 and scale 2 gives 100, and Cx 30 gives 60. If a
        /// child has no Transform2D, the debug assertion fires and the method returns, leaving
        /// earlier children already changed and later ones untouched.
        /// </summary>
        public void ApplyChildTransform2DCore(float offsetX, float offsetY, float horizontalScale, float verticalScale) {
            foreach (IDrawingObject drawingObject in items) {
                DrawingObjectPropertiesAccessor accessor = new DrawingObjectPropertiesAccessor(drawingObject);
                Transform2D transform = accessor.Transform2D;
                if (transform == null) {
                    Debug.Assert(false);
                    return;
                }
                transform.OffsetX = horizontalScale * (transform.OffsetX - offsetX);
                transform.OffsetY = verticalScale * (transform.OffsetY - offsetY);
                transform.Cx = transform.Cx * horizontalScale;
                transform.Cy = transform.Cy * verticalScale;
            }
        }
        public override void Visit(IDrawingObjectContainerVisitor visitor) {
            visitor.Visit(this);
        }
        protected override IDrawingObjectImageCache CreateImageCache() {
            return new CanvasCachedImageHelper(this);
        }
        /// <summary>
        /// Any real change in a child is passed up as a View change only; None is dropped.
        /// </summary>
        public override void OnChildChanged(DrawingObjectChangeType changeType) {
            if (changeType != DrawingObjectChangeType.None)
                base.OnChildChanged(DrawingObjectChangeType.View);
        }
    }
}
