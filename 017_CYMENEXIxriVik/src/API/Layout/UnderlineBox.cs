/*
 * Wraps a model underline box as a ranged layout element whose bounds and document range are
 * derived from the model box and its owning row.
 */
using System.Drawing;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik.API.Layout
{
    public class UnderlineBox : RangedLayoutElementBase
    {
        readonly CYMENEX.IxriVik.Layout.UnderlineBox modelBox;
        internal UnderlineBox(CYMENEX.IxriVik.Layout.UnderlineBox modelBox, LayoutElement parent) : base(parent)
        {
            this.modelBox = modelBox;
        }
        internal CYMENEX.IxriVik.Layout.UnderlineBox ModelBox { get { return modelBox; } }
        public override LayoutType Type { get { return LayoutType.UnderlineBox; } }
        public int Thickness { get { return ModelBox.UnderlineThickness; } }
        protected override Rectangle GetBounds()
        {
            // Horizontal extent comes from the clip bounds and vertical extent from the underline
            // bounds: clip 10..200 and underline 50..52 give the rectangle from (10,50) to
            // (200,52).
            return Rectangle.FromLTRB(modelBox.ClipBounds.Left, modelBox.UnderlineBounds.Top, modelBox.ClipBounds.Right, modelBox.UnderlineBounds.Bottom);
        }

        internal override FixedRange CreateRange()
        {
            // Parent must be the LayoutRow that RowExtendedBoxes passes, or the cast throws. The
            // anchor indexes point into the row's boxes in logical order; the range runs from the
            // start anchor's start to the end anchor's end, so anchors (10, 3) and (18, 4) give
            // (10, 12).
            LayoutRow row = (LayoutRow)Parent;
            CYMENEX.IxriVik.Layout.Row modelRow = row.ModelRow;
            CYMENEX.IxriVik.Model.PieceTable pieceTable = modelRow.Paragraph.PieceTable;
            CYMENEX.IxriVik.Layout.Box startAnchor = modelRow.BoxesLogicalOrder[ModelBox.StartAnchorIndex];
            CYMENEX.IxriVik.Layout.Box endAnchor = modelRow.BoxesLogicalOrder[ModelBox.EndAnchorIndex];
            FixedRange startAnchorRange = pieceTable.GetFixedRange(startAnchor);
            FixedRange endAnchorRange = pieceTable.GetFixedRange(endAnchor);
            return new FixedRange(startAnchorRange.Start, endAnchorRange.Start + endAnchorRange.Length - startAnchorRange.Start);
        }

        public override void Accept(LayoutVisitor visitor)
        {
            visitor.VisitUnderlineBox(this);
        }
    }
}
