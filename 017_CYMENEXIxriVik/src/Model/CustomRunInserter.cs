/*
 * Inserts a custom run object as a run one character long. PerformInsert takes the last
 * text-buffer index as the run's start. InsertCustomRun fills a history item with the run index,
 * paragraph, visibility flag and object, adds it to the document history and then executes it.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model
{
	#region CustomRunInserter
	public class CustomRunInserter : ObjectInserter
	{
		readonly ICustomRunObject customRunObject;

		public CustomRunInserter(PieceTable pieceTable, ICustomRunObject customRunObject)
			: base(pieceTable)
		{
            Guard.ArgumentNotNull(customRunObject, "customRunObject");
			// A TextLength of 1 means the object takes exactly one character position in the text.
			TextLength = 1;
			this.customRunObject = customRunObject;
		}


		/// <summary>
		/// Returns false for every position, so Merge below throws an internal exception if it is
		/// ever reached.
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
			// With a buffer of 10 characters this is 9, the index of the last character; an empty
			// buffer gives -1.
			int startBufferIndex = PieceTable.TextBuffer.Length - 1;

			InsertCustomRun(paragraph, runIndex, startBufferIndex, forceVisible);
		}
		#endregion

		void InsertCustomRun(Paragraph paragraph, RunIndex where, int startIndex, bool forceVisible)
		{
			CustomRunInsertedHistoryItem runInserted = new CustomRunInsertedHistoryItem(PieceTable);
			runInserted.ForceVisible = forceVisible;
			runInserted.RunIndex = where;
			runInserted.StartIndex = startIndex;
			runInserted.ParagraphIndex = paragraph.Index;
			runInserted.CustomRunObject = customRunObject;
			// The item is registered in the history first and only then executed, so the insertion
			// is recorded before it is applied.
			DocumentModel.History.Add(runInserted);
			runInserted.Execute();
		}
	}
	#endregion
}
