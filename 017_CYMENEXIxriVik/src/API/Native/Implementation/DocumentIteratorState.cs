/*
 * Tracks where a walk over a piece table stands inside a requested character range, as run,
 * paragraph and section indices plus a current interval of log positions. The constructor only
 * clamps the range. Reset must run before the index properties are used, because it resolves the
 * range into start and end runs and takes snapshots of the run count and text length. The Check
 * methods then move the interval forward, and NextRun, NextParagraph and NextSection step the
 * indices until IsFinished turns true past the end run. CheckChanges realigns run indices after
 * runs were split between steps and returns false once the text length itself changed.
 */
using System;
using CYMENEX.Office.API.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
#region DocumentIteratorState

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region Document state class that contains current parametrs during iteration
	public class DocumentIteratorState
	{
		readonly PieceTable pieceTable;
		readonly UnitConverter unitConverter;
		readonly int start;
		readonly int length;
		readonly RunMergedCharacterPropertiesCachedResult getMergedCharacterPropertiesCachedResult;
		RunIndex currentRunIndex;
		RunIndex startRunIndex;
		RunIndex endRunIndex;
		ParagraphIndex currentParagraphIndex;
		ParagraphIndex startParagraphIndex;
		ParagraphIndex endParagraphIndex;
		DocumentLogPosition currentStartPosition;
		DocumentLogPosition currentEndPosition;
		DocumentLogPosition endPosition;
		SectionIndex currentSectionIndex;
		SectionIndex endSectionIndex;
		/// <summary>
		/// Characters of the current run that lie before the current interval; zero when the
		/// interval starts at the run's beginning.
		/// </summary>
		int currentRunLeftOffset;
		/// <summary>
		/// Run count taken in Reset and refreshed by CheckChanges; a mismatch with the live count
		/// means the run list changed.
		/// </summary>
		int runCount;
		/// <summary>
		/// True when the range starts inside its first run; CheckChanges uses it once to step the
		/// current run index by one.
		/// </summary>
		bool isFirstRunParted;
		string nextParagraphNumbering;
		int documentLength;
		bool isAtSplittedTextRun = false;		
		public DocumentIteratorState(PieceTable pieceTable, UnitConverter unitConverter, int start, int length) {
			this.pieceTable = pieceTable;
			this.unitConverter = unitConverter;
			this.start = start;
			// This is a local, not the field, which stays zero until Reset fills it.
			int documentLength = pieceTable.DocumentEndLogPosition.ToInt();
			// Clamps the length so the range ends at the document end, e.g. end 100, start 90 and
			// length 20 give 100 - 90 + 1 = 11.
			this.length = start + length - 1 <= documentLength ? length : documentLength - start + 1;
			this.getMergedCharacterPropertiesCachedResult = new RunMergedCharacterPropertiesCachedResult();
		}
		#region Properties
		public RunIndex CurrentRunIndex { get { return currentRunIndex; } }
		public RunIndex StartRunIndex { get { return startRunIndex; } }
		public RunIndex EndRunIndex { get { return endRunIndex; } }
		public ParagraphIndex CurrentParagraphIndex { get { return currentParagraphIndex; } }
		public SectionIndex CurrentSectionIndex { get { return currentSectionIndex; } }
		public TextRunBase CurrentRun { get { return pieceTable.Runs[currentRunIndex]; } }
		public ParagraphIndex RangeStartParagraphIndex { get { return startParagraphIndex; } }
		public ParagraphIndex RangeEndParagraphIndex { get { return endParagraphIndex; } }
		public SectionIndex RangeEndSectionIndex { get { return endSectionIndex; } }
		/// <summary>
		/// Compares the interval end, not its start, with the range start.
		/// </summary>
		public bool IsRangeStartPosition { get { return currentEndPosition.ToInt() == start; } }
		public bool IsAtTextRun { get {
			switch (pieceTable.Runs[currentRunIndex].Type) {
				case RunType.TextRun:
				case RunType.LineBreakRun:
				case RunType.MathEquationTextRun:
					return true;
				default:
					return false;
				}
			}
		}
		public bool IsCurrentRunVisible { get { return pieceTable.VisibleTextFilter.IsRunVisible(currentRunIndex); } }
		/// <summary>
		/// IsFinished is true only past the end run, whereas Finished is already true on it.
		/// </summary>
		public bool IsFinished { get { return currentRunIndex > endRunIndex; } }
		public bool IsDocumentStartPosition { get { return currentStartPosition.ToInt() == 0; } }
		public DocumentLogPosition CurrentPosition { get { return currentStartPosition; } }
		public DocumentLogPosition RangeEndPosition { get { return endPosition; } }
		public int IntervalLength { get { return currentEndPosition - currentStartPosition; } }
		public bool IsAtSplittedTextRun {
			get { return isAtSplittedTextRun; }
			set {  isAtSplittedTextRun = value; }
		}
		public bool Finished { get { return currentRunIndex == endRunIndex; } }
		#region Properties for internal use
		internal bool IsRunCountChanged { get { return !(runCount == pieceTable.Runs.Count); } }
		internal bool IsUnacceptableChanges { get { return !(documentLength == pieceTable.TextBuffer.Length); } }
		internal PieceTable PieceTable { get { return pieceTable; } }
		internal UnitConverter UnitConverter { get { return unitConverter; } }
		internal int IntCurrentPosition { get { return (int)currentStartPosition.ToInt(); } }
		#endregion
		#endregion
		#region Position iteration
		/// <summary>
		/// Returns false, changing nothing, when the text length differs from the Reset snapshot.
		/// If only the run count changed, it shifts the current run index by the run-count
		/// difference when inside a run, or by one when the first run was split. It then folds the
		/// left offset into the start position, shifts the end run by the same difference and takes
		/// a new snapshot.
		/// </summary>
		public bool CheckChanges() {
			if (IsRunCountChanged) {
				if (IsUnacceptableChanges)
					return false;
				if (currentRunLeftOffset != 0)
					currentRunIndex += pieceTable.Runs.Count - runCount;
				else if (isFirstRunParted) {
					++currentRunIndex;
					isFirstRunParted = false;
				}
				currentStartPosition += currentRunLeftOffset;
				currentRunLeftOffset = 0;
				endRunIndex += pieceTable.Runs.Count - runCount;
				runCount = pieceTable.Runs.Count;
			}
			return true;
		}
		/// <summary>
		/// Pulls an interval end that overshot the range back to it; once the interval start has
		/// reached the range end, it advances to the next run and returns false.
		/// </summary>
		public bool CheckRangeEnd() {
			if (currentEndPosition > endPosition) {
				currentEndPosition = endPosition;
			}
			if (currentStartPosition == endPosition) {
				NextRun();
				return false;
			}
			return true;
		}
		/// <summary>
		/// The right side is the current run's end when the interval end sits currentRunLeftOffset
		/// into the run: run start 9, length 6, offset 2 and interval end 11 give 15, so 14 is
		/// inside and 15 is not.
		/// </summary>
		public bool IsInCurrentRun(DocumentLogPosition nearestIteratorPosition) {
			return nearestIteratorPosition < currentEndPosition - currentRunLeftOffset + pieceTable.Runs[currentRunIndex].Length;
		}
		public void CheckCurrentPosition() {
			Update();
		}
		/// <summary>
		/// Starts the new interval where the previous one ended and stretches it to the given
		/// position.
		/// </summary>
		public void CheckToIteratorPosition(DocumentLogPosition nearestIteratorPosition) {
			Update();
			currentEndPosition = nearestIteratorPosition;
		}
		/// <summary>
		/// Sets both ends to the given position, leaving an empty interval there.
		/// </summary>
		public void CheckPosition(DocumentLogPosition nearestIteratorPosition) {
			currentEndPosition = nearestIteratorPosition;
			Update();
		}
		/// <summary>
		/// Stretches the interval from the previous end to the end of the current run, skipping the
		/// part already counted in the left offset.
		/// </summary>
		public void CheckToRunEnd() {
			Update();
			currentEndPosition += pieceTable.Runs[currentRunIndex].Length - currentRunLeftOffset;
		}
		public void NextParagraph() { currentParagraphIndex++; }
		public void NextRun() {
			currentRunIndex++;
			currentRunLeftOffset = 0;
		}
		public void NextSection() { currentSectionIndex++; }
		/// <summary>
		/// Adds the interval just consumed to the left offset, so later run-end calculations skip
		/// it.
		/// </summary>
		public void RecalcCurrentRunLeftOffset() {
			currentRunLeftOffset += currentEndPosition - currentStartPosition;
		}
		#endregion
		#region Reset current iteration-values
		public void Reset() {
			RunInfo info = pieceTable.FindRunInfo(new DocumentLogPosition(start), length + 1);
			runCount = pieceTable.Runs.Count;
			endPosition = info.End.LogPosition;
			startParagraphIndex = info.Start.ParagraphIndex;
			// Stored one past the last paragraph, as an exclusive bound.
			endParagraphIndex = info.End.ParagraphIndex + 1;
			startRunIndex = info.Start.RunIndex;
			currentRunIndex = startRunIndex;
			endRunIndex = info.End.RunIndex;
			currentParagraphIndex = info.Start.ParagraphIndex;
			currentSectionIndex = ResetCurrentSectionIndex();
			endSectionIndex = new SectionIndex(pieceTable.DocumentModel.Sections.Count);
			currentStartPosition = info.Start.LogPosition;
			currentEndPosition = currentStartPosition;
			currentRunLeftOffset = ResetCurrentLeftOffset();
			isFirstRunParted = currentRunLeftOffset != 0;
			nextParagraphNumbering = string.Empty;
			documentLength = pieceTable.TextBuffer.Length;
		}
		internal Field GetCurrentField() {
			return pieceTable.FindFieldByRunIndex(currentRunIndex);
		}
		void Update() {
			currentStartPosition = currentEndPosition;
		}
		/// <summary>
		/// Returns -1 for piece tables other than the main one. Otherwise it returns the section
		/// before the first one that starts after the current paragraph, e.g. first paragraphs 0,
		/// 10 and 20 with paragraph 12 give section 1. If no section starts later, it returns the
		/// last section.
		/// </summary>
		SectionIndex ResetCurrentSectionIndex() {
			if(!(pieceTable.IsMain))
				return new SectionIndex(-1);
			System.Collections.Generic.IList<Section> sections = pieceTable.DocumentModel.Sections.InnerList;
			int count = sections.Count;
			for (int i = 0; i < count; i++) {
				if (sections[i].FirstParagraphIndex > currentParagraphIndex)
					return new SectionIndex(i - 1);
			}
			return new SectionIndex(count - 1);
		}
		int ResetCurrentFieldIndex() {
			int count = pieceTable.Fields.Count;
			for (int i = 0; i < count; i++) {
				if (pieceTable.Fields[i].Result.Start > currentRunIndex)
					return i;
			}
			return 0;
		}
		/// <summary>
		/// Sums run lengths up to and including the current run to get that run's end, then returns
		/// the start position's distance from the run start: lengths 5, 4, 6, run 2 and position 11
		/// give 6 - (15 - 11) = 2.
		/// </summary>
		int ResetCurrentLeftOffset() {
			int offset = 0;
			for (RunIndex i = new RunIndex(0); i <= currentRunIndex; i++)
				offset += pieceTable.Runs[i].Length;
			return pieceTable.Runs[currentRunIndex].Length - (offset - currentStartPosition.ToInt());
		}
		/// <summary>
		/// Merges the current run's character formatting with theme fonts resolved, reusing the
		/// cached-result field, and wraps it with the run's style name and visibility.
		/// </summary>
		internal NativeReadOnlyTextProperties GetCurrentRunTextProperties() {
			MergedCharacterProperties mergedProps = this.CurrentRun.GetMergedCharacterProperties(getMergedCharacterPropertiesCachedResult, CharacterPropertiesMergerFlags.ResolveThemeFonts);
			CharacterFormattingInfo characterFormattingInfo = mergedProps.Info;
			NativeReadOnlyTextProperties result = new NativeReadOnlyTextProperties(characterFormattingInfo, CurrentRun.DocumentModel, CurrentRun.CharacterStyle.StyleName, IsCurrentRunVisible);
			return result;
		}
		#endregion
	}
	#endregion
}
#endregion
