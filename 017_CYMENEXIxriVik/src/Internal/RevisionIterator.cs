/*
 * Walks a piece table run by run and yields each tracked revision found at the current position as
 * an IRevisionInfo. RevisionIterator keeps a RevisionIteratorPosition and, at each run, asks its
 * object revision iterator first and its bookmark revision iterator second; only when both return
 * null does it step to the next run. The run iterators in this file remember the last run they
 * covered, so asking again at the same run returns null and the walk moves on. A change of the
 * piece table's Version rebuilds both sub-iterators before the walk continues. CanJoin chooses
 * between reporting single runs or fields and merging neighbouring runs that carry the same
 * revision.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.Internal {
	/// <summary>
	/// Document position that also caches the table cell of its paragraph; the table-revision
	/// checks of the run iterators read that cell at every run.
	/// </summary>
	public class RevisionIteratorPosition : DocumentModelPosition {
		public RevisionIteratorPosition(PieceTable pieceTable, DocumentLogPosition logPosition)
			: base(pieceTable) {
			LogPosition = logPosition;
			// The Update override below refreshes TableCell after the base update, so the cell
			// matches the paragraph resolved from the log position.
			Update();
		}
		public RevisionIteratorPosition(DocumentModelPosition position) : base(position.PieceTable) {
			CopyFrom(position);
			// TableCell is looked up right after copying so that it belongs to the copied
			// paragraph.
			TableCell = Paragraph.GetCell();
		}
		public TableCell TableCell { get; private set; }
		public override void Update() {
			base.Update();
			TableCell = Paragraph.GetCell();
		}
		/// <summary>
		/// Moves to the first character of the following run; on the last run it returns false and
		/// leaves the position unchanged.
		/// </summary>
		public bool MoveToNextRun() {
			RunIndex nextRunIndex = RunIndex + 1;
			// With 5 runs the last index is 4, so from run 4 the candidate 5 is out of range and
			// the walk ends.
			if (nextRunIndex > new RunIndex(PieceTable.Runs.Count - 1))
				return false;
			TextRunBase prevRun = PieceTable.Runs[RunIndex];
			TextRunBase nextRun = PieceTable.Runs[nextRunIndex];
			// Crossing into another paragraph advances ParagraphIndex by exactly one and re-reads
			// the cell; within a paragraph TableCell is kept.
			if (prevRun.Paragraph != nextRun.Paragraph) {
				ParagraphIndex++;
				TableCell = Paragraph.GetCell();
			}
			// Subtracting RunOffset lands on the next run's start even from mid-run: at
			// LogPosition 105 with RunOffset 5 in a 12-character run, 105 + 12 - 5 = 112.
			LogPosition += prevRun.Length - RunOffset;
			RunStartLogPosition = LogPosition;
			RunIndex = nextRunIndex;
			return true;
		}
	}
	public class RevisionIterator : IEnumerator<IRevisionInfo> {
		#region Fields
		/// <summary>
		/// True by default, so runs with matching revisions are merged into one reported range.
		/// </summary>
		bool canJoin = true;
		bool isFinished = false;
		#endregion
		public RevisionIterator(PieceTable pieceTable, DocumentLogPosition startPosition) {
			PieceTable = pieceTable;
			// Builds the position and both sub-iterators; a start past the document end leaves the
			// iterator finished at once.
			Reset(startPosition);
		}
		public RevisionIterator(PieceTable pieceTable)
			: this(pieceTable, DocumentLogPosition.Zero) {
		}
		#region Properties
		public IRevisionInfo Current { get; private set; }
		int Version { get; set; }
		PieceTable PieceTable { get; set; }
		CompositeObjectRevisionIterator ObjectRevisionIterator { get; set; }
		CompositeBookmarkRevisionIterator BookmarkRevisionIterator { get; set; }
		RevisionIteratorPosition Position { get; set; }
		DocumentModel DocumentModel { get { return PieceTable.DocumentModel; } }
		public bool CanJoin { get { return canJoin; } set { canJoin = value; } }
		bool IsFinished { get { return isFinished; } set { isFinished = value; } }
		#endregion
		public bool MoveNext() {
			// After an edit (Version differs) the sub-iterators are recreated at the current
			// Position; the new ones have no record of runs already reported.
			if (PieceTable.Version != Version)
				ResetCore();
			while (!IsFinished) {
				// Position is not advanced after a hit, so the next call asks again at this run
				// and relies on the sub-iterator returning null for what it already reported.
				IRevisionInfo objectRevisionInfo = ObjectRevisionIterator.GetRevisionInfo(Position, CanJoin);
				if (objectRevisionInfo != null) {
					Current = objectRevisionInfo;
					return true;
				}
				IRevisionInfo bookmarkRevisionInfo = BookmarkRevisionIterator.GetRevisionInfo(Position, CanJoin);
				if (bookmarkRevisionInfo != null) {
					Current = bookmarkRevisionInfo;
					return true;
				}
				// Only when neither sub-iterator reports anything does the walk advance; failing
				// to move past the last run ends iteration.
				IsFinished = !Position.MoveToNextRun();
			}
			// Current is cleared so nothing stale is seen after the end.
			Current = null;
			return false;
		}
		public void Reset(DocumentLogPosition logPosition) {
			Position = new RevisionIteratorPosition(PieceTable, logPosition);
			IsFinished = false;
			ResetCore();
		}
		public void Reset() {
			Reset(DocumentLogPosition.Zero);
		}
		/// <summary>
		/// Shared by Reset and by the version check in MoveNext; it keeps Position and IsFinished
		/// unless the position is now past the end.
		/// </summary>
		void ResetCore() {
			Version = PieceTable.Version;
			BookmarkRevisionIterator = new CompositeBookmarkRevisionIterator(PieceTable);
			ObjectRevisionIterator = CreateObjectRevisionIterator();
			// A position beyond DocumentEndLogPosition ends iteration; otherwise Update
			// re-resolves run, paragraph and cell, which an edit may have shifted.
			if (Position.LogPosition > PieceTable.DocumentEndLogPosition)
				IsFinished = true;
			else
				Position.Update();
		}
		CompositeObjectRevisionIterator CreateObjectRevisionIterator() {
			return new CompositeObjectRevisionIterator(PieceTable);
		}
		#region IEnumerator implementation
		object System.Collections.IEnumerator.Current {
			get {
				return Current;
			}
		}
		public void Dispose() {
		}
		#endregion
	}
	/// <summary>
	/// Helpers for deciding whether two neighbouring objects belong to the same revision.
	/// </summary>
	public abstract class ObjectRevisionIteratorBase {
		protected ObjectRevisionIteratorBase(PieceTable pieceTable) {
			PieceTable = pieceTable;
		}
		protected PieceTable PieceTable { get; private set; }
		protected DocumentModel DocumentModel { get {
			return PieceTable.DocumentModel;
			}
		}
		/// <summary>
		/// Two revisions match only when both exist and share piece table, revision Type and
		/// author; timestamps are not compared.
		/// </summary>
		protected bool AreCommonRevisionPropertiesEqual(RevisionBase currentRunRevision, RevisionBase nextRunRevision) {
			if (currentRunRevision == null || nextRunRevision == null)
				return false;
			if (currentRunRevision.PieceTable != nextRunRevision.PieceTable)
				return false;
			if (currentRunRevision.Type != nextRunRevision.Type)
				return false;
			if (!currentRunRevision.IsAuthoredBy(nextRunRevision.Author))
				return false;
			return true;
		}
		/// <summary>
		/// Each side counts as changed only when its actual index differs from the revision index,
		/// and then by its actual index: actual 4 over revisions 2 and 7 gives 4 and 4, equal;
		/// actual 3 over revision 3 gives null, which differs from actual 3 over revision 5.
		/// </summary>
		protected bool AreIndexChangeEqual(int currentObjectActualIndex, int currentRevisionIndex, int nextObjectActualIndex, int nextRevisionIndex) {
			int? currentIndexDiff = null;
			int? nextIndexDiff = null;
			if (currentObjectActualIndex != currentRevisionIndex)
				currentIndexDiff = currentObjectActualIndex;
			if (nextObjectActualIndex != nextRevisionIndex)
				nextIndexDiff = nextObjectActualIndex;
			return currentIndexDiff == nextIndexDiff;
		}
		/// <summary>
		/// Converts both index types with ToInt and compares as plain integers.
		/// </summary>
		protected bool AreIndexChangeEqual<T>(IConvertToInt<T> currentActualIndex, IConvertToInt<T> currentRevisionIndex, IConvertToInt<T> nextActualIndex, IConvertToInt<T> nextRevisionIndex) where T : struct {
			return AreIndexChangeEqual(currentActualIndex.ToInt(), currentRevisionIndex.ToInt(), nextActualIndex.ToInt(), nextRevisionIndex.ToInt());
		}
	}
	public abstract class RunRevisionIteratorBase<T> : ObjectRevisionIteratorBase, IRevisionIterator where T : Revision {
		protected RunRevisionIteratorBase(PieceTable pieceTable)
			: base(pieceTable) {
			// DontCare marks that no run has been covered yet, so the first request is always
			// evaluated.
			LastCheckedRunIndex = RunIndex.DontCare;
		}
		#region IRevisionIterator
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			if (IsChecked(position))
				return null;
			return GetRevisionInfoCore(position, canJoin);
		}
		#endregion
		protected abstract T GetRevision(TextRunBase run);
		protected abstract IRevisionInfo CreateRevisionInfo(T revision, RunIndex first, RunIndex last);
		protected abstract bool IsPartOfTableRevision(RevisionIteratorPosition position);
		protected RunIndex LastCheckedRunIndex { get; set; }
		/// <summary>
		/// A position at or before the last covered run is skipped: with LastCheckedRunIndex 7, run
		/// 5 returns true and run 8 false.
		/// </summary>
		bool IsChecked(RevisionIteratorPosition position) {
			if (LastCheckedRunIndex == RunIndex.DontCare)
				return false;
			if (position.RunIndex > LastCheckedRunIndex)
				return false;
			return true;
		}
		IRevisionInfo GetRevisionInfoCore(RevisionIteratorPosition position, bool canJoin) {
			// Runs in a table row that carries the same kind of revision yield nothing, and
			// LastCheckedRunIndex is left untouched.
			if (IsPartOfTableRevision(position))
				return null;
			TextRunBase run = PieceTable.Runs[position.RunIndex];
			T revision = GetRevision(run);
			if (revision == null)
				return null;
			RunInterval interval;
			// Without joining, one run is reported, or a whole field when the run is a field code
			// or field result end run, so a field is never split.
			if (!canJoin) {
				RunIndex index1 = position.RunIndex;
				Field field = GetField(index1);
				if (field != null) {
					LastCheckedRunIndex = field.LastRunIndex;
					return CreateRevisionInfo(revision, field.FirstRunIndex, field.LastRunIndex);
				}
				else {
					LastCheckedRunIndex = index1;
					return CreateRevisionInfo(revision, index1, index1);
				}
			}
			// With joining, the reported range grows in both directions over runs with the same
			// revision, and everything up to its end is marked covered.
			interval = GetRevisionInterval(run, position.RunIndex);
			LastCheckedRunIndex = interval.End;
			return CreateRevisionInfo(revision, interval.Start, interval.End);
		}
		protected virtual bool HasSameRevision(TextRunBase currentRun, TextRunBase nextRun) {
			return AreCommonRevisionPropertiesEqual(GetRevision(currentRun), GetRevision(nextRun));
		}
		/// <summary>
		/// Scans backward then forward from runIndex while neighbours share the revision; each loop
		/// overshoots by one and the step after it steps back. With runs 1 and 2 matching run 3 but
		/// run 0 not, the start goes 3, 2, 1, 0, stops, and returns to 1.
		/// </summary>
		RunInterval GetRevisionInterval(TextRunBase currentRun, RunIndex runIndex) {
			RunIndex startIndex = runIndex;
			do {
				// A field code or end run makes the scan jump over the whole field before
				// comparing, so fields are kept whole without checking their inner runs.
				Field field = GetField(startIndex);
				if (field != null)
					startIndex = field.FirstRunIndex;
				startIndex--;
			}
			while (startIndex >= RunIndex.Zero && HasSameRevision(PieceTable.Runs[startIndex], currentRun));
			startIndex++;
			RunIndex endIndex = runIndex;
			// The forward scan stops at the last run of the piece table.
			RunIndex lastRunIndex = new RunIndex(PieceTable.Runs.Count - 1);
			do {
				Field field = GetField(endIndex);
				if (field != null)
					endIndex = field.LastRunIndex;
				endIndex++;
			}
			while (endIndex <= lastRunIndex && HasSameRevision(PieceTable.Runs[endIndex], currentRun));
			endIndex--;
			return new RunInterval(startIndex, endIndex);
		}
		/// <summary>
		/// Only field code runs and the field result end run are resolved to their field; every
		/// other run yields null, even one inside a field result.
		/// </summary>
		Field GetField(RunIndex runIndex) {
			TextRunBase run = PieceTable.Runs[runIndex];
			if (run is FieldCodeRunBase || run is FieldResultEndRun)
				return PieceTable.FindFieldByRunIndex(runIndex);
			return null;
		}
	}
	public class DeleteRevisionIterator : RunRevisionIteratorBase<DeleteRevision> {
		public DeleteRevisionIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override DeleteRevision GetRevision(TextRunBase run) {
			return run.InnerRevisions?.DeleteRevision;
		}
		protected override IRevisionInfo CreateRevisionInfo(DeleteRevision revision, RunIndex first, RunIndex last) {
			return new DeleteRevisionInfo(PieceTable, revision.Author, revision.DateTime, first, last);
		}
		protected override bool IsPartOfTableRevision(RevisionIteratorPosition position) {
			// Run deletions are not reported when the enclosing table row itself carries a delete
			// revision.
			return position.TableCell?.Row?.InnerRevisions?.DeleteRevision != null;
		}
	}
	public class InsertRevisionIterator : RunRevisionIteratorBase<InsertRevision> {
		public InsertRevisionIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override InsertRevision GetRevision(TextRunBase run) {
			return run.InnerRevisions?.InsertRevision;
		}
		protected override IRevisionInfo CreateRevisionInfo(InsertRevision revision, RunIndex first, RunIndex last) {
			return new InsertRevisionInfo(PieceTable, revision.Author, revision.DateTime, first, last);
		}
		protected override bool IsPartOfTableRevision(RevisionIteratorPosition position) {
			// Run insertions are not reported when the enclosing table row itself carries an
			// insert revision.
			return position.TableCell?.Row?.InnerRevisions?.InsertRevision != null;
		}
	}
	public class RunPropertiesChangeRevisionIterator : RunRevisionIteratorBase<RunPropertiesChangeRevision> {
		public RunPropertiesChangeRevisionIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override RunPropertiesChangeRevision GetRevision(TextRunBase run) {
			return run.InnerRevisions?.PropertiesChangeRevision;
		}
		protected override IRevisionInfo CreateRevisionInfo(RunPropertiesChangeRevision revision, RunIndex first, RunIndex last) {
			return new RunPropertiesChangeRevisionInfo(PieceTable, revision.Author, revision.DateTime, first, last);
		}
		protected override bool IsPartOfTableRevision(RevisionIteratorPosition position) {
			// Property changes on runs are reported whatever revision the table row has.
			return false;
		}
		/// <summary>
		/// The parameters are declared as (nextRun, currentRun), so when GetRevisionInterval passes
		/// the neighbour first, currentRun here is the run the scan started from.
		/// </summary>
		protected override bool HasSameRevision(TextRunBase nextRun, TextRunBase currentRun) {
			if (!base.HasSameRevision(currentRun, nextRun))
				return false;
			RunPropertiesChangeRevision revision1 = GetRevision(currentRun);
			RunPropertiesChangeRevision revision2 = GetRevision(nextRun);
			// Character style indexes must have changed the same way, as defined by
			// AreIndexChangeEqual.
			if (!AreIndexChangeEqual(currentRun.CharacterStyleIndex, revision1.StyleIndex, nextRun.CharacterStyleIndex, revision2.StyleIndex))
				return false;
			// Runs match when the difference between their revision and actual character
			// properties is equal, not when the properties themselves are equal.
			return ArePropertiesChangeEqual(currentRun.CharacterProperties, revision1.Properties, nextRun.CharacterProperties, revision2.Properties);
		}
		bool ArePropertiesChangeEqual(CharacterProperties currentRunActualCharacterProperties, CharacterProperties currentRunRevisionCharacterProperties, CharacterProperties nextRunActualCharacterProperties, CharacterProperties nextRunRevisionCharacterProperties) {
			CharacterFormattingBase currentDiff = GetCharacterPropertiesDiff(currentRunActualCharacterProperties, currentRunRevisionCharacterProperties);
			CharacterFormattingBase nextDiff = GetCharacterPropertiesDiff(nextRunActualCharacterProperties, nextRunRevisionCharacterProperties);
			return currentDiff.Equals(nextDiff);
		}
		/// <summary>
		/// Builds a fresh formatting object and lets ApplyPropertiesDiff fill it from the revision
		/// and actual property info.
		/// </summary>
		CharacterFormattingBase GetCharacterPropertiesDiff(CharacterProperties actualProperties, CharacterProperties revisionProperties) {
			CharacterFormattingBase diff = new CharacterFormattingBase(PieceTable, DocumentModel, 0, 0);
			CharacterProperties.ApplyPropertiesDiff(diff, revisionProperties.Info.Info, actualProperties.Info.Info, DocumentModel);
			return diff;
		}
	}
}
