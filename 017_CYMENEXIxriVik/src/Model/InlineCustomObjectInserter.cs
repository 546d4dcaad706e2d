/*
 * Inserts an inline custom object, with a given display size, as a run one character long.
 * PerformInsert takes the last text-buffer index as the run's start. The helper copies that index,
 * the run index, the paragraph, the object and the size into a history item, then adds the item to
 * the document history and executes it.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Model
{
	#region InlineCustomObjectInserter
	public class InlineCustomObjectInserter : ObjectInserter
	{
		readonly IInlineCustomObject customObject;
		/// <summary>
		/// Passed unchanged to the history item as ActualSize; the object's own size is not
		/// consulted here.
		/// </summary>
		readonly Size actualSize;

		public InlineCustomObjectInserter(PieceTable pieceTable, IInlineCustomObject customObject, Size actualSize)
			: base(pieceTable)
		{
			TextLength = 1;
			this.customObject = customObject;
			this.actualSize = actualSize;
		}

		/// <summary>
		/// Returns false for every position, so Merge throws an internal exception if it is
		/// reached.
		/// </summary>
		public override bool CanMerge(DocumentLogPosition logPosition)
		{
			return false;
		}
		public override void Merge(DocumentLogPosition logPosition, ParagraphIndex paragraphIndex)
		{
			Exceptions.ThrowInternalException();
		}
		#region PerformInsert
		public override void PerformInsert(Paragraph paragraph, RunIndex runIndex, DocumentLogPosition logPosition, bool forceVisible)
		{
			// For a buffer of 10 characters this is 9, the index of the last character.
			int startBufferIndex = PieceTable.TextBuffer.Length - 1;

			InsertInlineCustomObjectRun(paragraph, runIndex, startBufferIndex, forceVisible);
		}
		#endregion

		void InsertInlineCustomObjectRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible)
		{
			InlineCustomObjectRunInsertedHistoryItem runInserted = new InlineCustomObjectRunInsertedHistoryItem(PieceTable);
			runInserted.ForceVisible = forceVisible;
			runInserted.RunIndex = where;
			runInserted.StartIndex = startIndex;
			runInserted.ParagraphIndex = paragraph.Index;
			runInserted.CustomObject = customObject;
			runInserted.ActualSize = actualSize;
			// Added to history before Execute, so the insertion is recorded before it is applied.
			DocumentModel.History.Add(runInserted);
			runInserted.Execute();
		}
	}
	#endregion
}
