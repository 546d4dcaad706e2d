/*
 * Records the insertion of a custom run so history can replay it; the held object is copied onto
 * the run just before the base insertion.
 */
namespace CYMENEX.IxriVik.Model.History {
	#region CustomRunInsertedHistoryItem
	public class CustomRunInsertedHistoryItem : RunInsertedHistoryItem<CustomRun> {
		public CustomRunInsertedHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public ICustomRunObject CustomRunObject { get; set; }
		protected override void InsertRun() {
			// Assigned before the base insertion, so the run already carries its object when it
			// enters the paragraph.
			Run.CustomRunObject = CustomRunObject;
			base.InsertRun();
		}
		protected override CustomRun CreateRun(Paragraph paragraph) {
			return new CustomRun(paragraph);
		}
	}
	#endregion
}
