/*
 * History items that cut text runs at several points, differing in how they locate the cuts, and
 * record each cut as a RunSplitLocation for the base class. TextRunMultiSplitHistoryItem<T> cuts a
 * single run at offsets taken from its Positions, while MultipleTextRunSplitHistoryItem cuts
 * wherever document log positions fall inside runs.
 */
using System.Collections.Generic;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Model.History {
	#region RunSplitLocation
	/// <summary>
	/// Immutable record of one cut: its paragraph, a run index and the split offset.
	/// </summary>
	public class RunSplitLocation {
		readonly RunIndex runIndex;
		readonly ParagraphIndex paragraphIndex;
		readonly int splitOffset;
		public RunSplitLocation(ParagraphIndex paragraphIndex, RunIndex runIndex, int splitOffset) {
			this.paragraphIndex = paragraphIndex;
			this.runIndex = runIndex;
			this.splitOffset = splitOffset;
		}
		public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }
		public RunIndex RunIndex { get { return runIndex; } }
		public int SplitOffset { get { return splitOffset; } }
	}
	#endregion
	#region TextRunMultiSplitHistoryItem<T>
	public class TextRunMultiSplitHistoryItem<T> : TextRunMultiSplitHistoryItemBase {
		IList<SplitPosition<T>> positions;
		public TextRunMultiSplitHistoryItem(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public ParagraphIndex ParagraphIndex { get; set; }
		public RunIndex RunIndex { get; set; }
		public IList<SplitPosition<T>> Positions {
			get { return positions; }
			set { positions = value; }
		}
		protected override void PerformPreliminarySplit(List<RunIndex> targetPositions, List<TextRunBase> insertedRuns, List<RunSplitLocation> runSplitLocations) {
			int prevSplitPosition = 0;
			int count = positions.Count;
			for (int i = 0; i < count; i++) {
				// Offsets are made relative to the previous cut, so From values 3 and 7 give
				// splits of 3 and then 4. From values must ascend; a repeated From or a From of 0
				// gives 0 and is skipped.
				int splitPosition = positions[i].From - prevSplitPosition;
				if (splitPosition == 0)
					continue;
				SplitCore(targetPositions, insertedRuns, ParagraphIndex, RunIndex, splitPosition);
				// The recorded run index grows with the number of runs inserted so far.
				runSplitLocations.Add(new RunSplitLocation(ParagraphIndex, RunIndex + insertedRuns.Count - 1, splitPosition));
				prevSplitPosition = positions[i].From;
			}
		}
	}
	#endregion
	#region MultipleTextRunSplitHistoryItem
	public class MultipleTextRunSplitHistoryItem : TextRunMultiSplitHistoryItemBase {
		List<DocumentLogPosition> positions;
		public MultipleTextRunSplitHistoryItem(PieceTable pieceTable)
			: base(pieceTable) {
		}
		public List<DocumentLogPosition> Positions {
			get { return positions; }
			set { positions = value; }
		}
		protected override void PerformPreliminarySplit(List<RunIndex> targetPositions, List<TextRunBase> insertedRuns, List<RunSplitLocation> runSplitLocations) {
			PositionsDocumentModelIterator iterator = new PositionsDocumentModelIterator(PieceTable);
			DocumentModelPosition pos = new DocumentModelPosition(PieceTable);
			int count = positions.Count;
			for (int i = 0; i < count; i++) {
				pos.LogPosition = positions[i];
				// The iterator only moves forward, so Positions must ascend; a position already at
				// a run start, with offset 0, needs no cut.
				iterator.MoveForwardCore(pos);
				if (pos.RunOffset == 0)
					continue;
				SplitCore(targetPositions, insertedRuns, pos.ParagraphIndex, pos.RunIndex, pos.RunOffset);
				runSplitLocations.Add(new RunSplitLocation(pos.ParagraphIndex, pos.RunIndex + insertedRuns.Count - 1, pos.RunOffset));
				// Making the cut point the new run start lets the next lookup continue from the
				// cut rather than from the old run start.
				pos.RunStartLogPosition = pos.LogPosition;
			}
		}
	}
	#endregion
}
