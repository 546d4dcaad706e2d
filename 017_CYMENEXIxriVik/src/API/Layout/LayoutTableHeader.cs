/*
 * Presents a table header as a public layout element built from one or more parts, each of which
 * names a span of rows in a source table. Rows and paragraph frames from every part are created on
 * first access and shifted by that part's drawing offset through a LayoutElementsOffsetHelper
 * before being collected. The header's bounds come from the model header rather than from those
 * shifted children.
 */
namespace CYMENEX.IxriVik.API.Layout {
    using System;
    using System.Drawing;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.TableLayout;
    #region LayoutTableHeader
    public class LayoutTableHeader : LayoutElementBase, IParagraphFrameContainer {
        readonly Lazy<LayoutTableRowCollection> tableRows;
        readonly Lazy<ParagraphFrameBoxCollection> paragraphFrames;
        readonly TableHeader modelHeader;

        internal LayoutTableHeader(TableHeader modelHeader, LayoutElement parent)
            : base(parent) {
            this.modelHeader = modelHeader;
            this.tableRows = new Lazy<LayoutTableRowCollection>(() => {
                LayoutTableRowCollection result = new LayoutTableRowCollection();
                foreach (TableHeaderPart part in modelHeader.Parts) {
                    LayoutElementsOffsetHelper offsetHelper = new LayoutElementsOffsetHelper(part.DrawingOffset);
                    // Row indices are inclusive at both ends, so a part with StartRowIndex 2 and
                    // EndRowIndex 4 contributes three rows. These rows are parented to the header
                    // rather than to the source table.
                    for (int i = part.StartRowIndex; i <= part.EndRowIndex; i++) {
                        LayoutTableRow row = new LayoutTableRow(part.SourceTable.Rows[i], this);
                        // The offset is applied before the row is added, so callers only ever see
                        // shifted rows.
                        offsetHelper.Visit(row);
                        result.Add(row);
                    }
                }
                return result;
            });

            this.paragraphFrames = new Lazy<ParagraphFrameBoxCollection>(() => {
                ParagraphFrameBoxCollection result = new ParagraphFrameBoxCollection();
                foreach (TableHeaderPart part in modelHeader.Parts) {
                    LayoutElementsOffsetHelper offsetHelper = new LayoutElementsOffsetHelper(part.DrawingOffset);
                    // A part whose ParagraphFrames is null contributes no frames.
                    if (part.ParagraphFrames != null) {
                        foreach (CYMENEX.IxriVik.Layout.ParagraphFrameBox paragraphFrame in part.ParagraphFrames) {
                            ParagraphFrameBox box = new ParagraphFrameBox(paragraphFrame, this);
                            offsetHelper.Visit(box);
                            result.Add(box);
                        }
                    }
                }
                return result;
            });
        }
        internal TableHeader ModelHeader { get { return modelHeader; } }
        public override LayoutType Type { get { return LayoutType.TableHeader; } }
        public ParagraphFrameBoxCollection ParagraphFrames { get { return paragraphFrames.Value; } }
        public LayoutTableRowCollection TableRows { get { return tableRows.Value; } }
        public override void Accept(LayoutVisitor visitor) { visitor.VisitTableHeader(this); }
        protected override Rectangle GetBounds() { return ModelHeader.Bounds; }
    }
    #endregion
}
