/*
 * Event arguments for lookup-editor searches let a handler decide how matches of the typed text
 * are highlighted in display text. The derived types also let it supply suggestions or a filter
 * criteria. The base class keeps one highlighter delegate that maps (display text, field name) to
 * ranges or null. Its constructor installs a case-insensitive highlighter for every occurrence of
 * Text; each Highlight or SetHighlight call replaces it, and null or empty text clears it. Setting
 * Cancel runs CancelCore, which clears the highlighter and, in the derived classes, also marks the
 * suggestion task or the criteria as cancelled. The completion arguments wrap a search argument
 * object and read its values only when their properties are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;

namespace CYMENEX.XtraEditors.Controls {
	/// <summary>
	/// Represents the base class for arguments of search related display text highlighting events.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LookUpEditSearchHighlightEventArgs : EventArgs {
		/// <summary>
		/// Gets the editor's text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string EditorText { get; private set; }

		/// <summary>
		/// Gets a searched text.
		/// </summary>
		public string Text { get; private set; }

		/// <summary>
		/// Sets whether the search is cancelled.
		/// </summary>
		public bool Cancel {
			// Only true has an effect: assigning false does not undo an earlier cancel, and there
			// is no getter, so derived types expose the cancelled state through their own
			// properties.
			set {
				if (value) CancelCore();
			}
		}

		protected virtual void CancelCore() {
			// Null means no highlighting; derived overrides call this first and then record their
			// own cancelled state.
			highlighter = null;
		}

		/// <summary>Gets a delegate which turns "displayed text" and "displayed field" to search highlight ranges.</summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public Func<string, string, DisplayTextHighlightRange[]> GetHighlighter() {
			// Returns null after Cancel, after ClearHighlight, or after a Highlight call with null
			// or empty text.
			return highlighter;
		}

		public void HighlightFromStart(
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			// Uses the searched Text captured at construction.
			HighlightFromStart(Text, compareOptions);
		}
		public void HighlightFromStart(
			string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			// Null or empty text clears the highlighter and returns here, so text.Length below
			// never sees null.
			if (SetNoHighlight(text)) return;
			var ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			// The current culture's CompareInfo and the predicate are captured once, now, so the
			// delegate does not follow later culture changes. The range starts at 0 and spans the
			// length of the searched text; for text "ab" and display text "Abc" it is (0, 2).
			Func<string, bool> startsWith = IgnoreCaseComparisonFunctions.GetStartsWith(ci, compareOptions, text);
			SetHighlightRanges((displayText, _) => GetStartsWith(displayText, startsWith, length));
		}
		public void HighlightFromStart(
			string fieldName, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
		) {
			if (SetNoHighlight(text)) return;
			var ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			Func<string, bool> startsWith = IgnoreCaseComparisonFunctions.GetStartsWith(ci, compareOptions, text);
			// A null or empty field name means every field is highlighted, as in the overload
			// without a field.
			if (string.IsNullOrEmpty(fieldName)) {
				SetHighlightRanges((displayText, _) => GetStartsWith(displayText, startsWith, length));
				return;
			}
			// Field names are compared with ordinal string equality; any other field gets null,
			// meaning no range.
			SetHighlightRanges((displayText, field)
				=> field == fieldName ? GetStartsWith(displayText, startsWith, length) : null);
		}
		public void HighlightFromStart(
			string[] fieldNames, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			if (SetNoHighlight(text)) return;
			CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			Func<string, bool> startsWith = IgnoreCaseComparisonFunctions.GetStartsWith(ci, compareOptions, text);
			// A null or empty array falls back to highlighting in all fields.
			if (fieldNames == null || fieldNames.Length == 0) {
				SetHighlightRanges((displayText, _) => GetStartsWith(displayText, startsWith, length));
				return;
			}
			{
				// The set is built once here rather than on each highlighter call, and duplicate
				// names collapse.
				var fields = new HashSet<string>(fieldNames);
				SetHighlightRanges((displayText, field)
					=> !fields.Contains(field) ? null : GetStartsWith(displayText, startsWith, length));
			}
		}
		public void HighlightFirst(
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			HighlightFirst(Text, compareOptions);
		}
		public void HighlightFirst(
			string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			if (SetNoHighlight(text)) return;
			var ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			// The search starts at index 0, so only the first match is highlighted, and -1 from
			// indexOf yields null in GetContains. For text "b" in "abcb" the range is (1, 1).
			Func<string, int> indexOf = IgnoreCaseComparisonFunctions.GetIndexOf(ci, compareOptions, text, 0);
			SetHighlightRanges((displayText, _) => GetContains(displayText, indexOf, length));
		}
		public void HighlightFirst(
			string fieldName, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
		) {
			if (SetNoHighlight(text)) return;
			var ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			Func<string, int> indexOf = IgnoreCaseComparisonFunctions.GetIndexOf(ci, compareOptions, text, 0);
			if (string.IsNullOrEmpty(fieldName)) {
				SetHighlightRanges((displayText, _) => GetContains(displayText, indexOf, length));
				return;
			}
			SetHighlightRanges((displayText, field)
				=> field == fieldName ? GetContains(displayText, indexOf, length) : null);
		}
		public void HighlightFirst(
			string[] fieldNames, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			if (SetNoHighlight(text)) return;
			CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
			var length = text.Length;
			Func<string, int> indexOf = IgnoreCaseComparisonFunctions.GetIndexOf(ci, compareOptions, text, 0);
			if (fieldNames == null || fieldNames.Length == 0) {
				SetHighlightRanges((displayText, _) => GetContains(displayText, indexOf, length));
				return;
			}
			{
				var fields = new HashSet<string>(fieldNames);
				SetHighlightRanges((displayText, field)
					=> !fields.Contains(field) ? null : GetContains(displayText, indexOf, length));
			}
		}
		public void HighlightAny(
			CompareOptions compareOptions = CompareOptions.IgnoreCase
		) {
			HighlightAny(Text, compareOptions);
		}
		public void HighlightAny(
			string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
		) {
			if (SetNoHighlight(text)) return;
			CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
			// Text and options are passed through rather than prebuilt into a predicate, so GetAny
			// can search again from successive positions.
			SetHighlightRanges((displayText, _) => GetAny(text, displayText, compareInfo, compareOptions));
		}
		public void HighlightAny(
			string fieldName, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
		) {
			if (SetNoHighlight(text)) return;
			CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
			if (string.IsNullOrEmpty(fieldName)) {
				SetHighlightRanges((displayText, _) => GetAny(text, displayText, compareInfo, compareOptions));
				return;
			}
			SetHighlightRanges((displayText, field)
				=> field == fieldName ? GetAny(text, displayText, compareInfo, compareOptions) : null);
		}
		public void HighlightAny(
			string[] fieldNames, string text,
			CompareOptions compareOptions = CompareOptions.IgnoreCase
			) {
			if (SetNoHighlight(text)) return;
			CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
			if (fieldNames == null || fieldNames.Length == 0) {
				SetHighlightRanges((displayText, _) => GetAny(text, displayText, compareInfo, compareOptions));
				return;
			}
			{
				var fields = new HashSet<string>(fieldNames);
				SetHighlightRanges((displayText, field)
					=> !fields.Contains(field) ? null : GetAny(text, displayText, compareInfo, compareOptions));
			}
		}
		public void SetHighlightRange(
			Func<string, DisplayTextHighlightRange?> getRangeFromDisplayText
			) {
			// A null callback clears the highlighter. The field name is ignored, so the callback
			// applies to every field.
			if (SetNoHighlight(getRangeFromDisplayText)) return;
			SetHighlightRanges((displayText, fieldName) => Ranges(getRangeFromDisplayText(displayText)));
		}
		public void SetHighlightRange(
			Func<string, string, DisplayTextHighlightRange?> getRangeFromDisplayTextAndFieldName
			) {
			if (SetNoHighlight(getRangeFromDisplayTextAndFieldName)) return;
			// The user callback takes the display text first, in the highlighter's
			// (displayText, field) order.
			SetHighlightRanges((displayText, fieldName) => Ranges(getRangeFromDisplayTextAndFieldName(displayText, fieldName)));
		}
		/// <summary>
		/// Stores the delegate as is, with null meaning no highlighting; every other highlighting
		/// method ends here.
		/// </summary>
		public void SetHighlightRanges(
			Func<string, string, DisplayTextHighlightRange[]> getRangesFromDisplayTextAndFieldName
			) {
			highlighter = getRangesFromDisplayTextAndFieldName;
		}

		public void ClearHighlight() {
			SetHighlightRanges(null);
		}

		/// <summary>
		/// Clears the highlighter and returns true when the getter is null, so callers can return
		/// early.
		/// </summary>
		bool SetNoHighlight(Delegate getter) {
			if (getter == null) SetHighlightRanges(null);
			return getter == null;
		}
		bool SetNoHighlight(string text) {
			bool nohl = string.IsNullOrEmpty(text);
			if (nohl) SetHighlightRanges(null);
			return nohl;
		}
		/// <summary>
		/// Used only by the constructor. It highlights every occurrence of the searched text in
		/// every field, ignoring case, or nothing when the text is empty.
		/// </summary>
		static Func<string, string, DisplayTextHighlightRange[]> GetDefaultHighlighter(string text) {
			if (string.IsNullOrEmpty(text)) return null;
			CompareInfo compareInfo = CultureInfo.CurrentCulture.CompareInfo;
			return (displayText, fieldName) => GetAny(text, displayText, compareInfo, CompareOptions.IgnoreCase);
		}
		/// <summary>
		/// The range length is the length of the searched text, not a length measured in the
		/// display text.
		/// </summary>
		static DisplayTextHighlightRange[] GetStartsWith(string displayText, Func<string, bool> startsWith, int length) {
			if (!startsWith(displayText)) return null;
			return new[] { new DisplayTextHighlightRange(0, length) };
		}
		static DisplayTextHighlightRange[] GetContains(string displayText, Func<string, int> indexOf, int length) {
			int index = indexOf(displayText);
			if (index == -1) return null;
			return new[] { new DisplayTextHighlightRange(index, length) };
		}
		/// <summary>
		/// Collects non-overlapping matches, because after each hit the search resumes just past
		/// it. For text "aa" in "aaaa" this gives (0, 2) and (2, 2), not three ranges. An empty
		/// display text skips the loop and returns null, as does a text with no match.
		/// </summary>
		static DisplayTextHighlightRange[] GetAny(string text, string displayText, CompareInfo compareInfo, CompareOptions compareOptions) {
			int index, start = 0;
			List<DisplayTextHighlightRange> list = new List<DisplayTextHighlightRange>();
			while (start < displayText.Length) {
				index = IgnoreCaseComparisonFunctions.IndexOf(compareInfo, compareOptions, displayText, text, start);
				if (index < 0) break;
				start = index + text.Length;
				list.Add(new DisplayTextHighlightRange(index, text.Length));
			}
			return list.Count <= 0 ? null : list.ToArray();
		}
		/// <summary>
		/// Adapts a single optional range to the array form the highlighter returns; no value gives
		/// null.
		/// </summary>
		static DisplayTextHighlightRange[] Ranges(DisplayTextHighlightRange? range) {
			if (!range.HasValue) return null;
			return new[] { range.Value };
		}
		/// <summary>
		/// Maps (display text, field name) to the ranges to highlight, or to null for none in that
		/// text.
		/// </summary>
		protected Func<string, string, DisplayTextHighlightRange[]> highlighter;
		protected LookUpEditSearchHighlightEventArgs(
			string text,
			string editorText
		) {
			EditorText = editorText;
			Text = text;
			// The default highlighter is built from Text after it is assigned; derived
			// constructors may replace it.
			highlighter = GetDefaultHighlighter(Text);
		}
	}

	/// <summary>
	/// Represents the arguments of auto-suggest search related events.
	/// </summary>
	public class LookUpEditAutoSuggestEventArgs : LookUpEditSearchHighlightEventArgs {
		/// <summary>
		/// Gets a <see cref="System.Threading.CancellationToken"/> 
		/// that signals the cancellation of the search.
		/// </summary>
		public CancellationToken CancellationToken { get; private set; }

		/// <summary>
		/// Gets or sets a task that queries the suggestions
		/// and returns the collection to be displayed.
		/// </summary>
		public Task<ICollection> QuerySuggestions { get; set; }

		/// <summary>
		/// Sets a task that queries the suggestions
		/// and returns the list to be displayed.
		/// </summary>
		public void SetQuerySuggestionsTask<T>(Task<List<T>> querySuggestionsAsAsyncList) {
			// Converts the list task to the ICollection shape through a continuation. A faulted or
			// cancelled source task makes q.Result throw, so the continuation faults. A null
			// argument stores null, which reads as cancelled.
			QuerySuggestions = querySuggestionsAsAsyncList?.ContinueWith<ICollection>(q => q.Result);
		}
		/// <summary>
		/// A shared completed task with a null result, used as a cancellation marker and compared
		/// by reference.
		/// </summary>
		static readonly Task<ICollection> NoSuggestions = Task.FromResult<ICollection>(null);

		/// <summary>
		/// Gets or sets whether to clear suggestions from the lookup even if no new suggestions could be fetched.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool ClearSuggestions { get; set; }

		protected override void CancelCore() {
			base.CancelCore();
			// Assigning the marker makes IsAutoSuggestCancelled true.
			QuerySuggestions = NoSuggestions;
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		protected internal bool IsAutoSuggestCancelled { get { return QuerySuggestions == NoSuggestions || QuerySuggestions == null; } }

		/// <summary>
		/// Ticks taken at construction, used as the start point for the animation delay.
		/// </summary>
		readonly long timestamp = DateTime.Now.Ticks;
		TimeSpan minimumAnimationDuration;
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		protected internal TimeSpan GetAnimationDelay() {
			// Remaining time equals the minimum duration minus the time elapsed since
			// construction. With a 300 ms minimum and 200 ms elapsed, the delay is 100 ms.
			// Remainders under 25 ms, including negative ones, become zero.
			var left = minimumAnimationDuration - new TimeSpan(DateTime.Now.Ticks - timestamp);
			return left < TimeSpan.FromMilliseconds(25) ? TimeSpan.Zero : left;
		}

		/// <summary>Sets a minimum animation duration.</summary>
		/// <param name="milliseconds">A duration in milliseconds.</param>
		public void SetMinimumAnimationDuration(int milliseconds) {
			SetMinimumAnimationDuration(TimeSpan.FromMilliseconds(milliseconds));
		}
		/// <summary>Sets a minimum animation duration.</summary>
		/// <param name="duration">A duration.</param>
		public void SetMinimumAnimationDuration(TimeSpan duration) {
			// Defaults to zero, so without this call GetAnimationDelay returns zero.
			minimumAnimationDuration = duration;
		}

		internal LookUpEditAutoSuggestEventArgs(
			string text,
			string editorText,
			CancellationToken cancellationToken
		) : base(text, editorText) {
			CancellationToken = cancellationToken;
		}
	}

	/// <summary>
	/// Represents the arguments of auto-search events.
	/// </summary>
	public class LookUpEditAutoSearchEventArgs : LookUpEditSearchHighlightEventArgs {
		/// <summary>
		/// Supplies the columns and client mode used to build the criteria. It may be null, in
		/// which case the constructor builds nothing.
		/// </summary>
		readonly IAutoSearchClient autoSearchClient;
		/// <summary>
		/// Null marks the search as cancelled.
		/// </summary>
		WeakReference<CriteriaOperator> criteriaRef;
		CriteriaOperator criteriaHolder;

		/// <summary>
		/// Gets a criteria that has been generated to filter the editor's data.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		protected internal CriteriaOperator GetAutoSearchCriteria() {
			CriteriaOperator result;
			// Null means cancelled or no criteria was generated.
			if (criteriaRef == null || !criteriaRef.TryGetTarget(out result))
				return null;
			return result;
		}
		/// <summary>
		/// True when no criteria reference exists, either after Cancel or when the constructor had
		/// no client.
		/// </summary>
		protected internal bool IsAutoSearchCancelled { get { return criteriaRef == null; } }

		protected override void CancelCore() {
			base.CancelCore();
			// Only the weak reference is dropped here; the base call clears the highlighter.
			criteriaRef = null;
		}
		public void SetParameters(
			FindPanelParserKind kind = FindPanelParserKind.Default,
			FilterCondition condition = FilterCondition.Default
			) {
			// Uses the constructor's Text and all columns.
			SetParametersCore(null, Text, kind, condition);
		}
		public void SetParameters(
			string text,
			FindPanelParserKind kind = FindPanelParserKind.Default,
			FilterCondition condition = FilterCondition.Default
			) {
			SetParametersCore(null, text, kind, condition);
		}
		public void SetParameters(
			string fieldName, string text,
			FindPanelParserKind kind = FindPanelParserKind.Default,
			FilterCondition condition = FilterCondition.Default
		) {
			// Only columns whose FieldName equals fieldName, by ordinal equality, feed the
			// criteria and the highlighting.
			SetParametersCore(x => x == fieldName, text, kind, condition);
		}
		public void SetParameters(
			string[] fieldNames, string text,
			FindPanelParserKind kind = FindPanelParserKind.Default,
			FilterCondition condition = FilterCondition.Default
			) {
			// Duplicate names collapse in the set, and the same set filters both the columns and
			// the highlighter.
			var fields = new HashSet<string>(fieldNames);
			SetParametersCore(x => fields.Contains(x), text, kind, condition);
		}

		void SetParametersCore(Func<string, bool> columnFilter, string text, FindPanelParserKind kind, FilterCondition condition) {
			Func<string, string, DisplayTextHighlightRange[]> findHighlighter;
			// The kind and condition actually used come from WindowsFormsSettings, not directly
			// from the arguments.
			var usedKind = WindowsFormsSettings.GetFindPanelParserKind(kind);
			CriteriaOperator criteria;
			var usedCondition = WindowsFormsSettings.GetFindPanelCondition(condition);
			// Without a filter every client column is used; otherwise the filter is applied lazily
			// to each column's FieldName.
			var columns = columnFilter == null ? autoSearchClient.Columns : autoSearchClient.Columns.Where(x => columnFilter(x.FieldName));
			FindSearchTools.WinFormsGetFindCriteriaAndHighlightedTextGetter(
				usedKind, text, columns, usedCondition, autoSearchClient.ClientMode,
				out criteria, out findHighlighter
				);
			// Replaces any earlier highlighter, including the constructor's default. With a column
			// filter, the find highlighter is wrapped so that fields outside the filter get null.
			highlighter = findHighlighter;
			if (findHighlighter != null && columnFilter != null) {
				highlighter = (displayText, field) => !columnFilter(field) ? null : findHighlighter(displayText, field);
			}
			// The criteria is also held strongly, so it stays available to GetAutoSearchCriteria.
			// A non-null reference is also the marker that the search is not cancelled.
			criteriaHolder = criteria;
			// Calling this after Cancel creates a new reference, so the search reads as not
			// cancelled again.
			criteriaRef = new WeakReference<CriteriaOperator>(criteria);
		}
		internal LookUpEditAutoSearchEventArgs(
			IAutoSearchClient autoSearchClient,
			string text,
			string editorText)
			: base(text, editorText) {
			this.autoSearchClient = autoSearchClient;
			// Builds the criteria and highlighter over all columns at construction, overriding the
			// base default highlighter.
			if (autoSearchClient != null) SetParametersCore(null, text, FindPanelParserKind.Default, FilterCondition.Default);
		}
	}
	
	/// <summary>
	/// Provides data for the completion of an auto-suggest search.
	/// </summary>
	public class LookUpEditAutoSuggestCompleteEventArgs : EventArgs {
		/// <summary>
		/// The wrapped search arguments, read only when a property is read, so values set later by
		/// search handlers are visible.
		/// </summary>
		readonly LookUpEditAutoSuggestEventArgs args;
		public string Text { get { return args.Text; } }
		/// <summary>
		/// May be null, or the shared no-suggestions task, when the suggest search was cancelled.
		/// </summary>
		public Task<ICollection> QuerySuggestions { get { return args.QuerySuggestions; } }
		internal LookUpEditAutoSuggestCompleteEventArgs(LookUpEditAutoSuggestEventArgs args) {
			this.args = args;
		}
	}
	
	/// <summary>
	/// Provides data for the completion of an auto-search.
	/// </summary>
	public class LookUpEditAutoSearchCompleteEventArgs : EventArgs {
		/// <summary>
		/// Text and the criteria are read through the wrapped auto-search arguments each time they
		/// are accessed.
		/// </summary>
		readonly LookUpEditAutoSearchEventArgs args;
		public string Text { get { return args.Text; } }
		/// <summary>
		/// This can be null if the search was cancelled.
		/// </summary>
		public CriteriaOperator AutoSearchCriteria { get { return args.GetAutoSearchCriteria(); } }
		
		internal LookUpEditAutoSearchCompleteEventArgs(LookUpEditAutoSearchEventArgs args) {
			this.args = args;
		}
	}
}
