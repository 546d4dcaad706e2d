/*
 * Computes a STYLEREF field, whose result is the text or list number of the nearest paragraph or
 * run that carries a named style. StyleRefField reads the style name and switches into
 * RefFieldParams in Initialize, mapping the names 1 to 9 to localized heading style names.
 * GetCalculatedValueCore then searches the main piece table outward from the field's anchor
 * paragraph, trying paragraph styles before character styles. When the field's owning piece table
 * belongs to a header or footer, the result is a layout-dependent run instead. That run's
 * StyleRefFieldResultFormatting searches the current page's run range when the layout is
 * formatted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Layout.Engine;
using System.Text;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Fields {
	#region StyleRefFieldResultFormatting
	/// <summary>
	/// Evaluates the field per page for a layout-dependent run. GetValue indexes runs with
	/// FirstRunIndexCurrentPage and LastRunIndexCurrentPage, so both must hold the current page's
	/// bounds before it is called.
	/// </summary>
	public class StyleRefFieldResultFormatting : FieldResultFormatting {
		readonly string styleName;
		readonly RefFieldParams fieldParams;
		public RunIndex FirstRunIndexCurrentPage { get; set; }
		public RunIndex LastRunIndexCurrentPage { get; set; }

		public override bool RecalculateOnSecondaryFormatting { get { return true; } }

		public StyleRefFieldResultFormatting(string numericFormatting, string[] generalFormatting, string styleName, RefFieldParams fieldParams)
			: base(numericFormatting, generalFormatting) {
			this.styleName = styleName;
			this.fieldParams = fieldParams;
		}

		/// <summary>
		/// Returns empty without a formatter. A paragraph style with the name wins over a character
		/// style with the same name, and if neither exists the result is empty.
		/// </summary>
		public override string GetValue(LineFormatter formatter, DocumentModel documentModel) {
			if (formatter == null)
				return string.Empty;
			PieceTable mainPieceTable = documentModel.MainPieceTable;
			IStyle style = RefFieldHelper.GetStyleByNameAndAliases(documentModel.ParagraphStyles, styleName);
			if (style != null)
				return GetTextFromParagraph(mainPieceTable, style);
			style = RefFieldHelper.GetStyleByNameAndAliases(documentModel.CharacterStyles, styleName);
			if (style != null)
				return GetTextFromRun(mainPieceTable, style);
			return string.Empty;
		}

		/// <summary>
		/// Searches the page first, from the top or, with FindFromEndOfPage, from the bottom. It
		/// then searches backward from the page's first paragraph to the document start, then
		/// forward from the page's last paragraph to the end. Example: a page spanning paragraphs
		/// 10 to 14, with matches only at 7 and 20, yields 7.
		/// </summary>
		string GetTextFromParagraph(PieceTable pieceTable, IStyle style) {
			Paragraph result;
			ParagraphIndex firstParagraphIndex = pieceTable.Runs[FirstRunIndexCurrentPage].Paragraph.Index;
			ParagraphIndex lastParagraphIndex = pieceTable.Runs[LastRunIndexCurrentPage].Paragraph.Index;
			ParagraphCollection paragraphs = pieceTable.Paragraphs;
			if ((fieldParams & RefFieldParams.FindFromEndOfPage) != 0)
				result = FindParagraphUp(paragraphs, style, lastParagraphIndex, firstParagraphIndex);
			else
				result = FindParagraphDown(paragraphs, style, firstParagraphIndex, lastParagraphIndex);
			if (result == null)
				result = FindParagraphUp(paragraphs, style, firstParagraphIndex, paragraphs.First.Index);
			if (result == null)
				result = FindParagraphDown(paragraphs, style, lastParagraphIndex, paragraphs.Last.Index);
			if (result == null)
				return string.Empty;
			return GetResultFromReference(pieceTable, result, result.FirstRunIndex, result.LastRunIndex);
		}

		/// <summary>
		/// Uses the same three-stage order as the paragraph search, but over runs. It then widens
		/// the found run to its neighbouring same-style text block, so the whole styled phrase is
		/// returned rather than one run.
		/// </summary>
		string GetTextFromRun(PieceTable pieceTable, IStyle style) {
			TextRunBase foundRun;
			TextRunCollection runs = pieceTable.Runs;
			if ((fieldParams & RefFieldParams.FindFromEndOfPage) != 0)
				foundRun = FindRunUp(runs, style, LastRunIndexCurrentPage, FirstRunIndexCurrentPage);
			else
				foundRun = FindRunDown(runs, style, FirstRunIndexCurrentPage, LastRunIndexCurrentPage);
			if (foundRun == null)
				foundRun = FindRunUp(runs, style, FirstRunIndexCurrentPage, new RunIndex(0));
			if (foundRun == null)
				foundRun = FindRunDown(runs, style, LastRunIndexCurrentPage, new RunIndex(runs.Count - 1));
			if (foundRun == null)
				return string.Empty;
			RunIndex runIndex = foundRun.GetRunIndex();
			RunIndex startRunIndex = RefFieldHelper.GetStartRunIndex(runs, style, runIndex);
			RunIndex endRunIndex = RefFieldHelper.GetEndRunIndex(runs, style, runIndex);
			return GetResultFromReference(pieceTable, foundRun.Paragraph, startRunIndex, endRunIndex);
		}

		/// <summary>
		/// Checks from firstParagraphIndex down to lastParagraphIndex, both inclusive, and returns
		/// the first paragraph whose paragraph style equals the style.
		/// </summary>
		Paragraph FindParagraphUp(ParagraphCollection paragraphs, IStyle style, ParagraphIndex firstParagraphIndex, ParagraphIndex lastParagraphIndex) {
			for (ParagraphIndex i = firstParagraphIndex; i >= lastParagraphIndex; i--) {
				Paragraph currentParagraph = paragraphs[i];
				if (currentParagraph.ParagraphStyle.Equals(style))
					return currentParagraph;
			}
			return null;
		}

		Paragraph FindParagraphDown(ParagraphCollection paragraphs, IStyle style, ParagraphIndex firstParagraphIndex, ParagraphIndex lastParagraphIndex) {
			for (ParagraphIndex i = firstParagraphIndex; i <= lastParagraphIndex; i++) {
				Paragraph currentParagraph = paragraphs[i];
				if (currentParagraph.ParagraphStyle.Equals(style))
					return currentParagraph;
			}
			return null;
		}

		/// <summary>
		/// Checks runs from firstRunIndex down to lastRunIndex inclusive. A run of any type matches
		/// if its character style equals the style.
		/// </summary>
		TextRunBase FindRunUp(TextRunCollection runs, IStyle style, RunIndex firstRunIndex, RunIndex lastRunIndex) {
			for (RunIndex i = firstRunIndex; i >= lastRunIndex; i--) {
				TextRunBase currentRun = runs[i];
				if (currentRun.CharacterStyle.Equals(style))
					return currentRun;
			}
			return null;
		}

		TextRunBase FindRunDown(TextRunCollection runs, IStyle style, RunIndex firstRunIndex, RunIndex lastRunIndex) {
			for (RunIndex i = firstRunIndex; i <= lastRunIndex; i++) {
				TextRunBase currentRun = runs[i];
				if (currentRun.CharacterStyle.Equals(style))
					return currentRun;
			}
			return null;
		}

		/// <summary>
		/// Numbering here always starts at the first level with no separator, and no position word
		/// is added. Without a numbering flag, the visible text of the run range is used.
		/// </summary>
		string GetResultFromReference(PieceTable pieceTable, Paragraph referencedParagraph, RunIndex firstRunIndex, RunIndex lastRunIndex) {
			string result;
			bool displayFullParagraphNumber = (fieldParams & RefFieldParams.FullParagraphNumber) != 0;
			bool numbersOnly = (fieldParams & RefFieldParams.OnlyNumbers) != 0;
			bool displayNumber = ((fieldParams & RefFieldParams.DisplayParagraphNumber) != 0 || (fieldParams & RefFieldParams.DisplayParagraphNumberInRelativeContext) != 0 || displayFullParagraphNumber);
			if (displayNumber)
				result = referencedParagraph.GetNumberingListText(displayFullParagraphNumber, 0, numbersOnly, string.Empty);
			else
				result = RefFieldHelper.GetTextWithoutFieldCodes(pieceTable.Runs, firstRunIndex, lastRunIndex);
			return result;
		}
	}
	#endregion

	public class StyleRefField : CalculatedFieldBase {
		public static readonly string FieldType = "STYLEREF";
		static readonly Dictionary<string, bool> switchesWithArgument = CreateSwitchesWithArgument();
		/// <summary>
		/// A bare digit 1 to 9 as the style name stands for the matching default heading, and the
		/// localized names are read once when the type initializes.
		/// </summary>
		static readonly Dictionary<string, string> headingAliases = new Dictionary<string, string>() {
			{ "1" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading1) },
			{ "2" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading2) },
			{ "3" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading3) },
			{ "4" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading4) },
			{ "5" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading5) },
			{ "6" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading6) },
			{ "7" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading7) },
			{ "8" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading8) },
			{ "9" , IxriVikLocalizer.GetString(IxriVikStringId.DefaultStyleName_heading9) }
		};

		string styleName;
		RefFieldParams fieldParams;
		public static CalculatedFieldBase Create() {
			return new StyleRefField();
		}
		protected override Dictionary<string, bool> SwitchesWithArguments { get { return switchesWithArgument; } }
		protected override string FieldTypeName { get { return FieldType; } }

		/// <summary>
		/// The first argument is the style name. Each switch present ORs its flag into fieldParams,
		/// and several switches may combine.
		/// </summary>
		public override void Initialize(PieceTable pieceTable, InstructionCollection instructions) {
			base.Initialize(pieceTable, instructions);
			styleName = instructions.GetArgumentAsString(0);
			// Names other than the nine digits are kept as written.
			if (headingAliases.ContainsKey(styleName))
				styleName = headingAliases[styleName];
			if (instructions.GetBool("l"))
				fieldParams |= RefFieldParams.FindFromEndOfPage;
			if (instructions.GetBool("p"))
				fieldParams |= RefFieldParams.RelativePosition;
			if (instructions.GetBool("n"))
				fieldParams |= RefFieldParams.DisplayParagraphNumber;
			if (instructions.GetBool("r"))
				fieldParams |= RefFieldParams.DisplayParagraphNumberInRelativeContext;
			if (instructions.GetBool("t"))
				fieldParams |= RefFieldParams.OnlyNumbers;
			if (instructions.GetBool("s"))
				fieldParams |= RefFieldParams.RelativeAndFullParagraphNumber;
			if (instructions.GetBool("w"))
				fieldParams |= RefFieldParams.FullParagraphNumber;
		}
		/// <summary>
		/// Header and footer fields get a per-page run. Any other field is resolved now from its
		/// anchor paragraph in the main piece table, and a missing anchor or an unknown style gives
		/// an empty result.
		/// </summary>
		public override CalculatedFieldValue GetCalculatedValueCore(PieceTable sourcePieceTable, MailMergeDataMode mailMergeDataMode, Field documentField) {
			if (ShouldInsertLayoutDependentRun(sourcePieceTable)) {
				DocumentModel resultModel = sourcePieceTable.DocumentModel.GetFieldResultModel();
				resultModel.BeginUpdate();
				try {
					// The formatting object carries the parsed name and flags so the run can be
					// evaluated later for each page. It is inserted at the start of a fresh result
					// model, between BeginUpdate and EndUpdate.
					resultModel.MainPieceTable.InsertLayoutDependentTextRun(new ParagraphIndex(0), new DocumentLogPosition(0), new StyleRefFieldResultFormatting(NumericFormatting, GeneralFormatting, styleName, fieldParams));
				}
				finally {
					resultModel.EndUpdate();
				}
				return new CalculatedFieldValue(resultModel, FieldResultOptions.SuppressTrackChanges);
			}
			Paragraph fieldParagraphInMainPieceTable = GetFieldParagraphInMainPieceTable(sourcePieceTable, documentField.FirstRunIndex);
			if (fieldParagraphInMainPieceTable == null)
				return new CalculatedFieldValue(string.Empty);
			PieceTable mainPieceTable = sourcePieceTable.DocumentModel.MainPieceTable;
			IStyle style = RefFieldHelper.GetStyleByNameAndAliases(sourcePieceTable.DocumentModel.ParagraphStyles, styleName);
			if (style != null)
				return new CalculatedFieldValue(GetTextFromParagraphInMainPieceTable(mainPieceTable, fieldParagraphInMainPieceTable, sourcePieceTable.IsMain && (fieldParams & RefFieldParams.DisplayParagraphNumberInRelativeContext) == 0, style));
			style = RefFieldHelper.GetStyleByNameAndAliases(sourcePieceTable.DocumentModel.CharacterStyles, styleName);
			if (style == null)
				return new CalculatedFieldValue(string.Empty);
			RunIndex startRunIndex;
			RunIndex endRunIndex;
			// In the main piece table the search starts just outside the field's own runs: one run
			// before its first run and one run after its last.
			if (sourcePieceTable.IsMain) {
				startRunIndex = documentField.FirstRunIndex - 1;
				endRunIndex = documentField.LastRunIndex + 1;
			}
			else {
				// Outside the main piece table, both directions start at the anchor paragraph's
				// first run.
				startRunIndex = fieldParagraphInMainPieceTable.FirstRunIndex;
				endRunIndex = fieldParagraphInMainPieceTable.FirstRunIndex;
			}
			return new CalculatedFieldValue(GetTextFromRunInMainPieceTable(mainPieceTable, startRunIndex, endRunIndex, fieldParagraphInMainPieceTable, style));
		}
		/// <summary>
		/// Maps the field's piece table to a paragraph in the main piece table. Main uses the
		/// paragraph of the field's first run, and a comment uses the paragraph at the comment's
		/// start. A text box uses the paragraph at the shape's position, and a note uses the
		/// paragraph of the run that references it.
		/// </summary>
		Paragraph GetFieldParagraphInMainPieceTable(PieceTable sourcePieceTable, RunIndex fieldFirstRunIndex) {
			if (sourcePieceTable.IsMain)
				return sourcePieceTable.Runs[fieldFirstRunIndex].Paragraph;
			if (sourcePieceTable.IsComment) {
				CommentContentType commentContentType = sourcePieceTable.ContentType as CommentContentType;
				if (commentContentType != null)
					return sourcePieceTable.DocumentModel.MainPieceTable.FindParagraph(commentContentType.ReferenceComment.Start);
			}
			if (sourcePieceTable.IsTextBox) {
				ShapeTextBoxContentType shapeTextBoxContentType = sourcePieceTable.ContentType as ShapeTextBoxContentType;
				if (shapeTextBoxContentType != null)
					return shapeTextBoxContentType.PieceTableObject.GetPosition().Paragraph;
			}
			if (sourcePieceTable.IsNote) {
				Note note = sourcePieceTable.ContentType as Note;
				if (note != null)
					return note.GetReferencedRun().Paragraph;
			}
			// Debug.Fail only takes effect in debug builds. Otherwise null is returned, and the
			// caller turns that into an empty result.
			Debug.Fail("Can't find right pieceTable!");
			return null;
		}

		/// <summary>
		/// Searches backward first, passing above as true, and then forward, passing false.
		/// Example: a field in paragraph 5 of the main piece table without relative context checks
		/// paragraphs 4 down to 0, then 6 to the end.
		/// </summary>
		string GetTextFromParagraphInMainPieceTable(PieceTable mainPieceTable, Paragraph fieldParagraph, bool skipFirstParagraph, IStyle style) {
			ParagraphCollection paragraphs = mainPieceTable.Paragraphs;
			ParagraphIndex startParagraphIndex = fieldParagraph.Index;
			if (skipFirstParagraph)
				startParagraphIndex--;
			for (ParagraphIndex i = startParagraphIndex; i >= new ParagraphIndex(0); i--) {
				Paragraph currentParagraph = paragraphs[i];
				if (currentParagraph.ParagraphStyle.Equals(style))
					return GetResultFromReference(mainPieceTable, fieldParagraph, true, currentParagraph, currentParagraph.FirstRunIndex, currentParagraph.LastRunIndex);
			}
			// Undoes the skip so the forward loop begins right after the field's paragraph and
			// never re-checks it.
			if (skipFirstParagraph)
				startParagraphIndex++;
			for (ParagraphIndex i = startParagraphIndex + 1; i < new ParagraphIndex(paragraphs.Count); i++) {
				Paragraph currentParagraph = paragraphs[i];
				if (currentParagraph.ParagraphStyle.Equals(style))
					return GetResultFromReference(mainPieceTable, fieldParagraph, false, currentParagraph, currentParagraph.FirstRunIndex, currentParagraph.LastRunIndex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Searches backward from start to the first run, then forward from end to the last run.
		/// </summary>
		string GetTextFromRunInMainPieceTable(PieceTable mainPieceTable, RunIndex start, RunIndex end, Paragraph fieldParagraph, IStyle style) {
			for (RunIndex i = start; i >= new RunIndex(0); i--) {
				string result = TryGetResultFromRun(mainPieceTable, fieldParagraph, style, i);
				// A match that yields empty text is passed over, and the search goes on.
				if (!string.IsNullOrEmpty(result))
					return result;
			}
			for (RunIndex i = end; i < new RunIndex(mainPieceTable.Runs.Count); i++) {
				string result = TryGetResultFromRun(mainPieceTable, fieldParagraph, style, i);
				if (!string.IsNullOrEmpty(result))
					return result;
			}
			return string.Empty;
		}
		string TryGetResultFromRun(PieceTable mainPieceTable, Paragraph fieldParagraph, IStyle style, RunIndex runIndex) {
			TextRunBase run = mainPieceTable.Runs[runIndex];
			// Paragraph-mark runs are never treated as matches, even when they carry the style.
			if (run.Type != RunType.ParagraphRun && run.CharacterStyle.Equals(style)) {
				RunIndex startRunIndex = RefFieldHelper.GetStartRunIndex(mainPieceTable.Runs, style, runIndex);
				RunIndex endRunIndex = RefFieldHelper.GetEndRunIndex(mainPieceTable.Runs, style, runIndex);
				return GetResultFromReference(mainPieceTable, fieldParagraph, true, run.Paragraph, startRunIndex, endRunIndex);
			}
			return null;
		}
		string GetResultFromReference(PieceTable mainPieceTable, Paragraph fieldParagraph, bool above, Paragraph referencedParagraph, RunIndex start, RunIndex end) {
			string result = RefFieldHelper.GetFieldResultByNumberingParams(mainPieceTable.Paragraphs, referencedParagraph, fieldParagraph, above, string.Empty, fieldParams);
			// An empty numbering result means no numbering or position flag applied, so the
			// visible text of the range is used instead.
			if (result == string.Empty)
				result = RefFieldHelper.GetTextWithoutFieldCodes(mainPieceTable.Runs, start, end);
			return result;
		}

		/// <summary>
		/// For a text box, this checks the piece table that owns the shape, so text boxes inside
		/// headers and footers also get per-page results.
		/// </summary>
		bool ShouldInsertLayoutDependentRun(PieceTable sourcePieceTable) {
			PieceTable topLevelPieceTable = GetTopLevelPieceTable(sourcePieceTable);
			return topLevelPieceTable.ContentType is SectionHeaderFooterBase;
		}
		PieceTable GetTopLevelPieceTable(PieceTable sourcePieceTable) {
			ShapeTextBoxContentType textBoxContentType = sourcePieceTable.ContentType as ShapeTextBoxContentType;
			return textBoxContentType != null ? textBoxContentType.PieceTableObject.PieceTable : sourcePieceTable;
		}
		protected internal override UpdateFieldOperationType GetAllowedUpdateFieldTypes(FieldUpdateOnLoadOptions options) {
			return UpdateFieldOperationType.Calculator | UpdateFieldOperationType.Replace;
		}
	}
}
