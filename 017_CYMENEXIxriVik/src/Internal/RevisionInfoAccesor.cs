/*
 * Looks up revision information for a document model position by asking a fixed list of revision
 * iterators in turn and returning the first non-null answer. The position is wrapped once, and its
 * piece table is used to build the iterators.
 */
#pragma warning disable // Ignore all compiler and resharper warnings
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Internal
{
	#region RevisionInfoAccesor 
	public static class RevisionInfoAccesor
	{
		public static IRevisionInfo GetRevisionInfo(DocumentModelPosition modelPosition, bool canJoin)
		{
			RevisionIteratorPosition position = new RevisionIteratorPosition(modelPosition);
			// Array order sets precedence: when several iterators match, the earlier one wins, so
			// style revisions are reported before insert or delete revisions.
			foreach (IRevisionIterator iterator in CreateIterators(position.PieceTable))
			{
				IRevisionInfo revisionInfo = iterator.GetRevisionInfo(position, canJoin);
				if (revisionInfo != null)
					return revisionInfo;
			}
			// Null means no iterator recognized the position.
			return null;
		}
		/// <summary>
		/// A fresh set is built on every lookup, so no iterator state carries over between calls.
		/// </summary>
		static IRevisionIterator[] CreateIterators(PieceTable pieceTable)
		{
			return new IRevisionIterator[] {
				new ParagraphStyleRevisionIterator(pieceTable),
				new CharacterStyleRevisionIterator(pieceTable),
				new MoveFromBookmarkIterator(pieceTable),
				new MoveToBookmarkIterator(pieceTable),
				new DeleteRevisionIterator(pieceTable),
				new InsertRevisionIterator(pieceTable),
				new RunPropertiesChangeRevisionIterator(pieceTable),
				new ParagraphPropertiesChangeRevisionIterator(pieceTable),
				new SectionPropertiesChangeRevisionIterator(pieceTable),
				new TableCellSplitRevisionIterator(pieceTable),
				new TableCellMergeRevisionIterator(pieceTable),
				new TableCellDeleteRevisionIterator(pieceTable),
				new TableCellInsertRevisionIterator(pieceTable),
				new TableCellPropertiesChangeRevisionIterator(pieceTable),
				new TableRowDeleteRevisionIterator(pieceTable),
				new TableRowInsertRevisionIterator(pieceTable),
				new TableRowPropertiesChangeIterator(pieceTable),
				new TableRevisionIterator(pieceTable)
		   };
		}
	}
   #endregion
}
