/*
 * Exposes one laid-out text line as a public element: its boxes, numbering mark, extended boxes
 * and text range. It also offers lookups for the floating objects, footnotes, endnotes and
 * comments tied to the line. Boxes are exported from the model row on first access, whereas the
 * numbering mark is chosen in the constructor. Each lookup climbs to the containing page and
 * matches page-level elements against the anchors, note reference boxes or comment end boxes held
 * by the model row. Each lookup returns an empty list early when the row carries none of those
 * markers.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Model;
    #region LayoutRow
    public class LayoutRow : RangedLayoutElementBase {
        readonly Row row;
        readonly Lazy<BoxCollection> boxes;
        RowExtendedBoxes extendedBoxes;
        NumberingListMarkBox numberingListBox;
        internal LayoutRow(Row row, LayoutElement parent)
            : base(parent) {
            this.row = row;
            InitializeNumberingListBox();
            // The export runs only on the first read of Boxes. The exporter is given this row, so
            // the exported boxes belong to it.
            boxes = new Lazy<BoxCollection>(() => {
                LayoutRowExporter exporter = new LayoutRowExporter(this);
                exporter.ExportRow(row);
                return exporter.Boxes;
            });
        }
        public BoxCollection Boxes { get { return boxes.Value; } }
        public NumberingListMarkBox NumberingListBox { get { return numberingListBox; } }
        public RowExtendedBoxes ExtendedBoxes {
            get {
                if (extendedBoxes == null)
                    extendedBoxes = row.InnerExtendedBoxes != null ? new RowExtendedBoxes(row.InnerExtendedBoxes, this) : RowExtendedBoxes.Empty;
                return extendedBoxes;
            }
        }
        public override LayoutType Type { get { return LayoutType.Row; } }
        internal Row ModelRow { get { return row; } }
        protected override Rectangle GetBounds() { return ModelRow.Bounds; }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitRow(this); }
        void InitializeNumberingListBox() {
            // A numbering box with a separator gets the NumberingListWithSeparatorBox wrapper and
            // any other numbering box gets the plain mark. When the row has no numbering box,
            // NumberingListBox stays null.
            if (row.NumberingListBox != null) {
                NumberingListBoxWithSeparator numberingListBoxWithSeparator = row.NumberingListBox as NumberingListBoxWithSeparator;
                if (numberingListBoxWithSeparator != null)
                    this.numberingListBox = new NumberingListWithSeparatorBox(numberingListBoxWithSeparator, this);
                else
                    this.numberingListBox = new NumberingListMarkBox(row.NumberingListBox, this);
            }
        }
        /// <summary>
        /// The range spans the smallest box start to the largest box end. For example, a box at
        /// start 5 with length 3 and a box at start 2 with length 4 give start 2 and end max(8, 6)
        /// = 8, so the range has start 2 and length 6.
        /// </summary>
        internal override FixedRange CreateRange() {
            int start = Int32.MaxValue;
            int end = Int32.MinValue;
            for (int i = 0; i < Boxes.Count; i++) {
                FixedRange range = Boxes[i].Range;
                start = Math.Min(start, range.Start);
                end = Math.Max(end, range.Start + range.Length);
            }
            return new FixedRange(start, end - start);
        }
        /// <summary>
        /// Collects the floating objects on the page's background, main and foreground layers, plus
        /// those of an enclosing floating table. It keeps only those whose model box is the target
        /// of one of this row's anchor boxes. An object targeted by several anchors is added once
        /// per matching anchor.
        /// </summary>
        internal List<LayoutElementBase> GetFloatingObjects() {
            List<LayoutElementBase> result = new List<LayoutElementBase>();
            LayoutPage page = this.GetParentByType<LayoutPage>();
            List<LayoutFloatingObject> floatingObjects = new List<LayoutFloatingObject>();
            floatingObjects.AddRange(page.BackgroundFloatingObjects.ToList());
            floatingObjects.AddRange(page.FloatingObjects.ToList());
            floatingObjects.AddRange(page.ForegroundFloatingObjects.ToList());
            floatingObjects.AddRange(GetFloatingObjectsInsideFloatingTable());
            if (!ModelRow.ContainsAnchors)
                return result;
            foreach (LayoutFloatingObject resultObject in floatingObjects) {
                foreach (CYMENEX.IxriVik.Layout.FloatingObjectAnchorBox floatingObjectAnchorBox in ModelRow.InnerAnchors) {
                    if (floatingObjectAnchorBox.FloatingObjectBox == resultObject.ModelFloatingObject)
                        result.Add(resultObject);
                }
            }
            return result;
        }
        List<LayoutFloatingObject> GetFloatingObjectsInsideFloatingTable() {
            List<LayoutFloatingObject> floatingObject = new List<LayoutFloatingObject>();
            // Outside a floating table there is nothing to add. Inside one, the table content's
            // three floating layers are appended in background, main, foreground order.
            LayoutFloatingTable table = this.GetParentByType<LayoutFloatingTable>();
            if (table == null)
                return floatingObject;
            floatingObject.AddRange(table.Content.BackgroundFloatingObjects.ToList());
            floatingObject.AddRange(table.Content.FloatingObjects.ToList());
            floatingObject.AddRange(table.Content.ForegroundFloatingObjects.ToList());
            return floatingObject;
        }
        /// <summary>
        /// A note matches when its model start and end positions both equal those of a footnote
        /// reference box in this row. The break stops after the first match, so each note is added
        /// at most once. Entries whose type is not Footnote, such as the separator and continuation
        /// types, are skipped.
        /// </summary>
        internal List<LayoutElementBase> GetFootnotes() {
            List<LayoutElementBase> result = new List<LayoutElementBase>();
            LayoutPage page = this.GetParentByType<LayoutPage>();
            if (!ModelRow.ContainsBoundingBoxes) return result;
            foreach (LayoutNote note in page.Footnotes) {
                if (note.Type != LayoutType.Footnote)
                    continue;
                foreach (IBoundingBox boundingBox in ModelRow.BoundingBoxes) {
                    CYMENEX.IxriVik.Layout.FootnoteReferenceBox referenceBox = boundingBox as CYMENEX.IxriVik.Layout.FootnoteReferenceBox;
                    if (referenceBox == null)
                        continue;
                    if (note.ModelBox.StartPos == referenceBox.StartPos && note.ModelBox.EndPos == referenceBox.EndPos) {
                        result.Add(note);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Works like GetFootnotes, but walks the page's endnotes and keeps only entries of type
        /// Endnote, matching them against endnote reference boxes in this row.
        /// </summary>
        internal List<LayoutElementBase> GetEndnotes() {
            List<LayoutElementBase> result = new List<LayoutElementBase>();
            LayoutPage page = this.GetParentByType<LayoutPage>();
            if (!ModelRow.ContainsBoundingBoxes) return result;
            foreach (LayoutNote note in page.Endnotes) {
                if (note.Type != LayoutType.Endnote)
                    continue;
                foreach (IBoundingBox boundingBox in ModelRow.BoundingBoxes) {
                    CYMENEX.IxriVik.Layout.EndnoteReferenceBox referenceBox = boundingBox as CYMENEX.IxriVik.Layout.EndnoteReferenceBox;
                    if (referenceBox == null)
                        continue;
                    if (note.ModelBox.StartPos == referenceBox.StartPos && note.ModelBox.EndPos == referenceBox.EndPos) {
                        result.Add(note);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Only comments in the same piece table as this row are considered. A comment matches when
        /// the normalized end of any comment end box in this row lies within its start and end,
        /// inclusive at both ends. For example, a comment spanning 10 to 20 matches an end box at
        /// 20 but not one at 21.
        /// </summary>
        internal List<LayoutElementBase> GetComments() {
            List<LayoutElementBase> result = new List<LayoutElementBase>();
            LayoutPage page = this.GetParentByType<LayoutPage>();
            if (page.CommentsArea == null || ModelRow.CommentBoxes.Count == 0)
                return result;
            // The piece table comes from the nearest ancestor that implements
            // IPieceTableContainer, such as a LayoutNote.
            PieceTable thisPieceTable = this.GetParentByType<IPieceTableContainer>().PieceTable;
            foreach (LayoutComment comment in page.CommentsArea.Comments) {
                Comment modelComment = comment.ModelComment.Comment;
                if (thisPieceTable != modelComment.PieceTable)
                    continue;
                foreach (VisitableDocumentIntervalBox commentBox in ModelRow.CommentBoxes) {
                    CommentEndBox commentEndBox = commentBox as CommentEndBox;
                    if (commentEndBox == null)
                        continue;
                    DocumentLogPosition end = commentEndBox.Interval.NormalizedEnd;
                    if (modelComment.Start <= end && modelComment.End >= end) {
                        result.Add(comment);
                        break;
                    }
                }
            }
            return result;
        }
    }
    #endregion
}
