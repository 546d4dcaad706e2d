/*
 * Presents a note area on a page as a public layout element that exposes its own tables, rows and
 * paragraph frames. The note area is a footnote body, a footnote separator, a continuation
 * separator or a continuation notice. The base class builds a text-box content wrapper over the
 * note's content page in its constructor, offsets it by the note's bounds location, and forwards
 * its collections from that wrapper. The four subclasses differ only in the layout type they
 * report and the visitor method they call.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Drawing;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Model;
    #region LayoutNote
    public abstract class LayoutNote : RangedLayoutElementBase, IPieceTableContainer, IParagraphFrameContainer {
        readonly NoteBox modelBox;
        readonly LayoutTextBoxContent content;
        protected LayoutNote(NoteBox modelBox, LayoutElement parent) : base(parent) {
            this.modelBox = modelBox;
            // The content gets this note as its parent. Rows and cells beneath it therefore reach
            // the note's piece table by searching their ancestors for IPieceTableContainer, as
            // LayoutTableCell.CreateRange and LayoutRow.GetComments do.
            this.content = new LayoutTextBoxContent(ModelBox.ContentPage, this);
            this.content.OffsetContent(ModelBox.Bounds.Location);
        }
        /// <summary>
        /// Implemented explicitly, so the piece table is reachable only through the interface that
        /// descendant elements search for.
        /// </summary>
        PieceTable IPieceTableContainer.PieceTable { get { return modelBox.PieceTable; } }
        public LayoutTableCollection Tables { get { return content.Tables; } }
        public LayoutRowCollection Rows { get { return content.Rows; } }
        public ParagraphFrameBoxCollection ParagraphFrames { get { return content.ParagraphFrames; } }
        internal NoteBox ModelBox { get { return modelBox; } }
        internal LayoutTextBoxContent Content { get { return content; } }
        protected override Rectangle GetBounds() { return ModelBox.Bounds; }
        /// <summary>
        /// The note's text range is the span covered by its rows and tables, as computed by the
        /// shared helper.
        /// </summary>
        internal override FixedRange CreateRange() {
            return DocumentLayoutHelper.GetRangeForTablesAndRowsContainer(Rows, Tables);
        }
    }
    #endregion
    #region LayoutFootnote
    public class LayoutFootnote : LayoutNote {
        internal LayoutFootnote(NoteBox modelBox, LayoutElement parent) : base(modelBox, parent) { }
        public override LayoutType Type { get { return LayoutType.Footnote; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitFootnote(this); }
    }
    #endregion
    #region LayoutFootnoteSeparator
    public class LayoutFootnoteSeparator : LayoutNote {
        internal LayoutFootnoteSeparator(NoteBox modelBox, LayoutElement parent) : base(modelBox, parent) { }
        public override LayoutType Type { get { return LayoutType.FootnoteSeparator; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitFootnoteSeparator(this); }
    }
    #endregion
    #region LayoutFootnoteContinuationSeparator
    public class LayoutFootnoteContinuationSeparator : LayoutNote {
        internal LayoutFootnoteContinuationSeparator(NoteBox modelBox, LayoutElement parent) : base(modelBox, parent) { }
        public override LayoutType Type { get { return LayoutType.FootnoteContinuationSeparator; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitFootnoteContinuationSeparator(this); }
    }
    #endregion
    #region LayoutFootnoteContinuationNotice
    public class LayoutFootnoteContinuationNotice : LayoutNote {
        internal LayoutFootnoteContinuationNotice(NoteBox modelBox, LayoutElement parent) : base(modelBox, parent) { }
        public override LayoutType Type { get { return LayoutType.FootnoteContinuationNotice; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitFootnoteContinuationNotice(this); }
    }
    #endregion
}
