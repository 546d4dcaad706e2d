/*
 * Run that marks where a content control ends; copying it closes a control copy held by the copy
 * manager instead of copying ContentControl again.
 */
namespace CYMENEX.IxriVik.Model {
	public class ContentControlEndRun : ContentControlRunBase {

		public ContentControlEndRun(ContentControlBase contentControl, Paragraph paragraph) : base(contentControl, paragraph) { }
		public ContentControlEndRun(ContentControlBase contentControl, Paragraph paragraph, int startIndex, int length) : base(contentControl, paragraph, startIndex, length) { }
		public override RunType Type { get { return RunType.ContentControlEndRun; } }

		public override void Export(IDocumentModelExporter exporter) {
			exporter.Export(this);
		}
		/// <summary>
		/// Takes the last inserted control copy from the copy manager and clears the current group
		/// when that copy is a group. It then inserts the end marker, records its index on the
		/// copy, and queues the copy in ContentControlsToUpdate.
		/// </summary>
		public override TextRunBase Copy(DocumentModelCopyManager copyManager) {
			var targetPT = copyManager.TargetPieceTable;
			var targetPos = copyManager.TargetPosition;
			ContentControlBase controlCopy = copyManager.PopLastInsertedContentControl();
			if (controlCopy.Type == ContentControlType.Group) copyManager.CurrentContentControlGroup = null;
			var runIndex = targetPT.InsertContentControlEndRunCore(controlCopy, targetPos.ParagraphIndex, targetPos.LogPosition, false);
			var newRun = targetPT.Runs[runIndex];
			controlCopy.EndRunIndex = runIndex;
			copyManager.ContentControlsToUpdate.Add(controlCopy);
			CopyCore(copyManager, newRun);
			return newRun;
		}
	}
}
