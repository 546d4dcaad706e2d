/*
 * Run that marks where a content control starts.
 */
namespace CYMENEX.IxriVik.Model {
	public class ContentControlStartRun : ContentControlRunBase {
		public ContentControlStartRun(ContentControlBase contentControl, Paragraph paragraph)
			: base(contentControl, paragraph) {
		}

		public ContentControlStartRun(ContentControlBase contentControl, Paragraph paragraph, int startIndex, int length)
			: base(contentControl, paragraph, startIndex, length) {
		}

		public override RunType Type { get { return RunType.ContentControlStartRun; } }
		public override void Export(IDocumentModelExporter exporter) {
			exporter.Export(this);
		}
		/// <summary>
		/// Copying the start marker copies the control itself through ContentControl.Copy, which
		/// registers the copy with the copy manager, where the end run's copy later pops it.
		/// StartRunIndex is taken from the target position's run index, while the new run is read
		/// at the index returned by the insert.
		/// </summary>
		public override TextRunBase Copy(DocumentModelCopyManager copyManager) {
			var targetPT = copyManager.TargetPieceTable;
			var targetPos = copyManager.TargetPosition;
			ContentControlBase controlCopy= ContentControl.Copy(copyManager);
			var runIndex=targetPT.InsertContentControlStartRunCore(controlCopy, targetPos.ParagraphIndex, targetPos.LogPosition, false);
			controlCopy.StartRunIndex = targetPos.RunIndex;
			var newRun = targetPT.Runs[runIndex];
			CopyCore(copyManager,newRun);
			return newRun;
		}
	}
}
