/*
 * A group content control that keeps a list of its items. Copying registers the new group with the
 * copy manager as the current group. Adding an item goes through a history entry inside an update
 * block.
 */
namespace CYMENEX.IxriVik.Model {
    public class ContentControlGroup : ContentControlBase {
        public override ContentControlType Type { get { return ContentControlType.Group; } }
        public System.Collections.Generic.List<ContentControlGroupItem> Items { get; }
        DocumentModel DocumentModel { get { return this.PieceTable.DocumentModel; } }
        public ContentControlGroup(PieceTable pieceTable) : base(pieceTable) {
            this.Items = new System.Collections.Generic.List<ContentControlGroupItem>();
        }
        public override void Visit(IContentControlExporterVisitor visitor) {
            visitor.Visit(this);
        }
        public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
            ContentControlGroup newContentControl = new ContentControlGroup(copyManager.TargetPieceTable);
            copyManager.CopyContentControl(newContentControl);
            // This is set before CopyCore so that group items copied afterwards read
            // CurrentContentControlGroup and take the new group as their parent.
            copyManager.CurrentContentControlGroup = newContentControl;
            this.CopyCore(newContentControl);
            return newContentControl;
        }
        /// <summary>
        /// The history item is added to the history before Redo applies it. EndUpdate sits in
        /// finally, so it runs even if Redo throws.
        /// </summary>
        public void AddItem(ContentControlGroupItem item) {
            this.DocumentModel.BeginUpdate();
            try {
                CYMENEX.IxriVik.Model.History.AddContentControlGroupItemHistoryItem historyItem = new CYMENEX.IxriVik.Model.History.AddContentControlGroupItemHistoryItem(this.PieceTable, this, item);
                this.DocumentModel.History.Add(historyItem);
                historyItem.Redo();
            }
            finally { this.DocumentModel.EndUpdate(); }
        }
    }
}
