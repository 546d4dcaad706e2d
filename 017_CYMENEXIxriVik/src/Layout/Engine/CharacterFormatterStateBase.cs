/*
 * Turns a paragraph's runs into layout boxes through a state machine: ParagraphCharacterFormatter
 * owns the iterator, measurer and current State, and each CharacterFormatterStateBase subclass
 * handles one kind of content. Format resets the measuring queues. FormatParagraph clears the
 * paragraph's boxes, builds any numbering list box, starts in the Start state and calls
 * ContinueFormat until the current state reports FormattingComplete. A state appends its box
 * through AppendBoxCore and AddBox, then GetNextState chooses the state for the current run and
 * character. Plain and right-to-left text boxes are queued and measured together by
 * MeasureTextBoxes after the loop.
 */
using System;
using System.Diagnostics;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.NativeWrappers;
using CYMENEX.Office.Utils;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region CharacterFormatterStateBase
	/// <summary>
	/// Holds only the formatter; iterator, paragraph and measurer are read through it, so every
	/// state made by one formatter sees the same position.
	/// </summary>
	public abstract class CharacterFormatterStateBase : FormatterStateBase<ParagraphCharacterIterator, CharacterFormatterState> {
		readonly ParagraphCharacterFormatter formatter;
		protected CharacterFormatterStateBase(ParagraphCharacterFormatter formatter) {
			Guard.ArgumentNotNull(formatter, "formatter");
			this.formatter = formatter;
		}
		#region Properties
		public override ParagraphCharacterIterator Iterator { get { return Formatter.Iterator; } }
		public virtual Paragraph Paragraph { get { return Iterator.Paragraph; } }
		/// <summary>
		/// This base never ends formatting; the FormatParagraph loop stops only when a state that
		/// overrides this returns true.
		/// </summary>
		public override bool FormattingComplete { get { return false; } }
		protected ParagraphCharacterFormatter Formatter { get { return formatter; } }
		public override BoxMeasurer Measurer { get { return Formatter.Measurer; } }
		/// <summary>
		/// Dash characters lead to this state in GetNextState, so a subclass can override it to
		/// send dashes to another state.
		/// </summary>
		public virtual CharacterFormatterState DashState { get { return CharacterFormatterState.FirstDash; } }
		#endregion
		/// <summary>
		/// Starts a box at the iterator's position, copying the bidi level and analyzer run index
		/// from its run, and lets ContinueFormatByCharacter build it; returns true only when that
		/// call returns Success.
		/// </summary>
		public virtual bool ContinueFormat() {
			BoxInfo boxInfo = new BoxInfo();
			boxInfo.StartPos = Iterator.GetCurrentPosition();
			TextRunBase run = Formatter.PieceTable.Runs[boxInfo.StartPos.RunIndex];
			boxInfo.BidiLevel = run.BidiLevel;
			boxInfo.AnalyzerRunIndex = run.AnalyzerRunIndex;
			return ContinueFormatByCharacter(boxInfo, null) == FormatResult.Success;
		}
		protected override FormatResult TryFinishParagraph(ParagraphCharacterIterator iterator) {
			return FormatResult.Success;
		}
		/// <summary>
		/// Decides whether the box is measured now. The textBox and rtlTextBox templates, compared
		/// by reference, stay unmeasured, so AddBox queues them for batch measuring. Any other
		/// template is measured by MeasureBoxContent, except layout dependent text boxes, which are
		/// added as measured with the size the BoxInfo already holds. After adding, the formatter
		/// moves to the state for the next character.
		/// </summary>
		protected void AppendBoxCore(Box type, BoxInfo boxInfo) {
			bool needToBeMeasured = false;
			if (!Object.ReferenceEquals(type, textBox) && !Object.ReferenceEquals(type, rtlTextBox)) {
				if (!(type is LayoutDependentTextBox))
					MeasureBoxContent(boxInfo);
				needToBeMeasured = true;
			}
			AddBox(type, boxInfo, needToBeMeasured);
			SwitchToNextState();
		}
		protected void SwitchToNextState() {
			CharacterFormatterState nextStateType = GetNextState();
			ChangeState(nextStateType);
		}
		/// <summary>
		/// Creates a box from the template, copies the positions, and copies the bidi level and
		/// analyzer run index where the box carries them. Right-to-left boxes that are not
		/// punctuation ignore the measured flag. They merge into the paragraph's last box when it
		/// is an RtlComplexTextBox that can take them. Otherwise they are wrapped in a new
		/// RtlComplexTextBox that is queued and added, so a merge adds nothing to the collection.
		/// </summary>
		protected void AddBox(Box type, BoxInfo boxInfo, bool measured) {
			Box box = type.CreateBox();
			box.StartPos = boxInfo.StartPos;
			box.EndPos = boxInfo.EndPos;
			IHasBidiLevel hasBidiLevel = box as IHasBidiLevel;
			if (hasBidiLevel != null) {
				hasBidiLevel.BidiLevel = boxInfo.BidiLevel;
				hasBidiLevel.AnalyzerRunIndex = boxInfo.AnalyzerRunIndex;
			}
			RtlTextBox rtlTextBox = box as RtlTextBox;
			if (rtlTextBox == null || rtlTextBox.IsPunctuation) {
				// Measured boxes get bounds at the origin at once; the others get bounds later
				// from MeasureTextBoxes.
				if (measured)
					box.Bounds = new Rectangle(new Point(0, 0), boxInfo.Size);
				else{
					Formatter.AddTextBoxToQueue(box, boxInfo);
				}
				Paragraph.BoxCollection.Add(box);
			} else {
				RtlComplexTextBox prev = Paragraph.BoxCollection.InnerCollection.Last as RtlComplexTextBox;
				if (prev != null && prev.CanMerge(rtlTextBox, Paragraph.PieceTable)) {
					prev.AddBox(rtlTextBox);
				} else {
					RtlComplexTextBox complexTextBox = new RtlComplexTextBox(rtlTextBox);
					Formatter.AddRtlTextBoxToQueue(complexTextBox);
					Paragraph.BoxCollection.Add(complexTextBox);
				}
			}
		}
		/// <summary>
		/// Delegates to the formatter, which replaces its State with a new object, so this state is
		/// no longer current after the call.
		/// </summary>
		protected override void ChangeState(CharacterFormatterState stateType) {
			Formatter.ChangeState(stateType);
		}
		/// <summary>
		/// Run types are checked before the character and in this order, so the first match wins. A
		/// NonBreakingHyphenRun holding '-' gives NonBreakingHyphen, not DashState. A run shown as
		/// a deleted text mark becomes DeletedTextMark even if it is an inline object run. Only
		/// runs that match no run check reach the character switch, and an unlisted character gives
		/// Text.
		/// </summary>
		protected CharacterFormatterState GetNextState() {
			TextRunBase run = Formatter.PieceTable.Runs[Iterator.RunIndex];
			if (IsContentControlRun(run))
				return CharacterFormatterState.ContentControl;
			if (IsMathObjectRun(run))
				return CharacterFormatterState.MathObjectRun;
			if (IsDeletedRun(run))
				return CharacterFormatterState.DeletedTextMark;
			if (IsInlineObjectRun(run))
				return CharacterFormatterState.InlineObject;
			if (IsSeparatorRun(run))
				return CharacterFormatterState.Separator;
			DrawingObjectContainerRun objRun = run as DrawingObjectContainerRun;
			if (objRun != null) {
				if (objRun.Inline)
					return CharacterFormatterState.InlineDrawingObject;
				else
					return CharacterFormatterState.DrawingObject;
			}
			if (IsFootNoteRun(run))
				return CharacterFormatterState.FootnoteReference;
			if (IsEndNoteRun(run))
				return CharacterFormatterState.EndnoteReference;
			if (IsLayoutDependentTextRun(run))
				return CharacterFormatterState.LayoutDependentText;
			if (IsCheckBoxRun(run))
				return CharacterFormatterState.CheckBox;
			if (IsNonBreakingHyphenRun(run))
				return CharacterFormatterState.NonBreakingHyphen;
			if (IsOptionalHyphenRun(run))
				return CharacterFormatterState.SoftHyphen;
			switch (Iterator.CurrentChar) {
				case '\r':
					if (IsParagraphMarkRun(run))
						return CharacterFormatterState.ParagraphMark;
					return CharacterFormatterState.Text;
				case '\u001D':
					if (IsParagraphMarkRun(run))
						return CharacterFormatterState.SectionMark;
					return CharacterFormatterState.Text;
				case ' ':
				case '\u2003':
				case '\u2002':
					return CharacterFormatterState.Spaces;
				case '\u200B':
					return CharacterFormatterState.ZeroWidthSpaces;
				case '-':
				case '\u2013':
				case '\u2014':
					return DashState;
				case '\t':
					return CharacterFormatterState.Tab;
				// The run's LineBreakType chooses the line break variant; any value other than
				// All, Left or Right gives the plain LineBreak state.
				case '\u000B':
					switch (run.LineBreakType) {
						case LineBreakType.All:
							return CharacterFormatterState.LineBreakAll;
						case LineBreakType.Left:
							return CharacterFormatterState.LineBreakLeft;
						case LineBreakType.Right:
							return CharacterFormatterState.LineBreakRight;
						default:
							return CharacterFormatterState.LineBreak;
					}
				case '\u000C':
					return CharacterFormatterState.PageBreak;
				case '\u000E':
					return CharacterFormatterState.ColumnBreak;
				case '\u0004':
					return CharacterFormatterState.NoteContinuationSeparator;
				case '\u0003':
					return CharacterFormatterState.NoteSeparator;
			}
			return CharacterFormatterState.Text;
		}
		bool IsParagraphMarkRun(TextRunBase run) {
			return run is ParagraphRun;
		}
		bool IsInlineObjectRun(TextRunBase run) {
			return run is IInlineObjectRun;
		}
		bool IsSeparatorRun(TextRunBase run) {
			return run is SeparatorTextRun;
		}
		bool IsLayoutDependentTextRun(TextRunBase run) {
			return run is LayoutDependentTextRun;
		}
		bool IsFootNoteRun(TextRunBase run) {
			return run is FootnoteRun;
		}
		bool IsEndNoteRun(TextRunBase run) {
			return run is EndnoteRun;
		}
		bool IsCheckBoxRun(TextRunBase run) {
			return run is CheckBoxRun;
		}
		bool IsDeletedRun(TextRunBase run) {
			return run.ShouldDisplayAsDeletedTextMark();
		}
		bool IsContentControlRun(TextRunBase run) {
			return run.Type == RunType.ContentControlEndRun || run.Type == RunType.ContentControlStartRun;
		}
		bool IsMathObjectRun(TextRunBase run) {
			return run.Type == RunType.MathEquationStartRun || run.Type == RunType.MathEquationEndRun;
		}
		bool IsNonBreakingHyphenRun(TextRunBase run) {
			return run is NonBreakingHyphenRun;
		}
		bool IsOptionalHyphenRun(TextRunBase run) {
			return run is OptionalHyphenRun;
		}
	}
	#endregion
	#region ParagraphCharacterFormatter
	public class ParagraphCharacterFormatter : ParagraphFormatterBase<ParagraphCharacterIterator, CharacterFormatterStateBase, CharacterFormatterState> {
		/// <summary>
		/// textBoxInfos and textBoxes are parallel queues: the BoxInfo at index i sizes the box at
		/// index i. Format allocates all three lists, so it must run before FormatParagraph queues
		/// any box.
		/// </summary>
		List<BoxInfo> textBoxInfos;
		List<Box> textBoxes;
		List<RtlComplexTextBox> rtlComplexTextBoxes;
		public ParagraphCharacterFormatter(PieceTable pieceTable, BoxMeasurer measurer)
			: base(pieceTable, measurer) {
		}
		/// <summary>
		/// Always begins at Start, whatever the flag; that state then picks the real first state.
		/// </summary>
		protected internal override CharacterFormatterState GetInitialStateType(bool beginFromParagraphStart) {
			return CharacterFormatterState.Start;
		}
		/// <summary>
		/// Creates a new state object on every change, so no state carries data from one box to the
		/// next. The four line break kinds share one class that keeps the kind, and an unlisted
		/// kind throws an internal exception.
		/// </summary>
		public virtual void ChangeState(CharacterFormatterState stateType) {
			switch (stateType) {
				case CharacterFormatterState.Start:
					State = new CharacterFormatterStartState(this);
					break;
				case CharacterFormatterState.Text:
					State = new CharacterFormatterTextState(this);
					break;
				case CharacterFormatterState.ContentControl:
					State = new CharacterFormatterContentControlState(this);
					break;
				case CharacterFormatterState.MathObjectRun:
					State = new CharacterFormatterMathObjectState(this);
					break;
				case CharacterFormatterState.Dash:
					State = new CharacterFormatterDashState(this);
					break;
				case CharacterFormatterState.FirstDash:
					State = new CharacterFormatterFirstDashState(this);
					break;
				case CharacterFormatterState.LayoutDependentText:
					State = new CharacterFormatterLayoutDependentTextState(this);
					break;
				case CharacterFormatterState.InlineObject:
					State = new CharacterFormatterInlineObjectState(this);
					break;
				case CharacterFormatterState.Separator:
					State = new CharacterFormatterSeparatorState(this);
					break;
				case CharacterFormatterState.DrawingObject:
					State = new CharacterFormatterFloatingObjectState(this);
					break;
				case CharacterFormatterState.InlineDrawingObject:
					State = new CharacterFormatterInlineDrawingObjectState(this);
					break;
				case CharacterFormatterState.Spaces:
					State = new CharacterFormatterSpacesState(this);
					break;
				case CharacterFormatterState.ZeroWidthSpaces:
					State = new CharacterFormatterZeroWidthSpacesState(this);
					break;
				case CharacterFormatterState.Tab:
					State = new CharacterFormatterTabState(this);
					break;
				case CharacterFormatterState.LineBreak:
				case CharacterFormatterState.LineBreakAll:
				case CharacterFormatterState.LineBreakLeft:
				case CharacterFormatterState.LineBreakRight:
					State = new CharacterFormatterLineBreak(this, stateType);
					break;
				case CharacterFormatterState.PageBreak:
					State = new CharacterFormatterPageBreak(this);
					break;
				case CharacterFormatterState.ColumnBreak:
					State = new CharacterFormatterColumnBreak(this);
					break;
				case CharacterFormatterState.Final:
					State = new CharacterFormatterFinalState(this);
					break;
				case CharacterFormatterState.CheckBox:
					State = new CharacterFormatterCheckBoxState(this);
					break;
				case CharacterFormatterState.SoftHyphen:
					State = new CharacterFormatterSoftHyphenState(this);
					break;
				case CharacterFormatterState.DeletedTextMark:
					State = new CharacterFormatterDeletedTextMarkState(this);
					break;
				case CharacterFormatterState.ParagraphMark:
					State = new CharacterFormatterParagraphMarkState(this);
					break;
				case CharacterFormatterState.SectionMark:
					State = new CharacterFormatterSectionMarkState(this);
					break;
				case CharacterFormatterState.NonBreakingHyphen:
					State = new CharacterFormatterNonBreakingHyphenState(this);
					break;
				case CharacterFormatterState.NoteSeparator:
					State = new CharacterFormatterNoteSeparatorState(this);
					break;
				case CharacterFormatterState.NoteContinuationSeparator:
					State = new CharacterFormatterNoteContinuationSeparatorState(this);
					break;
				case CharacterFormatterState.FootnoteReference:
					State = new CharacterFormatterFootnoteReferenceState(this);
					break;
				case CharacterFormatterState.EndnoteReference:
					State = new CharacterFormatterEndnoteReferenceState(this);
					break;
				default:
					Exceptions.ThrowInternalException();
					break;
			}
		}
		/// <summary>
		/// Clearing first keeps boxes from an earlier formatting of the same paragraph out of the
		/// collection.
		/// </summary>
		protected override void BeginParagraph(LineFormatterBeginParagraphFlags flags) {
			Paragraph paragraph = Iterator.Paragraph;
			ParagraphBoxCollection boxCollection = paragraph.BoxCollection;
			boxCollection.Clear();
			if (paragraph.IsInList())
				FormatNumberingListBoxes();
		}
		/// <summary>
		/// Builds the numbering box for a list paragraph. The box is zero-length at offset 0 of the
		/// paragraph's first run and sized by measuring the list text in the numeration font. It is
		/// stored on the box collection, not added to it. The measured size goes into
		/// InitialBounds.
		/// </summary>
		protected virtual void FormatNumberingListBoxes() {
			Paragraph paragraph = Iterator.Paragraph;
			BoxInfo boxInfo = new BoxInfo();
			NumberingList numberingList = DocumentModel.NumberingLists[paragraph.GetNumberingListIndex()];
			FormatterPosition startPos = new FormatterPosition(paragraph.FirstRunIndex, 0, 0);
			boxInfo.StartPos = startPos;
			boxInfo.EndPos = startPos;
			string numberingListText = paragraph.GetNumberingListText();
			FontInfo fontInfo = paragraph.GetNumerationFontInfo();
			// Off Windows, when the numbering properties name one of the two symbolic fonts but
			// the resolved font info has another family, the symbolic codes are remapped to
			// Unicode before measuring and are stored that way on the box.
			if (!CYMENEX.Data.Utils.PlatformHelpers.IsWindows) {
				MergedCharacterProperties properties = paragraph.GetNumerationCharacterProperties(CharacterPropertiesMergerFlags.ResolveThemeFonts);
				string fontName = properties.Info.FontName;
				if (fontName == SymbolicFontNames.SymbolFontName && fontInfo.FontFamilyName != SymbolicFontNames.SymbolFontName)
					numberingListText = SymbolCharacterMapper.MapSymbolicToUnicode(numberingListText);
				if (fontName == SymbolicFontNames.WingdingsFontName && fontInfo.FontFamilyName != SymbolicFontNames.WingdingsFontName)
					numberingListText = WingdingsCharacterMapper.MapSymbolicToUnicode(numberingListText);
			}
			Measurer.MeasureText(boxInfo, numberingListText, fontInfo, CYMENEX.Office.Layout.AdvancedCharacterMeasuringOptions.Empty);
			int listLevelIndex = paragraph.GetListLevelIndex();
			IListLevel listLevel = numberingList.Levels[listLevelIndex];
			NumberingListBox numberingListBox = CreateNumberingListBox(listLevel.ListLevelProperties.Separator, startPos);
			numberingListBox.NumberingListText = numberingListText;
			numberingListBox.StartPos = startPos;
			numberingListBox.EndPos = startPos;
			numberingListBox.InitialBounds = new Rectangle(Point.Empty, boxInfo.Size);
			numberingListBox.SetRtl(paragraph.RightToLeft);
			paragraph.BoxCollection.NumberingListBox = numberingListBox;
		}
		/// <summary>
		/// A zero separator character gives a plain NumberingListBox; any other gives a box that
		/// carries a separator box at the same position.
		/// </summary>
		NumberingListBox CreateNumberingListBox(char separatorChar, FormatterPosition position) {
			if (separatorChar == 0)
				return new NumberingListBox();
			NumberingListBoxWithSeparator result = new NumberingListBoxWithSeparator();
			Box separatorBox = CreateSeparatorBox(separatorChar, position);
			separatorBox.StartPos = position;
			separatorBox.EndPos = position;
			result.SeparatorBox = separatorBox;
			return result;
		}
		/// <summary>
		/// A tab gives a TabSpaceBox measured as a tab; any other separator is expected to be a
		/// space and gives a SingleSpaceBox measured as one space. The bounds are set here, so this
		/// box is never queued.
		/// </summary>
		Box CreateSeparatorBox(char separator, FormatterPosition position) {
			BoxInfo boxInfo = new BoxInfo();
			boxInfo.StartPos = position;
			boxInfo.EndPos = position;
			Box result;
			if (separator == '\t') {
				Measurer.MeasureTab(boxInfo);
				result = new TabSpaceBox();
			} else {
				Debug.Assert(FormatterHelper.IsCharSpace(separator));
				Measurer.MeasureSingleSpace(boxInfo);
				result = new SingleSpaceBox();
			}
			result.Bounds = new Rectangle(Point.Empty, boxInfo.Size);
			return result;
		}
		/// <summary>
		/// New queues on each call keep boxes from a previous paragraph out of MeasureTextBoxes,
		/// which runs after FormatParagraph so that every queued box is known.
		/// </summary>
		public virtual void Format(ParagraphCharacterIterator iterator) {
			this.textBoxInfos = new List<BoxInfo>();
			this.textBoxes = new List<Box>();
			this.rtlComplexTextBoxes = new List<RtlComplexTextBox>();
			FormatParagraph(iterator);
			MeasureTextBoxes();
		}
		protected internal virtual void FormatParagraph(ParagraphCharacterIterator iterator) {
			if (iterator == null)
				Exceptions.ThrowArgumentException("iterator", iterator);
			// Iterator must be set before BeginParagraph, which reads the paragraph from it.
			Iterator = iterator;
			BeginParagraph(LineFormatterBeginParagraphFlags.BeginFromParagraphStart);
			ChangeState(GetInitialStateType(true));
			// The body runs at least once; only FormattingComplete on the current State ends the
			// loop.
			do {
				State.ContinueFormat();
			} while (!State.FormattingComplete);
		}
		/// <summary>
		/// Queues a left-to-right or punctuation text box with its BoxInfo; debug builds check that
		/// the run is a text or content control run and that the box is a TextBox.
		/// </summary>
		public void AddTextBoxToQueue(Box box, BoxInfo boxInfo) {
			TextRunBase run = PieceTable.Runs[boxInfo.StartPos.RunIndex];
			Debug.Assert(run is TextRun || run is ContentControlRunBase);
			Debug.Assert(box is TextBox);
			this.textBoxInfos.Add(boxInfo);
			this.textBoxes.Add(box);
		}
		public void AddRtlTextBoxToQueue(RtlComplexTextBox box) {
			this.rtlComplexTextBoxes.Add(box);
		}
		/// <summary>
		/// Measures queued text inside one BeginTextMeasure/EndTextMeasure bracket, with
		/// EndTextMeasure in finally so it runs even when a measure throws. Each BoxInfo is
		/// measured by its own run, then each right-to-left complex box measures itself. Only then
		/// do text boxes get bounds from the sizes; a 42 by 14 size gives bounds (0, 0, 42, 14).
		/// </summary>
		void MeasureTextBoxes() {
			int count = this.textBoxInfos.Count;
			Debug.Assert(count == this.textBoxes.Count);
			TextRunCollection runs = PieceTable.Runs;
			Measurer.BeginTextMeasure();
			try {
				for (int i = 0; i < count; i++) {
					BoxInfo boxInfo = this.textBoxInfos[i];
					TextRunBase run = runs[boxInfo.StartPos.RunIndex];
					run.Measure(boxInfo, Measurer);
				}
				foreach (RtlComplexTextBox box in this.rtlComplexTextBoxes) {
					box.Measure(PieceTable, Measurer);
				}
			} finally {
				Measurer.EndTextMeasure();
			}
			for (int i = 0; i < count; i++) {
				BoxInfo boxInfo = this.textBoxInfos[i];
				this.textBoxes[i].Bounds = new Rectangle(0, 0, boxInfo.Size.Width, boxInfo.Size.Height);
			}
		}
	}
	#endregion
}
