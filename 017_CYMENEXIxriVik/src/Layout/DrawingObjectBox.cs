/*
 * Represents a drawing object placed at one run position, inline or floating, for layout, hit
 * testing and export. Its outline, actual-size and content rectangles are stored relative to
 * Bounds.Location and made absolute on read, so changing Bounds through X, Y or a move carries
 * them along. Placement, flips and the rotation matrices are read each time from the
 * DrawingObjectContainerRun at StartPos in PieceTable. The rotated forms use bounds adjusted for
 * the table cell given at construction. Processing state is packed into the ProcessingFlags bit
 * set.
 */
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
    #region LayoutRectangularFloatingObject
    public class DrawingObjectBox : SinglePositionBox, ILayoutRectangularFloatingObject, IDrawingObjectBox, IShapeBoxTextContentLayout, ISupportsCopyFrom<IDrawingObjectBox>, IPieceTableContainer {
        /// <summary>
        /// Readonly, so every caller of TextBoxLayoutCollection gets the same instance for the
        /// box's whole lifetime.
        /// </summary>
        readonly TextBoxLayoutCollection textBoxLayoutCollection = new TextBoxLayoutCollection();
        PieceTable pieceTable;
        DocumentLayout documentLayout;
        bool canPutTextAtLeft;
        bool canPutTextAtRight;
        bool putTextAtLargestSide;
        /// <summary>
        /// These three rectangles are relative to Bounds.Location and are offset by it when read.
        /// With Bounds at (100, 50) and a relative outline at (-5, -5), OutlineBounds starts at
        /// (95, 45).
        /// </summary>
        Rectangle relativeOutlineObjectBounds;
        Rectangle relativeActualSizeBounds;
        Rectangle relativeContentBounds;
        /// <summary>
        /// Null when the box was built without a cell; the three Get...InVerticalCell methods pass
        /// it to CalcBoundsInVerticalCell.
        /// </summary>
        TableCellViewInfo tableCellViewInfo;
        public DrawingObjectBox(PieceTable pieceTable, bool inline = false) : this(pieceTable, (TableCellViewInfo)null, inline) {
        }
        public DrawingObjectBox(PieceTable pieceTable, TableCellViewInfo tableCellViewInfo, bool inline = false) {
            this.PieceTable = pieceTable;
            this.IsInlineObject = inline;
            this.tableCellViewInfo = tableCellViewInfo;
        }
        /// <summary>
        /// Returns this instance rather than a copy, so the caller holds the same object whose
        /// bounds and flags later steps change.
        /// </summary>
        public override Box CreateBox() {
            return this;
        }
        public override RowBoxType RowBoxType { get { return Layout.RowBoxType.Other; } }
        /// <summary>
        /// Read from the run on every access. GetDrawingObjectRun uses an as-cast, so if StartPos
        /// points at another run type it returns null and this property throws
        /// NullReferenceException.
        /// </summary>
        public DrawingObjectContainerProperties Placement { get { return GetDrawingObjectRun().ContainerProperties; } }
        public TextBoxLayoutCollection TextBoxLayoutCollection { get { return textBoxLayoutCollection; } }
        public override bool IsVisible {
            get {
                return true;
            }
        }
        public override bool IsWhiteSpaceBox {
            get {
                return false;
            }
        }
        public override bool IsLineBreak {
            get {
                return false;
            }
        }
        public bool CanPutTextAtLeft {
            get { return canPutTextAtLeft; }
            set { canPutTextAtLeft = value; }
        }
        public bool CanPutTextAtRight {
            get { return canPutTextAtRight; }
            set { canPutTextAtRight = value; }
        }
        public bool PutTextAtLargestSide {
            get { return putTextAtLargestSide; }
            set { putTextAtLargestSide = value; }
        }
        public DrawingObjectTextWrapType WrapType { get; set; }
        public override Rectangle OutlineBounds { get { return relativeOutlineObjectBounds.Offset(Bounds.Location); } }
        public Rectangle ContentBounds { get { return relativeContentBounds.Offset(Bounds.Location); } }
        public override Rectangle ActualSizeBounds { get { return relativeActualSizeBounds.Offset(Bounds.Location); } }
        /// <summary>
        /// Each setter rebuilds Bounds with the same size, so the relative rectangles, and with
        /// them OutlineBounds, ContentBounds and ActualSizeBounds, move along.
        /// </summary>
        public int X { get { return Bounds.X; } set { Bounds = new Rectangle(value, Bounds.Y, Bounds.Width, Bounds.Height); } }
        public int Y { get { return Bounds.Y; } set { Bounds = new Rectangle(Bounds.X, value, Bounds.Width, Bounds.Height); } }
        internal TableCellViewInfo TableCellViewInfo { get => tableCellViewInfo; set => tableCellViewInfo = value; }
        Rectangle IDrawingObjectBox.RelativeContentBounds { get { return relativeContentBounds; } set { relativeContentBounds = value; } }
        Rectangle IDrawingObjectBox.RelativeActualSizeBounds { get { return relativeActualSizeBounds; } set { relativeActualSizeBounds = value; } }
        Rectangle IDrawingObjectBox.RelativeOutlineBounds { get { return relativeOutlineObjectBounds; } set { relativeOutlineObjectBounds = value; } }
        /// <summary>
        /// The setter takes an absolute rectangle and stores it converted against Bounds, so later
        /// moves of the box carry the content area along.
        /// </summary>
        Rectangle IShapeBoxTextContentLayout.ContentBounds { get { return ContentBounds; } set { relativeContentBounds = Bounds.ToRelativeBounds(value); } }
        public PieceTable PieceTable { get => pieceTable; set => pieceTable = value; }
        public DocumentLayout DocumentLayout { get => documentLayout; set => documentLayout = value; }
        public override bool UseAscentAndDescentFromFontInfo { get { return false; } }
        /// <summary>
        /// Get-only, so the constructor's inline argument fixes it.
        /// </summary>
        public override bool IsInlineObject { get; }
        /// <summary>
        /// These four properties are views onto single bits of ProcessingFlags; setting one leaves
        /// the others as they are.
        /// </summary>
        public bool Formatted { get { return GetVal(DrawingObjectProcessingFlags.Formatted); } set { SetVal(DrawingObjectProcessingFlags.Formatted, value); } }
        public bool LockPosition { get { return GetVal(DrawingObjectProcessingFlags.LockPosition); } set { SetVal(DrawingObjectProcessingFlags.LockPosition, value); } }
        public bool WasRestart { get { return GetVal(DrawingObjectProcessingFlags.WasRestarted); } set { SetVal(DrawingObjectProcessingFlags.WasRestarted, value); } }
        internal bool DoNotAffectOnTextAreas { get { return GetVal(DrawingObjectProcessingFlags.DoNotAffectOnTextAreas); } set { SetVal(DrawingObjectProcessingFlags.DoNotAffectOnTextAreas, value); } }
        public DrawingObjectProcessingFlags ProcessingFlags { get; set; }
        /// <summary>
        /// True when any bit of the given mask is set.
        /// </summary>
        bool GetVal(DrawingObjectProcessingFlags value) {
            return (ProcessingFlags & value) != 0;
        }
        /// <summary>
        /// Sets or clears only the given bits. With ProcessingFlags holding Formatted and
        /// LockPosition, SetVal(LockPosition, false) leaves just Formatted.
        /// </summary>
        void SetVal(DrawingObjectProcessingFlags flag, bool value) {
            if (value)
                ProcessingFlags |= flag;
            else
                ProcessingFlags &= ~flag;
        }
        /// <summary>
        /// Builds a new accessor on each read; a missing Transform2D counts as not flipped, here
        /// and in FlipV.
        /// </summary>
        public override bool FlipH {
            get {
                Office.Drawing.Transform2D transform2D = new Model.DrawingObjectPropertiesAccessor(GetDrawingObjectRun().DrawingObject).Transform2D;
                return transform2D?.FlipH ?? false;
            }
        }
        public override bool FlipV {
            get {
                Office.Drawing.Transform2D transform2D = new Model.DrawingObjectPropertiesAccessor(GetDrawingObjectRun().DrawingObject).Transform2D;
                return transform2D?.FlipV ?? false;
            }
        }
        /// <summary>
        /// Zero descent together with an ascent equal to Bounds.Height puts the whole object above
        /// the baseline. The PieceTable arguments play no part in either value.
        /// </summary>
        public override int CalcDescent(PieceTable pieceTable) {
            return 0;
        }
        public DrawingObjectContainerRun GetDrawingObjectRun() {
            return pieceTable.Runs[StartPos.RunIndex] as DrawingObjectContainerRun;
        }
        public override int CalcAscentAndFree(PieceTable pieceTable) {
            return Bounds.Height;
        }
        public override int CalcBaseAscentAndFree(PieceTable pieceTable) {
            return CalcAscentAndFree(PieceTable);
        }
        public override int CalcBaseDescent(PieceTable pieceTable) {
            return CalcDescent(PieceTable);
        }
        public override void ExportTo(IDocumentLayoutExporter exporter) {
            exporter.ExportFloatingObjectBox(this);
        }
        public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
            return calculator.CreateDrawingObjectBoxHitTestManager(this);
        }
        public static DXMatrix CreateTransformUnsafe(float angle, Rectangle bounds) {
            return angle.CreateDXTransformUnsafe(bounds);
        }
        /// <summary>
        /// Uses the negated effective rotation angle with the same cell-adjusted actual bounds that
        /// CreateTransformUnsafe uses.
        /// </summary>
        public DXMatrix CreateBackwardTransformUnsafe() {
            return CreateTransformUnsafe(-PieceTable.DocumentModel.GetBoxEffectiveRotationAngleInDegrees(this), GetActualBoundsInVerticalCell());
        }
        public DXMatrix CreateTransformUnsafe() {
            return CreateTransformUnsafe(PieceTable.DocumentModel.GetBoxEffectiveRotationAngleInDegrees(this), GetActualBoundsInVerticalCell());
        }
        protected internal override Rectangle GetActualBoundsInVerticalCell() {
            return CalcBoundsInVerticalCell(tableCellViewInfo, ActualSizeBounds);
        }
        protected internal override Rectangle GetOutlineBoundsInVerticalCell() {
            return CalcBoundsInVerticalCell(tableCellViewInfo, OutlineBounds);
        }
        public Rectangle GetContentBoundsInVerticalCell() {
            return CalcBoundsInVerticalCell(tableCellViewInfo, ContentBounds);
        }
        /// <summary>
        /// A null matrix leaves the point unchanged. Otherwise the int casts truncate the
        /// transformed coordinates toward zero, so 10.7 becomes 10 and -0.5 becomes 0.
        /// </summary>
        public Point TransformPointBackward(Point point) {
            var matrix = CreateBackwardTransformUnsafe();
            if (matrix == null)
                return point;
            var result = matrix.TransformPoint(point);
            return new Point((int)result.X, (int)result.Y);
        }
        /// <summary>
        /// Objects with a vertical alignment keep their position and ignore the shift, while
        /// MoveVerticallyCore moves them regardless. MoveHorizontally follows the same rule for
        /// horizontal alignment.
        /// </summary>
        public override void MoveVertically(int deltaY) {
            if (Placement.VerticalPositionAlignment != ParagraphFrameVerticalPositionAlignment.None)
                return;
            MoveVerticallyCore(deltaY);
        }
        public override void MoveHorizontally(int deltaX) {
            if (Placement.HorizontalPositionAlignment != ParagraphFrameHorizontalPositionAlignment.None)
                return;
            MoveHorizontallyCore(deltaX);
        }
        internal void MoveHorizontallyCore(int deltaX) {
            base.MoveHorizontally(deltaX);
        }
        internal void MoveVerticallyCore(int deltaY) {
            base.MoveVertically(deltaY);
        }
        /// <summary>
        /// Copies only Bounds and the three relative rectangles; flags, wrap settings, piece table
        /// and text box layouts stay as they were.
        /// </summary>
        public void CopyFrom(IDrawingObjectBox value) {
            Bounds = value.Bounds;
            relativeActualSizeBounds = value.RelativeActualSizeBounds;
            relativeContentBounds = value.RelativeContentBounds;
            relativeOutlineObjectBounds = value.RelativeOutlineBounds;
        }
    }
    #endregion
}
