/*
 * Inserts a table of RowCount by ColumnCount fixed-width columns at LogPosition. It applies the
 * document's simple table style when one exists, copies right-to-left direction from the paragraph
 * at that position, and joins the table with the preceding one, with formatting-change tracking
 * off from BeginExecute until EndExecute.
 */
namespace CYMENEX.IxriVik.Model {
	public class InsertTableAtLogPositionPieceTableCommand : PieceTableInsertObjectAtLogPositionCommand {
		bool oldTrackFormatting;
		public InsertTableAtLogPositionPieceTableCommand(PieceTable pieceTable, DocumentLogPosition logPosition, bool forceVisible)
			: base(pieceTable, logPosition, forceVisible) {
		}
		public int RowCount { get; set; }
		public int ColumnCount { get; set; }
		public int ColumnWidth { get; set; }
		public bool MatchHorizontalTableIndentsToTextEdge { get; set; }
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.None; } }
		protected internal override void BeginExecute() {
			// Saved so that EndExecute can restore it after the base end logic has run.
			oldTrackFormatting = DocumentModel.DocumentTrackChangesOptions.TrackFormatting;
			DocumentModel.DocumentTrackChangesOptions.TrackFormatting = false;
			base.BeginExecute();
		}
		protected internal override void EndExecute() {
			base.EndExecute();
			DocumentModel.DocumentTrackChangesOptions.TrackFormatting = oldTrackFormatting;
		}
		protected internal override void ExecuteCore() {
			// Read before InsertTable, so the direction comes from the paragraph that held the
			// position before the table existed.
			bool isTableRightToLeft = PieceTable.FindParagraph(LogPosition).RightToLeft;
			PieceTable.InsertTable(LogPosition, RowCount, ColumnCount, TableAutoFitBehaviorType.FixedColumnWidth, int.MinValue, ColumnWidth, ForceVisible, MatchHorizontalTableIndentsToTextEdge);
			// The last table in the collection is taken as the one just inserted.
			Table insertedTable = PieceTable.Tables.Last;
			int styleIndex = DocumentModel.TableStyles.GetTableSimpleStyle();
			// A negative index means no simple style was found, so the table keeps its default
			// style.
			if (styleIndex >= 0)
				insertedTable.StyleIndex = styleIndex;
			insertedTable.TableProperties.RightToLeft = isTableRightToLeft;
			PieceTable.JoinTableWithPrevious(insertedTable);
		}
	}
}
