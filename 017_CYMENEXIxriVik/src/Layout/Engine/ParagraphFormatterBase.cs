/*
 * Holds the shared parts of paragraph formatting: the piece table, a replaceable box measurer, and
 * the current iterator and state. It also keeps static template boxes that formatting code picks
 * from by box kind, as GetSpaceBoxTemplate shows for spaces. FormatterStateBase supplies the loop
 * that extends a box character by character until a terminator character, the end of the iterator
 * run, or an optional length cap, and then hands it to AppendBox. Derived states define
 * terminators, box appending, state changes and paragraph finishing. FormatterHelper classifies
 * space and dash characters.
 */
using System.Diagnostics;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using System.Collections.Generic;
#region FormatterNamespace
namespace CYMENEX.IxriVik.Layout.Engine {
	#region LineFormatterBase
	public abstract class ParagraphFormatterBase<TIterator, TState, TStateEnum> where TIterator : ParagraphIteratorBase where TState : FormatterStateBase<TIterator, TStateEnum> {
		#region template boxes
#pragma warning disable CA2000 //Dispose objects before losing scope
		/// <summary>
		/// Static fields of a generic class exist once per closed generic type, so each formatter
		/// instantiation shares one set of these templates across all its instances.
		/// </summary>
		internal static readonly RtlTextBox rtlTextBox = new RtlTextBox();
		internal static readonly RtlPunctuationTextBox rtlPunctuationTextBox = new RtlPunctuationTextBox();
		internal static readonly TextBox textBox = new TextBox();
		internal static readonly SpecialTextBox specialTextBox = new SpecialTextBox();
		internal static readonly ContentControlStart contentControlStart = new ContentControlStart();
		internal static readonly ContentControlEnd contentControlEnd = new ContentControlEnd();
		internal static readonly LayoutDependentTextBox layoutDependentTextBox = new LayoutDependentTextBox();
		internal static readonly InlinePictureBox inlinePictureBox = new InlinePictureBox();
		internal static readonly FloatingObjectAnchorBox anchorBox = new FloatingObjectAnchorBox();
		internal static readonly SpaceBoxa spaceBox = new SpaceBoxa();
		internal static readonly SingleSpaceBox singleSpaceBox = new SingleSpaceBox();
		/// <summary>
		/// Declared as SingleSpaceBox but holds the right-to-left subtype, so both single-space
		/// templates can be returned through the same type.
		/// </summary>
		internal static readonly SingleSpaceBox rtlSingleSpaceBox = new RtlSingleSpaceBox();
		internal static readonly ZeroWidthSpaceBox zeroWidthSpaceBox = new ZeroWidthSpaceBox();
		internal static readonly ParagraphMarkBox paragraphBox = new ParagraphMarkBox();
		internal static readonly SectionMarkBox sectionBox = new SectionMarkBox();
		internal static readonly LineBreakBox lineBreakBox = new LineBreakBox(LineBreakType.None);
		internal static readonly LineBreakBox lineBreakAllBox = new LineBreakBox(LineBreakType.All);
		internal static readonly LineBreakBox lineBreakLeftBox = new LineBreakBox(LineBreakType.Left);
		internal static readonly LineBreakBox lineBreakRightBox = new LineBreakBox(LineBreakType.Right);
		internal static readonly PageBreakBox pageBreakBox = new PageBreakBox();
		internal static readonly ColumnBreakBox columnBreakBox = new ColumnBreakBox();
		internal static readonly HyphenBox hyphenBox = new HyphenBox();
		internal static readonly TabSpaceBox tabSpaceBox = new TabSpaceBox();
		internal static readonly SeparatorBox separatorBox = new SeparatorBox();
		internal static readonly NumberingListBox numberingListBox = new NumberingListBox();
		internal static readonly DashBox dashBox = new DashBox();
		internal static readonly CheckBox checkBox = new CheckBox();
		internal static readonly SoftHyphenBox softHyphenBox = new SoftHyphenBox();
		internal static readonly NonBreakingHyphenBox nonBreakingHyphenBox = new NonBreakingHyphenBox();
		internal static readonly NoteSeparatorBox noteSeparatorBox = new NoteSeparatorBox();
		internal static readonly NoteContinuationSeparatorBox noteContinuationSeparatorBox = new NoteContinuationSeparatorBox();
		internal static readonly FootnoteReferenceBox footnoteReferenceBox = new FootnoteReferenceBox();
		internal static readonly EndnoteReferenceBox endnoteReferenceBox = new EndnoteReferenceBox();
#pragma warning restore CA2000 
		#endregion
		readonly PieceTable pieceTable;
		/// <summary>
		/// Not readonly, because OnNewMeasurementAndDrawingStrategyChanged replaces it.
		/// </summary>
		BoxMeasurer measurer;
		/// <summary>
		/// Iterator and state start as null and are set from outside through the unchecked setters
		/// below.
		/// </summary>
		TIterator iterator;
		TState state;
		protected ParagraphFormatterBase(PieceTable pieceTable, BoxMeasurer measurer) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			Guard.ArgumentNotNull(measurer, "measurer");
			this.pieceTable = pieceTable;
			this.measurer = measurer;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public BoxMeasurer Measurer { get { return measurer; } }
		public TIterator Iterator { get { return iterator; } set { iterator = value; } }
		public TState State { get { return state; } set { state = value; } }
		internal protected virtual void OnNewMeasurementAndDrawingStrategyChanged(BoxMeasurer measurer) {
			Guard.ArgumentNotNull(measurer, "measurer");
			this.measurer = measurer;
		}
		protected abstract void BeginParagraph(LineFormatterBeginParagraphFlags flags);
		internal protected abstract TStateEnum GetInitialStateType(bool beginFromParagraphStart);
		internal protected static Box GetSpaceBoxTemplate(BoxInfo boxInfo) {
			// A box covering one position gets a single-space template, right-to-left when the
			// bidi level is odd (level 1 gives rtl, level 2 gives ltr); wider boxes get spaceBox
			// whatever their direction.
			if (boxInfo.StartPos == boxInfo.EndPos) {
				if (boxInfo.BidiLevel % 2 == 1)
					return rtlSingleSpaceBox;
				return singleSpaceBox;
			}
			else
				return spaceBox;
		}
	}
	#endregion
	#region FormatterStateBase
	public abstract class FormatterStateBase<TIterator, TStateEnum> where TIterator : ParagraphIteratorBase {
		protected const int maxTextLength = 3000;
		public abstract TStateEnum Type { get; }
		public abstract BoxMeasurer Measurer { get; }
		public abstract bool FormattingComplete { get; }
		public abstract TIterator Iterator { get; }
		protected abstract bool IsTerminatorChar(char ch);
		protected abstract FormatResult AppendBox(BoxInfo boxInfo);
		protected abstract void MeasureBoxContent(BoxInfo boxInfo);
		protected abstract void ChangeState(TStateEnum type);
		protected abstract FormatResult TryFinishParagraph(TIterator iterator);
		/// <summary>
		/// Advances the iterator until the run ends, a terminator appears, or the length cap is
		/// hit. Each time EndPos is set to the position before the current one, so the current
		/// character is not included.
		/// </summary>
		protected virtual FormatResult ContinueFormatByCharacter(BoxInfo boxInfo, LayoutDependentTextBox layoutDependentTextBox) {
			TIterator iterator = Iterator;
			while (true) {
				boxInfo.IteratorResult = iterator.Next();
				// A layout-dependent box is expected only when the very next step already leaves
				// the run, so it covers no further characters.
				Debug.Assert(layoutDependentTextBox == null || boxInfo.IteratorResult != ParagraphIteratorResult.Success);
				boxInfo.Box = layoutDependentTextBox;
				if (boxInfo.IteratorResult != ParagraphIteratorResult.Success) {
					boxInfo.EndPos = iterator.GetPreviousPosition();
					FormatResult result = AppendBox(boxInfo);
					if (result != FormatResult.Success)
						return result;
					// If AppendBox switched the state's iterator, this paragraph is not finished
					// here and Success is returned; otherwise the paragraph end is attempted.
					if (iterator == Iterator)
						return TryFinishParagraph(iterator);
					else
						return FormatResult.Success;
				}
				else {
					char iteratorChar = iterator.CurrentChar;
					bool terminatorChar = IsTerminatorChar(iteratorChar);
					if (terminatorChar || MaxTextLengthExceeded(boxInfo)) {
						// A cap hit is reported as RunFinished, so the caller handles it like the
						// end of a run even though more text follows.
						if (!terminatorChar)
							boxInfo.IteratorResult = ParagraphIteratorResult.RunFinished;
						boxInfo.EndPos = iterator.GetPreviousPosition();
						return AppendBox(boxInfo);
					}
				}
			}
		}
		protected virtual bool MaxTextLengthExceeded(BoxInfo box) {
			// With no cap by default, the loop stops only at a terminator or when the iterator
			// stops returning Success.
			return false;
		}
	}
	#endregion
	#region FormatterHelper
	public static class FormatterHelper {
		public static bool IsNonZeroWidthCharSpace(char ch) {
			// Treats ASCII space, em space (U+2003) and en space (U+2002) as spaces with width;
			// IsCharSpace also accepts zero-width space (U+200B).
			return ch == ' ' || ch == '\u2003' || ch == '\u2002';
		}
		public static bool IsCharSpace(char ch) {
			return IsNonZeroWidthCharSpace(ch) || ch == '\u200b';
		}
		public static bool IsCharDash(char ch) {
			// Hyphen-minus, em dash and en dash count as dashes.
			return ch == '-' || ch == '—' || ch == '–';
		}
	}
	#endregion
	#region FormatterPositionCollection
	/// <summary>
	/// A plain list of formatter positions with no added members.
	/// </summary>
	public class FormatterPositionCollection : List<FormatterPosition> {
	}
	#endregion
}
#endregion
