/*
 * Walks the matches of a search string inside a document range, one FindNext call at a time,
 * forward or backward. The base class keeps a search window from startPosition to endPosition,
 * which is reset to the full MinValue..MaxValue span. Each FindNext lets the subclass clamp the
 * window to the range, runs the subclass's search strategy over it, stores the match as
 * CurrentResult and narrows the window past it. Replace swaps out the current match and lets the
 * subclass adjust the window for the change in length.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Layout;

	#region NativeSearchResultBase
	public abstract class NativeSearchResultBase : ISearchResult {
		#region Fields
		readonly string findText;
		readonly SearchOptions options;
		readonly DocumentRange range;
		readonly NativeSubDocument document;
		readonly ISearchStrategy textSearch;
		DocumentRange currenResult;
		DocumentLogPosition startPosition;
		DocumentLogPosition endPosition;
		#endregion
		protected abstract void UpdateSearchInterval();
		protected abstract ISearchStrategy CreateTextSearch();
		protected abstract void ChangeSearchInterval(RunInfo rangeInfo);
		protected abstract void ChangeSearchIntervalAfterReplace(int deltaLength);
		protected NativeSearchResultBase(NativeSubDocument document, string findText, SearchOptions searchOptions, DocumentRange range) {
			Guard.ArgumentNotNull(document, "document");
			Guard.ArgumentNotNull(range, "range");
			// document is assigned before CreateTextSearch runs, because the overrides called from
			// this constructor read Document.PieceTable.
			this.document = document;
			if (String.IsNullOrEmpty(findText))
				Exceptions.ThrowArgumentException("findText", findText);
			this.findText = findText;
			this.options = searchOptions;
			this.range = range;
			this.textSearch = CreateTextSearch();
			SetInitialState();
		}
		#region ISearchResult implementation
		public DocumentRange CurrentResult { get { return currenResult; } }
		#endregion
		#region Properties
		protected DocumentLogPosition StartPosition { get { return startPosition; } set { startPosition = value; } }
		protected DocumentLogPosition EndPosition { get { return endPosition; } set { endPosition = value; } }
		protected DocumentRange Range { get { return range; } }
		protected string FindText { get { return findText; } }
		protected CYMENEX.IxriVik.Model.SearchOptions SearchOptions { get { return (CYMENEX.IxriVik.Model.SearchOptions)options; } }
		protected NativeSubDocument Document { get { return document; } }
		protected IVisibleTextFilter VisibleTextFilter { get { return document.PieceTable.VisibleTextFilter; } }
		#endregion
		/// <summary>
		/// MinValue and MaxValue leave the clamping to the first UpdateSearchInterval; Reset calls
		/// this to restart a search.
		/// </summary>
		protected void SetInitialState() {
			this.currenResult = null;
			this.startPosition = DocumentLogPosition.MinValue;
			this.endPosition = DocumentLogPosition.MaxValue;
		}
		public virtual bool FindNext() {
			UpdateSearchInterval();
			// A window whose start lies past its end means the range is used up.
			if (startPosition > endPosition)
				return false;
			RunInfo rangeInfo = textSearch.Match(FindText, SearchOptions, startPosition, endPosition).Value;
			if (rangeInfo == null)
				return false;
			currenResult = CreateDocumentRange(rangeInfo);
			ChangeSearchInterval(rangeInfo);
			return true;
		}
		public virtual void Replace(string replaceWith) {
			Guard.ArgumentNotNull(replaceWith, "replaceWith");
			// With no match yet or an empty match, Replace does nothing; a null replaceWith throws
			// before that check.
			if (CurrentResult == null || CurrentResult.Length == 0)
				return;
			// Document.Replace reports the change in length, which the subclass uses to move the
			// window.
			int deltaLength = this.Document.Replace(CurrentResult, replaceWith);
			ChangeSearchIntervalAfterReplace(deltaLength);
		}
		/// <summary>
		/// The range length is the match end minus its start: a match from 20 to 23 gives 3.
		/// </summary>
		protected virtual DocumentRange CreateDocumentRange(RunInfo rangeInfo) {
			NativeDocumentPosition start = new NativeDocumentPosition(this.Document.MainDocument, rangeInfo.Start);
			return document.CreateRange(start, rangeInfo.End.LogPosition - rangeInfo.Start.LogPosition);
		}
		#region ISearchResult Members
		public void Reset() {
			SetInitialState();
		}
		#endregion
	}
	#endregion
	#region NativeSearchResultForword
	public class NativeSearchResultForward : NativeSearchResultBase {
		public NativeSearchResultForward(NativeSubDocument document, string findText, SearchOptions searchOptions, DocumentRange range)
			: base(document, findText, searchOptions, range) {
		}
		/// <summary>
		/// Start only moves forward, because taking the max with the range start keeps progress
		/// from earlier calls. End is recomputed on each call from the visible position of the
		/// range end, capped at the document end. With range 10..50 and a match at 20, the next
		/// call searches from the next visible position after 20 up to 50.
		/// </summary>
		protected override void UpdateSearchInterval() {
			StartPosition = Algorithms.Max(StartPosition, Range.Start.LogPosition);
			EndPosition = GetVisibleEndPosition();
		}
		protected override void ChangeSearchInterval(RunInfo rangeInfo) {
			StartPosition = VisibleTextFilter.GetNextVisibleLogPosition(rangeInfo.Start, true);
		}
		protected override ISearchStrategy CreateTextSearch() {
			return new TextSearchByStringForwardStrategy(Document.PieceTable);
		}
		protected override void ChangeSearchIntervalAfterReplace(int deltaLength) {
			// The start shifts by the change in length: a replacement that grows the text by 2
			// moves a start of 21 to 23.
			StartPosition += deltaLength;
		}
		DocumentLogPosition GetVisibleEndPosition() {
			DocumentModelPosition modelPosition = ((NativeDocumentPosition)Range.End).Position;
			DocumentLogPosition pos = VisibleTextFilter.GetVisibleLogPosition(modelPosition);
			return Algorithms.Min(pos, Document.PieceTable.DocumentEndLogPosition);
		}
	}
	#endregion
	#region NativeSearchResultBackWord
	public class NativeSearchResultBackward : NativeSearchResultBase {
		public NativeSearchResultBackward(NativeSubDocument document, string findText, SearchOptions searchOptions, DocumentRange range)
			: base(document, findText, searchOptions, range) {
		}
		/// <summary>
		/// Start is reset to the range start on each call, while end can only shrink, to the
		/// minimum of its previous value and the range end capped at the document end.
		/// </summary>
		protected override void UpdateSearchInterval() {
			StartPosition = Range.Start.LogPosition;
			DocumentLogPosition rangeEnd = Algorithms.Min(Range.End.LogPosition, Document.PieceTable.DocumentEndLogPosition);
			EndPosition = Algorithms.Min(EndPosition, rangeEnd);
		}
		protected override void ChangeSearchInterval(RunInfo rangeInfo) {
			// End moves to the previous visible position before the match end, so the next search
			// looks only to its left.
			EndPosition = VisibleTextFilter.GetPrevVisibleLogPosition(rangeInfo.End, true);
		}
		protected override ISearchStrategy CreateTextSearch() {
			return new TextSearchByStringBackwardStrategy(Document.PieceTable);
		}
		protected override void ChangeSearchIntervalAfterReplace(int deltaLength) {
			StartPosition = CurrentResult.Start.LogPosition - 1;
		}
	}
	#endregion
}
