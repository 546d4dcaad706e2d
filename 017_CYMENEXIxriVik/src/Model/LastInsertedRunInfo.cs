/*
 * Records the last inserted run for text, inline pictures and separators on top of the generic
 * LastInsertedRunInfo base. Only the text variant also keeps a log position. Reset sets that
 * position to -1, so TextInserter.CanMerge finds no match against a real insert position until
 * text is inserted again.
 */
namespace CYMENEX.IxriVik.Model {
	#region LastInsertedRunInfo
	public class LastInsertedRunInfo : LastInsertedRunInfo<TextRun, History.TextRunInsertedHistoryItem> {
		DocumentLogPosition logPosition;
		public DocumentLogPosition LogPosition { get { return logPosition; } set { logPosition = value; } }
		#region Reset
		public override void Reset(PieceTable pieceTable) {
			base.Reset(pieceTable);
			this.logPosition = new DocumentLogPosition(-1);
		}
		#endregion
	}
	#endregion
	#region LastInsertedInlinePictureRunInfo
	public class LastInsertedInlinePictureRunInfo : LastInsertedRunInfo<InlinePictureRun, History.InlinePictureRunInsertedHistoryItem> {
	}
	#endregion
	#region LastInsertedSeparatorRunInfo
	public class LastInsertedSeparatorRunInfo : LastInsertedRunInfo<SeparatorTextRun, History.SeparatorRunInsertedHistoryItem> {
	}
	#endregion
}
