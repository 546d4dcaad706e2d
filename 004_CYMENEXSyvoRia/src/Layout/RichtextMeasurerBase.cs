/*
 * Splits text made of differently formatted runs into lines that fit a column width.
 * MeasureContent builds Text and the run list, tracks the tallest line spacing, and switches to a
 * per-character width table when the font cache measures with GDI. GetTextLines repeats
 * ProcessLine: whole runs are taken while they fit, the overflowing run is split, and the cut
 * moves back to a word break. Everything goes through shared properties, so Reset must clear them
 * before new content, since MeasureContent only appends runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
using System.Security;
using System.Text;
namespace CYMENEX.SyvoRia.Layout {
	public abstract class RichTextMeasurerBase : ITextMeasurer {
		#region Constants
		protected const int Dash = 45;
		#endregion
		readonly ISpreadsheetWordBreakProvider wordBreakProvider;
		protected RichTextMeasurerBase(DocumentModel documentModel, ILayoutUnitManager layoutUnitManager, ISpreadsheetWordBreakProvider wordBreakProvider) {
			this.DocumentModel = documentModel;
			this.LayoutUnitManager = layoutUnitManager;
			// -1 means no line feed found yet; CalculateLineFeedIndex searches from LineFeedIndex
			// + 1, so the first search starts at 0 and a miss returns Text.Length.
			this.LineFeedIndex = -1;
			this.Runs = new List<MeasuredRun>();
			this.TextMeasurer = this;
			this.wordBreakProvider = wordBreakProvider;
		}
		#region Properties
		protected DocumentModel DocumentModel { get; }
		protected ILayoutUnitManager LayoutUnitManager { get; }
		protected FontCache FontCache { get { return LayoutUnitManager.FontCache; } }
		protected int CurrentRunIndex { get; set; }
		protected string Text { get; set; }
		protected int StartLineIndex { get; set; }
		protected int EndLineIndex { get; set; }
		protected int LineFeedIndex { get; set; }
		protected int ColumnWidth { get; set; }
		protected List<MeasuredRun> Runs { get; }
		protected int MaxFontHeight { get; private set; }
		protected bool WrapText { get; set; }
		protected ITextMeasurer TextMeasurer { get; set; }
		#endregion
		protected virtual FontInfo SubstituteFont(string text, FontInfo fontInfo) {
			return fontInfo;
		}
		protected virtual void CalculateFontInfoSize() {
		}
		[SecuritySafeCritical]
		void InitializeTextMeasurer() {
			// Without a GDI measurer, each width request measures a substring through FontCache
			// instead of summing a precomputed table.
			GdiFontInfoMeasurer gdiMeasurer = FontCache.Measurer as GdiFontInfoMeasurer;
			if(gdiMeasurer != null)
				TextMeasurer = new RichTextMeasurer(Runs, Text, gdiMeasurer);
		}
		protected virtual void Reset() {
			this.CurrentRunIndex = 0;
			this.StartLineIndex = 0;
			this.EndLineIndex = 0;
			this.ColumnWidth = 0;
			this.LineFeedIndex = -1;
			this.Runs.Clear();
			this.MaxFontHeight = 0;
			TextMeasurer = this;
		}
		/// <summary>
		/// Yields inclusive start and end positions; an end usually lands on the line feed itself,
		/// so the next line starts right after it.
		/// </summary>
		protected IEnumerable<TextLine> GetTextLines() {
			if(String.IsNullOrEmpty(Text))
				yield break;
			while(StartLineIndex < Text.Length) {
				ProcessLine();
				yield return new TextLine(StartLineIndex, EndLineIndex);
				StartLineIndex = EndLineIndex + 1;
			}
			// A trailing line feed in wrapped text adds one line at that last position for the
			// empty line after it.
			if(WrapText && IsLineFeed(Text[Text.Length - 1]))
				yield return new TextLine(Text.Length - 1, Text.Length - 1);
		}
		protected void ProcessLine() {
			int columnWidthCore = this.ColumnWidth;
			int currentIndex = this.StartLineIndex;
			// The cached line feed is reused until a line starts at or past it, so each segment's
			// line feed is searched for once.
			if(currentIndex >= LineFeedIndex)
				LineFeedIndex = CalculateLineFeedIndex();
			int currentRunIndex = GetRunIndex(CurrentRunIndex, StartLineIndex);
			// The last run holds the character just before the line feed; Math.Max keeps it at the
			// start run when the line is empty.
			int lastRunIndex = GetRunIndex(currentRunIndex, Math.Max(StartLineIndex, LineFeedIndex - 1));
			MeasuredRun currentRun = Runs[currentRunIndex];
			int length = ((currentRunIndex == lastRunIndex) ? LineFeedIndex : Runs[currentRunIndex + 1].StartIndex) - currentIndex;
			int runWidth = MeasureRunWidth(currentRun, currentIndex, length);
			// Whole runs are consumed while they fit, shrinking the remaining width; Runs[RunIndex
			// + 1] relies on RunIndex matching the list position, as MeasureContentCore sets it.
			while(currentRun.RunIndex != lastRunIndex && CheckPossibleWidth(runWidth, columnWidthCore)) {
				columnWidthCore -= runWidth;
				currentRun = Runs[currentRun.RunIndex + 1];
				runWidth = MeasureRunWidth(currentRun, currentRun.StartIndex, currentRun.Length);
				currentIndex = currentRun.StartIndex;
			}
			bool splitAllowed = true;
			if(currentRun.RunIndex == lastRunIndex) {
				length = LineFeedIndex - currentIndex;
				runWidth = MeasureRunWidth(currentRun, currentIndex, length);
				if(CheckPossibleWidth(runWidth, columnWidthCore)) {
					currentIndex = LineFeedIndex;
					splitAllowed = false;
				}
			}
			if(splitAllowed)
				currentIndex = SplitRun(currentRun, currentIndex, columnWidthCore);
			EndLineIndex = CalculateLineEnd(currentIndex);
		}
		protected virtual int CalculateLineFeedIndex() {
			int res = Text.IndexOf(FontInfo.NewLineChar, LineFeedIndex + 1);
			return res == -1 ? Text.Length : res;
		}
		protected virtual bool CheckPossibleWidth(int runWidth, int columnWidth) {
			return runWidth <= columnWidth;
		}
		/// <summary>
		/// Returns the index of the first character that does not fit. Each pass guesses a fitting
		/// count by scaling the remaining length by columnWidth over the estimated lineWidth, then
		/// measures: overflow narrows the end, a fit advances and takes its width from both totals.
		/// With 20 characters, average width 8 and columnWidth 80, lineWidth is 160 and the guess
		/// is 10; if those measure 90, the end drops to 9 and the next guess is 9 * 80 / 90 = 8.
		/// </summary>
		protected virtual int SplitRun(MeasuredRun run, int currentIndex, int columnWidth) {
			int lastCharIndex = LineFeedIndex;
			int lineWidth = (lastCharIndex - currentIndex) * GetAverageCharWidth(run.FontInfo);
			do {
				int remainingLength = ((lastCharIndex - currentIndex) * columnWidth) / lineWidth;
				remainingLength = Math.Max(1, Math.Min(remainingLength, lastCharIndex - currentIndex));
				int remainingLineWidth = MeasureRunWidth(run, currentIndex, remainingLength);
				if(remainingLineWidth > columnWidth) {
					lastCharIndex = currentIndex + remainingLength - 1;
					lineWidth = remainingLineWidth;
				}
				else {
					currentIndex += remainingLength;
					lineWidth -= remainingLineWidth;
					columnWidth -= remainingLineWidth;
				}
			} while(lastCharIndex > currentIndex);
			return currentIndex;
		}
		protected virtual int GetAverageCharWidth(FontInfo fontInfo) {
			FontHeightMetrics metrics = fontInfo.FontHeightMetrics;
			// The fallback keeps SplitRun's starting width estimate above zero.
			if(metrics == null || metrics.AverageCharWidth == 0)
				return 8;
			return metrics.AverageCharWidth;
		}
		/// <summary>
		/// Before the line feed it backs up to a word break, keeps following spaces on this line,
		/// and takes the line feed too when only it remains; at or past the line feed the line ends
		/// on it, capped at the last character.
		/// </summary>
		int CalculateLineEnd(int currentIndex) {
			if(currentIndex < LineFeedIndex) {
				currentIndex = FindWordEnd(currentIndex);
				while(currentIndex < LineFeedIndex - 1 && IsSpace(Text[currentIndex + 1]))
					currentIndex++;
				if(currentIndex + 1 == LineFeedIndex)
					currentIndex++;
			}
			if(currentIndex >= LineFeedIndex)
				return Math.Min(LineFeedIndex, Text.Length - 1);
			return currentIndex;
		}
		/// <summary>
		/// Returns startIndex if it is a break character, otherwise the nearest earlier break in
		/// the line; with none, the word is cut at startIndex - 1, or at StartLineIndex when the
		/// split made no progress, so the line keeps at least one character.
		/// </summary>
		int FindWordEnd(int startIndex) {
			int currentIndex = startIndex;
			if(IsWordBreak(currentIndex))
				return currentIndex;
			while(--currentIndex >= StartLineIndex && !IsWordBreak(currentIndex)) { }
			if(currentIndex < StartLineIndex)
				currentIndex = startIndex > StartLineIndex ? startIndex - 1: StartLineIndex;
			return currentIndex;
		}
		/// <summary>
		/// An index past every run, such as Text.Length, maps to the last run, so at least one run
		/// must exist.
		/// </summary>
		protected int GetRunIndex(int startRunIndex, int textIndex) {
			for(int i = startRunIndex; i < Runs.Count; i++) {
				MeasuredRun measuredRun = Runs[i];
				if(textIndex >= measuredRun.StartIndex && textIndex <= measuredRun.StartIndex + measuredRun.Length - 1)
					return measuredRun.RunIndex;
			}
			return Runs[Runs.Count - 1].RunIndex;
		}
		bool IsWordBreak(int index) {
			return wordBreakProvider.IsWordBreakChar(Text[index]);
		}
		protected bool IsSpace(char c) {
			return wordBreakProvider.IsWorkBreakSpace(c);
		}
		protected bool IsLineFeed(char c) {
			return wordBreakProvider.IsNewLine(c);
		}
		protected bool IsDash(char c) {
			return c == Dash;
		}
		protected abstract void SetupRunFromFont(MeasuredRun run, RunFontInfo runFontInfo, bool hasFontProperties);
		/// <summary>
		/// Parts "ab" and "cde" give runs starting at 0 with length 2 and at 2 with length 3. Text
		/// is assigned after all runs exist, and the width table is built last because it reads
		/// both.
		/// </summary>
		protected void MeasureContent(FormattedStringItem formattedString) {
			StringBuilder sb = new StringBuilder();
			int currentStartIndex = 0;
			int runsCount = formattedString.RunsCount;
			for(int i = 0; i < runsCount; i++) {
				FormattedStringItemPart part = formattedString.Items[i];
				string currentText = part.Content;
				sb.Append(currentText);
				RunFontInfo fontInfo = part.Font;
				bool hasFontProperties = part.HasFontProperties;
				MeasureContentCore(currentStartIndex, currentText, fontInfo, hasFontProperties);
				currentStartIndex += currentText.Length;
			}
			this.Text = sb.ToString();
			CalculateFontInfoSize();
			InitializeTextMeasurer();
		}
		protected void MeasureContent(string text) {
			MeasureContentCore(0, text, null, false);
			this.Text = text;
			InitializeTextMeasurer();
		}
		protected void MeasureContentCore(int startIndex, string content, RunFontInfo font, bool hasFontProperties) {
			// RunIndex is taken from the list count, so it equals the run's position in Runs.
			MeasuredRun measuredRun = new MeasuredRun(startIndex, content.Length, Runs.Count);
			SetupRunFromFont(measuredRun, font, hasFontProperties);
			FontInfo substituteFontInfo = SubstituteFont(content, measuredRun.FontInfo);
			if(!ReferenceEquals(substituteFontInfo, measuredRun.FontInfo))
				measuredRun.FontInfo = substituteFontInfo;
			MaxFontHeight = Math.Max(MaxFontHeight, substituteFontInfo.CalculatedLineSpacing);
			Runs.Add(measuredRun);
		}
		protected int MeasureRunWidth(MeasuredRun run, int startIndex, int length) {
			if(length <= 0)
				return 0;
			// Only whole-run requests are cached in Width; partial ones are measured each time,
			// limited to the run's length.
			if(run.StartIndex == startIndex && run.Length == length) {
				if(run.Width <= 0)
					run.Width = TextMeasurer.MeasureWidth(startIndex, length, run.FontInfo);
				return run.Width;
			}
			return TextMeasurer.MeasureWidth(startIndex, Math.Min(length, run.Length), run.FontInfo);
		}
		Size ITextMeasurer.MeasureString(int startIndex, int length, FontInfo fontInfo) {
			return MeasureString(Text.Substring(startIndex, length), fontInfo);
		}
		int ITextMeasurer.MeasureWidth(int startIndex, int length, FontInfo fontInfo) {
			return MeasureString(Text.Substring(startIndex, length), fontInfo).Width;
		}
		Size MeasureString(string content, FontInfo fontInfo) {
			return FontCache.Measurer.MeasureString(content, fontInfo);
		}
		protected struct TextLine {
			public TextLine(int startPosition, int endPosition)
				: this() {
				this.StartPosition = startPosition;
				this.EndPosition = endPosition;
			}
			public int StartPosition { get; set; }
			public int EndPosition { get; set; }
		}
		/// <summary>
		/// Each character's width comes from its own run's font, so fontInfo only supplies
		/// MeasureString's height.
		/// </summary>
		class RichTextMeasurer : ITextMeasurer {
			readonly int[] widths;
			GdiFontInfoMeasurer GdiMeasurer { get; }
			public RichTextMeasurer(List<MeasuredRun> runs, string text, GdiFontInfoMeasurer gdiMeasurer) {
				this.GdiMeasurer = gdiMeasurer;
				this.widths = GetCharactersWidth(text, runs);
			}
			/// <summary>
			/// Run widths are copied back to back, so runs must cover Text contiguously from 0, as
			/// MeasureContent builds them.
			/// </summary>
			int[] GetCharactersWidth(string text, List<MeasuredRun> richTextRuns) {
				int[] charactersWidth = new int[text.Length];
				int resultPosition = 0;
				for(int runIndex = 0; runIndex < richTextRuns.Count; runIndex++) {
					MeasuredRun run = richTextRuns[runIndex];
					int[] runCharsWidth = GdiMeasurer.GetCharactersWidth(text.Substring(run.StartIndex, run.Length), run.FontInfo);
					Array.Copy(runCharsWidth, 0, charactersWidth, resultPosition, runCharsWidth.Length);
					resultPosition += runCharsWidth.Length;
				}
				return charactersWidth;
			}
			int GetTextWidth(int startIndex, int length) {
				int result = 0;
				for(int i = 0; i < length; i++)
					result += widths[startIndex + i];
				return result;
			}
			public int MeasureWidth(int startIndex, int length, FontInfo fontInfo) {
				return GetTextWidth(startIndex, length);
			}
			public Size MeasureString(int startIndex, int length, FontInfo fontInfo) {
				int width = GetTextWidth(startIndex, length);
				return new Size(width, fontInfo.LineSpacing);
			}
		}
	}
}
