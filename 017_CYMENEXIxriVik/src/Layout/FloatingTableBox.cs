/*
 * Represents a table positioned as a floating object over several positions, with its own
 * ContentBounds and the Page it is laid out on. Only tables anchored to a paragraph follow
 * vertical moves. Such a move shifts the box, its content bounds and its page together.
 */
using System.Drawing;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
    public class FloatingTableBox : MultiPositionBox, IPieceTableContainer {
        /// <summary>
        /// Kept as a field so MoveVertically can change its Y in place; a Rectangle property would
        /// return a copy.
        /// </summary>
        Rectangle contentBounds;
        public override bool IsVisible { get => true; }
        public override bool IsWhiteSpaceBox { get => false; }
        public override bool IsLineBreak { get => false; }
        public FloatingTableBox(Table table) {
            Table = table;
        }
        public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
        public bool IsLastTablePart { get; set; }
        public int PageIndex { get; set; }
        public ParagraphIndex StartParagraphIndex { get => Table.StartParagraphIndex; }
        public ParagraphIndex EndParagraphIndex { get => Table.EndParagraphIndex; }
        public PieceTable PieceTable { get => Table.PieceTable; }
        public Rectangle ContentBounds { get => contentBounds; set => contentBounds = value; }
        #region LayoutElement
        public Page Page { get; set; }
        public Section Section { get; set; }
        public bool LockPosition { get; set; }
        public Table Table { get; }
        /// <summary>
        /// Makes a fresh box for the same table; bounds, page, section and flags are not carried
        /// over.
        /// </summary>
        public override Box CreateBox() {
            return new FloatingTableBox(Table);
        }
        public override void ExportTo(IDocumentLayoutExporter exporter) {
            exporter.ExportFloatingTableBox(this);
        }
        /// <summary>
        /// Page must be set before a paragraph-anchored table is moved, because the page is moved
        /// with it.
        /// </summary>
        public override void MoveVertically(int deltaY) {
            if (!ShouldMoveVertically())
                return;
            base.MoveVertically(deltaY);
            contentBounds.Y += deltaY;
            Page.MoveVertically(deltaY);
        }
        bool ShouldMoveVertically() {
            return Table.TableProperties.FloatingPosition.VerticalAnchor == VerticalAnchorTypes.Paragraph;
        }
        #endregion
    }
}
