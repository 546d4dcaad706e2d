/*
 * An item content control whose Parent is the group passed to its constructor.
 */
namespace CYMENEX.IxriVik.Model {
    public class ContentControlGroupItem : ContentControlBase {
        public override ContentControlType Type { get { return ContentControlType.GroupItem; } }
        public override void Visit(IContentControlExporterVisitor visitor) {
            visitor.Visit(this);
        }
        public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
            // The parent comes from the copy manager's current group, which
            // ContentControlGroup.Copy sets. The enclosing group must therefore be copied before
            // its items.
            ContentControlGroupItem newContentControl = new ContentControlGroupItem(copyManager.TargetPieceTable, copyManager.CurrentContentControlGroup);
            copyManager.CopyContentControl(newContentControl);
            CopyCore(newContentControl);
            return newContentControl;
        }
        public ContentControlGroupItem(PieceTable pieceTable, ContentControlGroup parent) : base(pieceTable) {
            this.Parent = parent;
        }
        /// <summary>
        /// Reports the paragraph case no matter which runs are passed in.
        /// </summary>
        protected override bool ContentControlTypeIsParagraph(TextRunBase startRun, TextRunBase endRun) {
            return true;
        }
    }
}
