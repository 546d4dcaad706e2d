/*
 * Inserts separator marker runs. All three inserters follow the same steps: build a history item,
 * point it at the last text-buffer index and the target paragraph and run, add it to the document
 * history, then execute it. The note separator variants share an abstract base whose factory
 * decides which note separator item is recorded. None of the inserters merges with neighbouring
 * input.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model {
	#region SeparatorTextRunInserter
	internal class SeparatorTextRunInserter : ObjectInserter {
		public SeparatorTextRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		/// <summary>
		/// Returns false for every position, so Merge throws an internal exception if it is
		/// reached.
		/// </summary>
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			SeparatorRunInsertedHistoryItem runInserted = CreateHistoryItem();
			runInserted.ForceVisible = forceVisible;
			runInserted.RunIndex = runIndex;
			// For a buffer of 10 characters the run starts at 9, the index of the last character.
			runInserted.StartIndex = PieceTable.TextBuffer.Length - 1;
			runInserted.ParagraphIndex = paragraph.Index;
			DocumentModel.History.Add(runInserted);
			runInserted.Execute();
		}
		/// <summary>
		/// Virtual, so a derived inserter can record a different SeparatorRunInsertedHistoryItem
		/// while reusing PerformInsert.
		/// </summary>
		protected virtual SeparatorRunInsertedHistoryItem CreateHistoryItem() {
			return new SeparatorRunInsertedHistoryItem(PieceTable);
		}
	}
	#endregion

	#region NoteSeparatorRunInserterBase
	/// <summary>
	/// Same insertion steps as SeparatorTextRunInserter, but typed to
	/// MarkRunInsertedHistoryItemBase and abstract in its factory. Each subclass only names the
	/// separator kind.
	/// </summary>
	abstract class NoteSeparatorRunInserterBase : ObjectInserter {
		public NoteSeparatorRunInserterBase(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public override bool CanMerge(DocumentLogPosition logPosition) {
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex) {
			Exceptions.ThrowInternalException();
		}
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible) {
			MarkRunInsertedHistoryItemBase runInserted = CreateHistoryItem();
			runInserted.ForceVisible = forceVisible;
			runInserted.RunIndex = runIndex;
			runInserted.StartIndex = PieceTable.TextBuffer.Length - 1;
			runInserted.ParagraphIndex = paragraph.Index;
			DocumentModel.History.Add(runInserted);
			runInserted.Execute();
		}
		/// <summary>
		/// Supplies the concrete note separator item; it is called once per PerformInsert.
		/// </summary>
		protected abstract MarkRunInsertedHistoryItemBase CreateHistoryItem();
	}
	#endregion

	#region NoteSeparatorRunInserter
	/// <summary>
	/// Records a plain note separator run.
	/// </summary>
	class NoteSeparatorRunInserter : NoteSeparatorRunInserterBase {
		public NoteSeparatorRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override MarkRunInsertedHistoryItemBase CreateHistoryItem() {
			return new NoteSeparatorRunInsertedHistoryItem(PieceTable);
		}
	}
	#endregion

	#region NoteContinuationSeparatorRunInserter
	/// <summary>
	/// Records a note continuation separator run.
	/// </summary>
	class NoteContinuationSeparatorRunInserter : NoteSeparatorRunInserterBase {
		public NoteContinuationSeparatorRunInserter(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override MarkRunInsertedHistoryItemBase CreateHistoryItem() {
			return new NoteContinuationSeparatorRunInsertedHistoryItem(PieceTable);
		}
	}
	#endregion
}
