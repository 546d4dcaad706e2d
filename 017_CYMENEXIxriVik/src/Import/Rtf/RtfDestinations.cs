/*
 * Handles the RTF groups that sit inside a field: its code, its result, table-of-contents and
 * index entries, and form field data. Each destination here reads or updates the RtfFieldInfo on
 * top of the importer's Fields stack, and several move Importer.Position.LogPosition as they
 * write. FieldSubDestination counts nested groups so that OnDestinationClose runs once, when the
 * group that opened the destination ends. The tc and xe destinations build instruction text and
 * keep their quoting state on the importer, so clones made for nested groups share it; on close
 * they pop the field and create it with its result. FormFieldDestination routes ff control words
 * to handlers that set form field and check box properties, or hand text values to string
 * destinations.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office.Services;
using CYMENEX.Printing.Core.Native;
using CYMENEX.Drawing.Core.Native.Frames;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region FieldSubDestination (abstract class)
	public abstract class FieldSubDestination : DefaultDestination {
		/// <summary>
		/// Starts at 1 for the group that opened this destination. Example: open at 1, a nested
		/// group raises it to 2, that group's pop brings it to 1, the outer pop brings it to 0 and
		/// fires OnDestinationClose.
		/// </summary>
		int nestedGroupLevel = 1;
		protected FieldSubDestination(RtfImporter importer)
			: base(importer, importer.PieceTable) {
		}
		protected internal int NestedGroupLevel { get { return nestedGroupLevel; } }
		/// <summary>
		/// The clone keeps the current depth, so it goes on counting from the same nesting level
		/// instead of restarting at 1.
		/// </summary>
		protected override DestinationBase CreateClone() {
			FieldSubDestination result = CreateInstance();
			result.nestedGroupLevel = nestedGroupLevel;
			return result;
		}
		protected abstract FieldSubDestination CreateInstance();
		public override void BeforePopRtfState() {
			base.BeforePopRtfState();
			// The base pop handling runs before the decrement, so OnDestinationClose sees state
			// already processed by the base class.
			nestedGroupLevel--;
			if (nestedGroupLevel == 0)
				OnDestinationClose();
		}
		public override void IncreaseGroupLevel() {
			base.IncreaseGroupLevel();
			nestedGroupLevel++;
		}
		protected virtual void OnDestinationClose() {
		}
		/// <summary>
		/// Inserts the field at most once per RtfFieldInfo. Afterwards the position is set to one
		/// past where it stood before the insert, regardless of how far Insert itself moved it.
		/// </summary>
		protected void EnsureFieldInserted(RtfFieldInfo fieldInfo) {
			if (fieldInfo.FieldInserted)
				return;
			DocumentLogPosition saveLogPosition = Importer.Position.LogPosition;
			fieldInfo.Insert(Importer);
			Importer.Position.LogPosition = saveLogPosition + 1;
		}
	}
	#endregion
	#region CodeFieldDestination
	public class CodeFieldDestination : FieldSubDestination {
		public CodeFieldDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Peeks the importer's field stack, so every member using it expects at least one open
		/// field.
		/// </summary>
		RtfFieldInfo CurrentInfo { get { return Importer.Fields.Peek(); } }
		protected override FieldSubDestination CreateInstance() {
			return new CodeFieldDestination(Importer);
		}
		/// <summary>
		/// A code group that closes without any text still gets its field inserted here, and the
		/// position then moves one step further.
		/// </summary>
		protected override void OnDestinationClose() {
			if (ShouldSkipField())
				return;
			EnsureFieldInserted(Importer.Fields.Peek());
			Importer.Position.LogPosition++;
		}
		protected override void ProcessTextCore(string text) {
			if (ShouldSkipField())
				return;
			// Example: a first chunk "SHAPE  \* MERGEFORMAT" marks the field as a shape and, since
			// nothing was inserted yet, is dropped; " DOCVARIABLE SHAPE" does not count as a shape
			// field. If the field was already inserted, the SHAPE text is still written below.
			if (DetectShapeField(text)) {
				CurrentInfo.IsShapeField = true;
				if (!CurrentInfo.FieldInserted)
					return;
			}
			EnsureFieldInserted(Importer.Fields.Peek());
			base.ProcessTextCore(text);
		}
		protected override void ProcessCharCore(char ch) {
			if (ShouldSkipField())
				return;
			EnsureFieldInserted(Importer.Fields.Peek());
			base.ProcessCharCore(ch);
		}
		protected override void StartNewField() {
			if (ShouldSkipField())
				return;
			EnsureFieldInserted(Importer.Fields.Peek());
			base.StartNewField();
		}
		/// <summary>
		/// Case-insensitive substring test on the current text chunk only, so a keyword split
		/// across two chunks is not seen.
		/// </summary>
		bool DetectShapeField(string text) {
			return text.Contains("SHAPE", StringComparison.OrdinalIgnoreCase) && !text.Contains("DOCVARIABLE", StringComparison.OrdinalIgnoreCase);
		}
		/// <summary>
		/// True only for a field flagged as a shape before it was inserted; from then on text,
		/// chars, nested fields and the close step of this field code are ignored.
		/// </summary>
		bool ShouldSkipField() {
			return CurrentInfo.IsShapeField && !CurrentInfo.FieldInserted;
		}
	}
	#endregion
	#region CodeFieldHyperlinksDisabledDestination
	/// <summary>
	/// Drops hyperlink field codes: the chunk containing HYPERLINK is not written, the field is
	/// flagged, and later text, chars and the close step of that field are skipped.
	/// </summary>
	public class CodeFieldHyperlinksDisabledDestination : CodeFieldDestination {
		public CodeFieldHyperlinksDisabledDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override FieldSubDestination CreateInstance() {
			return new CodeFieldHyperlinksDisabledDestination(Importer);
		}
		protected override void OnDestinationClose() {
			// For a flagged hyperlink, neither the insert nor the position step of the base close
			// takes place.
			RtfFieldInfo currentField = Importer.Fields.Peek();
			if (currentField.IsHyperlink)
				return;
			base.OnDestinationClose();
		}
		protected override void ProcessTextCore(string text) {
			RtfFieldInfo currentField = Importer.Fields.Peek();
			if (currentField.IsHyperlink)
				return;
			if (DetectHyperlink(text))
				currentField.IsHyperlink = true;
			else
				base.ProcessTextCore(text);
		}
		protected override void ProcessCharCore(char ch) {
			RtfFieldInfo currentField = Importer.Fields.Peek();
			if (currentField.IsHyperlink)
				return;
			base.ProcessCharCore(ch);
		}
		bool DetectHyperlink(string text) {
			return text.Contains("HYPERLINK", StringComparison.OrdinalIgnoreCase);
		}
	}
	#endregion
	#region ResultFieldDestination
	/// <summary>
	/// Closing a result group does nothing, so no insert or position change happens at its end.
	/// </summary>
	public class ResultFieldDestination : FieldSubDestination {
		public ResultFieldDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override FieldSubDestination CreateInstance() {
			return new ResultFieldDestination(Importer);
		}
		protected override void OnDestinationClose() {
		}
	}
	#endregion
	#region TableContentFieldDestination
	/// <summary>
	/// Writes a tc field instruction: the "tc " prefix, the entry text in quotes, then switches.
	/// Quoting is tracked in Importer.TCFieldState rather than in this object, so nested clones do
	/// not open a second pair of quotes.
	/// </summary>
	public class TableContentFieldDestination : FieldSubDestination {
		readonly bool omitPageNumber;
		readonly string fieldName = "tc ";
		readonly string quote = "\x0022";
		readonly string space = " ";
		/// <summary>
		/// Only the first instance passes createField true; clones pass false, so the field is
		/// inserted and the prefix written once.
		/// </summary>
		public TableContentFieldDestination(RtfImporter importer, bool omitPageNumber, bool createField)
			: base(importer) {
			this.omitPageNumber = omitPageNumber;
			if (!createField)
				return;
			EnsureFieldInserted(Importer.Fields.Peek());
			InsertTextCore(fieldName);
		}
		/// <summary>
		/// Example: after text "Intro" the state is QuotesOpened; CloseQuotes writes the closing
		/// quote and sets QuotesClosed, so InsertSpace then writes nothing. A space follows the
		/// switch only when no text had been quoted.
		/// </summary>
		protected override void TableOfContentsEntryLevelNumberKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			base.TableOfContentsEntryLevelNumberKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		protected override void TableOfContentsEntryTypeTableKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			base.TableOfContentsEntryTypeTableKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		/// <summary>
		/// The first text chunk opens the quotes and later chunks continue inside them; once quotes
		/// are closed, further text is written without quotes.
		/// </summary>
		protected override void ProcessTextCore(string text) {
			OpenQuotes();
			base.ProcessTextCore(text);
		}
		protected override FieldSubDestination CreateInstance() {
			return new TableContentFieldDestination(Importer, omitPageNumber, false);
		}
		protected override void OnDestinationClose() {
			// OpenQuotes then CloseQuotes leaves a closed pair in every case: with no text seen,
			// an empty "" is written; with quotes open, they are closed; already closed, neither
			// writes.
			OpenQuotes();
			CloseQuotes();
			if (omitPageNumber) {
				// Appends a space, a backslash and n to the instruction.
				InsertTextCore(" \\n");
				InsertSpace();
			}
			Importer.Position.LogPosition++;
			// The field leaves the stack here; hidden character formatting at the current position
			// decides whether the instruction is placed before the field code.
			RtfFieldInfo info = Importer.Fields.Pop();
			info.InsertInstructionBeforeFieldCode = !Importer.Position.CharacterFormatting.Hidden;
			info.CreateFieldWithResult(PieceTable, Importer.Position);
			Importer.Position.LogPosition++;
			// Resetting the state lets the next tc field start with fresh quotes.
			Importer.TCFieldState = TCFieldState.None;
		}
		void OpenQuotes() {
			if (Importer.TCFieldState == TCFieldState.None) {
				Importer.TCFieldState = TCFieldState.QuotesOpened;
				InsertTextCore(quote);
			}
		}
		void CloseQuotes() {
			if (Importer.TCFieldState == TCFieldState.QuotesOpened) {
				InsertTextCore(quote);
				Importer.TCFieldState = TCFieldState.QuotesClosed;
			}
		}
		void InsertSpace() {
			if (Importer.TCFieldState == TCFieldState.None)
				InsertTextCore(space);
		}
	}
	#endregion
	#region IndexEntryFieldDestination
	/// <summary>
	/// Writes an xe field instruction in the same way as the tc destination, with quoting tracked
	/// in Importer.XEFieldState and colons in entry text escaped.
	/// </summary>
	public class IndexEntryFieldDestination : FieldSubDestination {
		/// <summary>
		/// Static and shared by all instances: the common control characters plus a handler for
		/// ':'.
		/// </summary>
		static readonly ControlCharTranslatorTable controlCharHT = CreateControlCharTable();
		readonly string fieldName = "xe ";
		readonly string quote = "\x0022";
		readonly string space = " ";
		public IndexEntryFieldDestination(RtfImporter importer, bool createField)
			: base(importer) {
			if (!createField)
				return;
			EnsureFieldInserted(Importer.Fields.Peek());
			InsertTextCore(fieldName);
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return controlCharHT; } }
		static ControlCharTranslatorTable CreateControlCharTable() {
			ControlCharTranslatorTable result = new ControlCharTranslatorTable();
			DestinationPieceTable.AddCommonControlCharTable(result);
			result.Add(':', OnIndexSubEntrySeparatorChar);
			return result;
		}
		static void OnIndexSubEntrySeparatorChar(RtfImporter importer, char ch) {
			// The decoder is flushed before the colon is passed to the parser undecoded, so the
			// colon is not combined with bytes still pending in the decoder.
			importer.FlushDecoder();
			importer.ParseCharWithoutDecoding(ch);
		}
		protected override FieldSubDestination CreateInstance() {
			return new IndexEntryFieldDestination(Importer, false);
		}
		protected override void ProcessTextCore(string text) {
			OpenQuotes();
			// Example: the chunk Main:Sub is written as Main\:Sub.
			if (text.Contains(':'))
				text = text.Replace(":", "\\:");
			base.ProcessTextCore(text);
		}
		protected override void IndexEntryBoldKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			base.IndexEntryBoldKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		protected override void IndexEntryItalicKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			base.IndexEntryItalicKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		protected override void IndexEntryTypeKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			base.IndexEntryTypeKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		/// <summary>
		/// Closes the current quotes, then resets the state to None so InsertSpace writes a space
		/// and OpenQuotes starts a new quoted argument after the switch.
		/// </summary>
		protected override void IndexEntryTextKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			Importer.XEFieldState = XEFieldState.None;
			base.IndexEntryTextKeyword(parameterValue, hasParameter);
			InsertSpace();
			OpenQuotes();
		}
		/// <summary>
		/// Unlike the text switch, no quotes are opened here; the next text chunk opens them
		/// because the state was reset to None.
		/// </summary>
		protected override void IndexEntryRangeKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			Importer.XEFieldState = XEFieldState.None;
			base.IndexEntryRangeKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		protected override void IndexEntryPronunciationPhoneticKeyword(int parameterValue, bool hasParameter) {
			CloseQuotes();
			Importer.XEFieldState = XEFieldState.None;
			base.IndexEntryPronunciationPhoneticKeyword(parameterValue, hasParameter);
			InsertSpace();
		}
		protected override void OnDestinationClose() {
			// Same closing sequence as the tc destination: a closed quote pair is guaranteed, the
			// field is popped and created with its result, and the state is reset for the next xe
			// field.
			OpenQuotes();
			CloseQuotes();
			Importer.Position.LogPosition++;
			RtfFieldInfo info = Importer.Fields.Pop();
			info.InsertInstructionBeforeFieldCode = !Importer.Position.CharacterFormatting.Hidden;
			info.CreateFieldWithResult(PieceTable, Importer.Position);
			Importer.Position.LogPosition++;
			Importer.XEFieldState = XEFieldState.None;
		}
		void OpenQuotes() {
			if (Importer.XEFieldState == XEFieldState.None) {
				Importer.XEFieldState = XEFieldState.QuotesOpened;
				InsertTextCore(quote);
			}
		}
		void CloseQuotes() {
			if (Importer.XEFieldState == XEFieldState.QuotesOpened) {
				InsertTextCore(quote);
				Importer.XEFieldState = XEFieldState.QuotesClosed;
			}
		}
		void InsertSpace() {
			if (Importer.XEFieldState == XEFieldState.None)
				InsertTextCore(space);
		}
	}
	#endregion
	#region FormFieldDestination
	public class FormFieldDestination : FieldSubDestination {
		/// <summary>
		/// Static and shared; each ff control word maps to a handler that acts on the field on top
		/// of the importer's stack.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("fftype", OnFormFieldTypeKeyword);
			result.Add("ffres", OnFormFieldListFieldResultKeyword);
			result.Add("ffprot", OnFormFieldProtectedKeyword);
			result.Add("ffsize", OnFormFieldCheckBoxFieldSizeTypeKeyword);
			result.Add("ffrecalc", OnFormFieldCalculatedOnExitKeyword);
			result.Add("ffhps", OnFormFieldCheckBoxFieldSizeKeyword);
			result.Add("ffname", OnFormFieldNameKeyword);
			result.Add("ffdefres", OnFormFieldListFieldDefaultKeyword);
			result.Add("ffownhelp", OnFormFieldHelpTextCustomKeyword);
			result.Add("ffhelptext", OnFormFieldHelpTextKeyword);
			result.Add("ffownstat", OnFormFieldStatusBarTextCustomKeyword);
			result.Add("ffstattext", OnFormFieldStatusBarTextKeyword);
			result.Add("ffentrymcr", OnFormFieldEntryMacroKeyword);
			result.Add("ffexitmcr", OnFormFieldExitMacroKeyword);
			return result;
		}
		public FormFieldDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override FieldSubDestination CreateInstance() {
			return new FormFieldDestination(Importer);
		}
		static FormFieldProperties GetFormFieldProperties(RtfImporter importer) {
			return importer.Fields.Peek().FormFieldProperties;
		}
		static CheckBoxProperties GetCheckBoxProperties(RtfImporter importer) {
			return importer.Fields.Peek().CheckBoxProperties;
		}
		#region Handlers
		static void OnFormFieldTypeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Only parameter 1 creates check box properties; other values leave the field's
			// CheckBoxProperties unchanged. The check box handlers below ignore their keywords
			// while it is null.
			if (parameterValue == 1)
				importer.Fields.Peek().CheckBoxProperties = new CheckBoxProperties(importer.PieceTable);
		}
		static void OnFormFieldListFieldResultKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			CheckBoxProperties properties = GetCheckBoxProperties(importer);
			// The parameter is cast to the enum without a range check.
			if (properties != null)
				properties.State = (CheckBoxState)parameterValue;
		}
		static void OnFormFieldProtectedKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Sets Enabled to false whatever the parameter is.
			GetFormFieldProperties(importer).Enabled = false;
		}
		static void OnFormFieldCheckBoxFieldSizeTypeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			CheckBoxProperties properties = GetCheckBoxProperties(importer);
			if (properties != null)
				properties.SizeMode = (CheckBoxSizeMode)parameterValue;
		}
		static void OnFormFieldCalculatedOnExitKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Sets CalculateOnExit whatever the parameter is.
			GetFormFieldProperties(importer).CalculateOnExit = true;
		}
		static void OnFormFieldCheckBoxFieldSizeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			CheckBoxProperties properties = GetCheckBoxProperties(importer);
			if (properties != null)
				properties.Size = parameterValue;
		}
		static void OnFormFieldNameKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Following text goes to a string destination that stores the trimmed name when its
			// group pops; the help, status and macro keywords below work the same way.
			importer.Destination = new FormFieldNameDestination(importer);
		}
		static void OnFormFieldListFieldDefaultKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			CheckBoxProperties properties = GetCheckBoxProperties(importer);
			if (properties != null)
				properties.DefaultState = parameterValue != 0;
		}
		static void OnFormFieldHelpTextCustomKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetFormFieldProperties(importer).HelpTextType = FormFieldTextType.Custom;
		}
		static void OnFormFieldHelpTextKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FormFieldHelpTextDestination(importer);
		}
		static void OnFormFieldStatusBarTextCustomKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetFormFieldProperties(importer).StatusTextType = FormFieldTextType.Custom;
		}
		static void OnFormFieldStatusBarTextKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FieldStatusBarTextDestination(importer);
		}
		static void OnFormFieldEntryMacroKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FormFieldEntryMacroDestination(importer);
		}
		static void OnFormFieldExitMacroKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FormFieldExitMacroDestination(importer);
		}
		#endregion
	}
	#endregion
	#region FormFieldNameDestination
	/// <summary>
	/// Collects the group's text and, after the group pops, stores it trimmed as the form field
	/// name, e.g. "  Check1 " becomes "Check1"; a later name group overwrites it.
	/// </summary>
	public class FormFieldNameDestination : UnicodeStringValueDestination {
		public FormFieldNameDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public override void AfterPopRtfState() {
			Importer.Fields.Peek().FormFieldProperties.Name = Value.Trim();
		}
		/// <summary>
		/// Nested groups get a fresh instance of the same type, so their text is stored in the same
		/// property.
		/// </summary>
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new FormFieldNameDestination(Importer);
		}
	}
	#endregion
	#region FormFieldHelpTextDestination
	/// <summary>
	/// Stores the trimmed group text as the field's help text after the group pops.
	/// </summary>
	public class FormFieldHelpTextDestination : UnicodeStringValueDestination {
		public FormFieldHelpTextDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public override void AfterPopRtfState() {
			Importer.Fields.Peek().FormFieldProperties.HelpText = Value.Trim();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new FormFieldHelpTextDestination(Importer);
		}
	}
	#endregion
	#region FieldStatusBarTextDestination
	/// <summary>
	/// Stores the trimmed group text as the field's status bar text after the group pops.
	/// </summary>
	public class FieldStatusBarTextDestination : UnicodeStringValueDestination {
		public FieldStatusBarTextDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public override void AfterPopRtfState() {
			Importer.Fields.Peek().FormFieldProperties.StatusText = Value.Trim();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new FieldStatusBarTextDestination(Importer);
		}
	}
	#endregion
	#region FormFieldEntryMacroDestination
	/// <summary>
	/// Stores the trimmed group text as the field's entry macro after the group pops.
	/// </summary>
	public class FormFieldEntryMacroDestination : UnicodeStringValueDestination {
		public FormFieldEntryMacroDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public override void AfterPopRtfState() {
			Importer.Fields.Peek().FormFieldProperties.EntryMacro = Value.Trim();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new FormFieldEntryMacroDestination(Importer);
		}
	}
	#endregion
	#region FormFieldExitMacroDestination
	/// <summary>
	/// Stores the trimmed group text as the field's exit macro after the group pops.
	/// </summary>
	public class FormFieldExitMacroDestination : UnicodeStringValueDestination {
		public FormFieldExitMacroDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		public override void AfterPopRtfState() {
			Importer.Fields.Peek().FormFieldProperties.ExitMacro = Value.Trim();
		}
		protected internal override UnicodeStringValueDestination CreateEmptyClone() {
			return new FormFieldExitMacroDestination(Importer);
		}
	}
	#endregion
}
