/*
 * Moves a DocumentModelPosition forward to a new log position by walking the runs and paragraphs
 * of a piece table, updating its run index, run start and paragraph index in place. The caller
 * sets LogPosition first and then calls MoveForwardCore, which delegates to the update routine.
 */
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Model.History {
	#region PositionsDocumentModelIterator
	public class PositionsDocumentModelIterator {
		readonly PieceTable pieceTable;
		public PositionsDocumentModelIterator(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		/// <summary>
		/// Indices are only ever increased, so the new LogPosition must not lie before the current
		/// run start. Example: with runs of length 5 and 3 starting at 0 and the position in run 0,
		/// log position 6 gives run index 1 and run start 5.
		/// </summary>
		protected void UpdateModelPositionByLogPosition(DocumentModelPosition currentPosition) {
			Paragraph currentParagraph = PieceTable.Paragraphs[currentPosition.ParagraphIndex];
			DocumentLogPosition logPosition = currentPosition.LogPosition;
			// A position inside the current run, both ends included, needs no update.
			if (logPosition >= currentPosition.RunStartLogPosition && logPosition <= currentPosition.RunEndLogPosition)
				return;
			DocumentLogPosition runStartLogPosition = currentPosition.RunEndLogPosition + 1;
			currentPosition.RunIndex++;
			while (runStartLogPosition <= currentParagraph.EndLogPosition) {
				DocumentLogPosition runEndLogPosition = runStartLogPosition + PieceTable.Runs[currentPosition.RunIndex].Length;
				if (runEndLogPosition > logPosition)
					break;
				runStartLogPosition = runEndLogPosition;
				currentPosition.RunIndex++;
				currentPosition.RunStartLogPosition = runEndLogPosition;
			}
			// The scan ran past the end of the paragraph, so the search continues in the next one.
			if (runStartLogPosition > currentParagraph.EndLogPosition) {
				currentPosition.ParagraphIndex++;
				currentParagraph = PieceTable.Paragraphs[currentPosition.ParagraphIndex];
			}
			// Whole paragraphs are skipped by adding their length and run count, without visiting
			// each run.
			while (logPosition > currentParagraph.EndLogPosition) {
				runStartLogPosition += currentParagraph.Length;
				currentPosition.RunIndex += currentParagraph.LastRunIndex - currentParagraph.FirstRunIndex + 1;
				currentPosition.ParagraphIndex++;
				currentParagraph = PieceTable.Paragraphs[currentPosition.ParagraphIndex];
			}
			DocumentLogPosition runStartLogPos = runStartLogPosition;
			// Inside the target paragraph, advance run by run until the position falls within one.
			while (logPosition >= runStartLogPos + PieceTable.Runs[currentPosition.RunIndex].Length) {
				runStartLogPos += PieceTable.Runs[currentPosition.RunIndex].Length;
				currentPosition.RunIndex++;
			}
			currentPosition.RunStartLogPosition = runStartLogPos;
		}
		protected internal void MoveForwardCore(DocumentModelPosition pos) {
			UpdateModelPositionByLogPosition(pos);
		}
	}
	#endregion
}
