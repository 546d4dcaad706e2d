/*
 * Routes the runs of a paragraph through field export, using a stack of FieldExporterState
 * entries. The bottom entry holds the main piece table and is not inside a field. At each field
 * code start, a state is pushed whose exporter is chosen by the field's cached type. Runs arriving
 * in between are buffered as indexes plus filtered text. They are flushed through the current
 * state's exporter whenever a state is pushed or popped, and discarded at a code end. A field type
 * with no registered exporter turns nesting off until its own code end, so fields nested inside
 * its code produce no output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenDocument {
	#region FieldsExporter
	public class FieldsExporter {
		/// <summary>
		/// Built once per instance, so each field exporter object is shared by all fields of its
		/// type for the whole export.
		/// </summary>
		readonly OpenDocumentFieldExportersCollection fieldExporters;
		readonly ExportHelper writeHelper;
		readonly List<RunIndex> innerRuns;
		StringBuilder innerRunsText;
		readonly Stack<FieldExporterState> states;
		/// <summary>
		/// Counts fields whose code has started but not yet ended. It is raised even while nesting
		/// is off, so code ends can be matched to their starts.
		/// </summary>
		private int nestedFieldsInFieldCodeCounter = 0;
		private bool isNestingAvailable = true;
		/// <summary>
		/// Value of the counter right after the unsupported field's code start that turned nesting off.
		/// </summary>
		private int nestingDisabledCounter = 0;
		public bool FieldClosed {
			get { return !CurrentState.IsInsideField; }
		}
		internal FieldExporterState CurrentState {
			get {
				Debug.Assert(states.Count > 0);
				return states.Peek();
			}
		}
		protected internal ExportHelper WriteHelper { get { return writeHelper; } }
		protected internal OpenDocumentTextExporter Exporter { get { return this.WriteHelper.Exporter; } }
		public FieldsExporter(ExportHelper writeHelper) {
			Guard.ArgumentNotNull(writeHelper, "writeHelper");
			this.writeHelper = writeHelper;
			fieldExporters = CreateOpenDocumentFieldsExportersCollection();
			states = new Stack<FieldExporterState>();
			// Base state: main piece table, not inside a field, no field exporter.
			// RestorePieceTable asserts that this table is on top again, and FieldClosed relies on
			// the stack never being empty.
			states.Push(new FieldExporterState(writeHelper.Exporter.PieceTable, false));
			innerRuns = new List<RunIndex>();
			innerRunsText = new StringBuilder();
		}
		OpenDocumentFieldExportersCollection CreateOpenDocumentFieldsExportersCollection() {
			OpenDocumentFieldExportersCollection result = new OpenDocumentFieldExportersCollection();
			result.Add(HyperlinkField.FieldType, new HyperlinkFieldExporter(this));
			result.Add(PageField.FieldType, new PageFieldExporter(this));
			result.Add(NumPagesField.FieldType, new NumPagesFieldExporter(this));
			result.Add(PageRefField.FieldType, new PageRefFieldExporter(this));
			result.Add(TocField.FieldType, new TOCFieldExporter(this));
			result.Add(DocumentPropertyField.FieldType, new DocumentPropertyFieldExporter(this));
			return result;
		}
		public virtual void ExportTextRun(TextRun run) {
			AddInnerRun(run);
		}
		public virtual void ExportInlinePictureRun(InlinePictureRun run) {
			AddInnerRun(run);
		}
		public virtual void ExportNonBreakingHyphenRun(NonBreakingHyphenRun run) {
			// Passes U+2011 as the run's text, but AddInnerRun appends text only when the run is a
			// TextRun; the run index is recorded either way.
			AddInnerRun(run, '\u2011'.ToString());
		}
		public virtual void ExportOptionalHyphenRun(OptionalHyphenRun run) {
			AddInnerRun(run, '\u00AD'.ToString());
		}
		public virtual void ExportDrawingObjectRun(DrawingObjectRun run) {
			// A shape holding a text box is written immediately through the current field exporter
			// instead of being buffered. Every other drawing object waits in the buffer like text.
			if (run.DrawingObject.Type == DrawingObjectType.Shape && ((ModelShape)run.DrawingObject).TextBox != null)
				CurrentState.FieldExporter.ExportRun(run);
			else
				AddInnerRun(run);
		}
		/// <summary>
		/// Example with an unsupported field X whose code contains field Y. X start: counter goes
		/// from 0 to 1 and nesting turns off with nestingDisabledCounter 1. Y start: counter
		/// becomes 2 and returns early. Y code end: counter becomes 1, and 1 &gt;= 1 returns early.
		/// Y result end: returns because nesting is off. X code end: counter becomes 0, 0 &lt; 1,
		/// so nesting turns on and X's code end is exported.
		/// </summary>
		public virtual void ExportCodeStartRun(FieldCodeStartRun run) {
			nestedFieldsInFieldCodeCounter++;
			if (!isNestingAvailable)
				return;
			InitializeCurrentFieldExporter(run);
			ExportCodeStartRunCore(run);
		}
		protected internal virtual void InitializeCurrentFieldExporter(FieldCodeStartRun run) {
			RunIndex index = run.GetRunIndex();
			Field field = this.WriteHelper.Exporter.PieceTable.FindFieldByRunIndex(index);
			string fieldType = field.CachedFieldType;
			FieldExporterState newState = new FieldExporterState(writeHelper.Exporter.PieceTable, true);
			if (fieldExporters.ContainsKey(fieldType))
				newState.FieldExporter = fieldExporters[fieldType];
			else {
				isNestingAvailable = false;
				nestingDisabledCounter = nestedFieldsInFieldCodeCounter;
				newState.FieldExporter = new OpenDocumentExpressionFieldExporter(this);
			}
			// Pushing flushes runs buffered so far through the enclosing state's exporter first.
			// Those runs belong to the outer field or paragraph, not the new field.
			SwitchToNextState(newState);
		}
		public virtual void ExportFieldCodeEndRun() {
			nestedFieldsInFieldCodeCounter--;
			// Code ends of fields nested in an unsupported field's code are swallowed; only the
			// unsupported field's own one resets nesting and ends the code.
			if (!isNestingAvailable && nestedFieldsInFieldCodeCounter >= nestingDisabledCounter)
				return;
			isNestingAvailable = true;
			ExportFieldCodeEndRunCore();
			// Drops the buffered field code runs after the exporter's code end hook has had access
			// to them through InnerRuns and InnerRunsText.
			ClearRuns();
		}
		public virtual void ExportFieldResultEndRun() {
			// Does nothing outside a field, such as in the base state or a pushed piece-table
			// state. It also does nothing while an unsupported field's code is open.
			if (!CurrentState.IsInsideField || !isNestingAvailable)
				return;
			ExportFieldResultEndRunCore();
			ClearRuns();
		}
		protected internal virtual void ExportCodeStartRunCore(FieldCodeStartRun run) {
			// The text run element opens before the field-specific element, which is why the
			// result end closes two elements.
			this.WriteHelper.WriteTextRunStart();
			if (ShouldExportFieldRunProperties()) {
				RunIndex index = run.GetRunIndex();
				// The style comes from the run right after the code start. For a hyperlink field
				// it comes from the first run of the result instead. No style attribute is written
				// when that run is not a TextRun.
				RunIndex nextRunIndex = index + 1;
				Field hyperlinkField = run.Paragraph.PieceTable.GetHyperlinkField(index);
				if (hyperlinkField != null)
					nextRunIndex = hyperlinkField.Result.Start;
				TextRun nextRun = Exporter.PieceTable.Runs[nextRunIndex] as TextRun;
				if (nextRun != null) {
					string styleName = this.Exporter.GetTextRunStyleName(nextRun);
					this.WriteHelper.WriteTextRunAttributes(styleName);
				}
			}
			CurrentState.FieldExporter.ExportCodeStartRun(run);
		}
		protected virtual bool ShouldExportFieldRunProperties() {
			return true;
		}
		protected internal virtual void ExportFieldCodeEndRunCore() {
			CurrentState.FieldExporter.ExportFieldCodeEndRunCore();
		}
		protected internal virtual void ExportFieldResultEndRunCore() {
			SwitchToPrevState();
		}
		/// <summary>
		/// Returns false while any field code is still open, discarding its buffered runs and
		/// leaving the field open. Otherwise it pops and closes every field state down to the first
		/// one that is not inside a field, then returns true.
		/// </summary>
		public bool CloseFieldOnParagraphClose() {
			if (nestedFieldsInFieldCodeCounter > 0) {
				ClearRuns();
				return false;
			}
			while (CurrentState.IsInsideField)
				ExportFieldResultEndRun();
			return true;
		}
		/// <summary>
		/// Pushes a non-field state so buffered run indexes are resolved against another piece
		/// table. RestorePieceTable must be called to pop it before the main table is current
		/// again.
		/// </summary>
		public void ChangePieceTable(PieceTable newPieceTable) {
			SwitchToNextState(new FieldExporterState(newPieceTable, false));
		}
		public void RestorePieceTable() {
			SwitchToPrevState();
			Debug.Assert(CurrentState.ActivePieceTable == this.writeHelper.Exporter.PieceTable);
		}
		public void AddInnerRun(TextRunBase run) {
			AddInnerRun(run, run.GetText());
		}
		public void AddInnerRun(TextRunBase run, string text) {
			// Every run's index is kept for output, but only text from TextRun instances reaches
			// the text buffer.
			innerRuns.Add(run.GetRunIndex());
			TextRun textRun = run as TextRun;
			if (textRun != null)
				AppendRunText(textRun, text);
		}
		public void ClearRuns() {
			innerRuns.Clear();
			innerRunsText.Clear();
		}
		/// <summary>
		/// Indexes are resolved against the current state's piece table, so runs have to be flushed
		/// before the state changes. SwitchToNextState and SwitchToPrevState do this first.
		/// </summary>
		public void FlushRuns() {
			foreach (RunIndex runIndex in innerRuns) {
				CurrentState.FieldExporter.ExportRun(CurrentState.ActivePieceTable.Runs[runIndex]);
			}
			ClearRuns();
		}
		public void SwitchToNextState(FieldExporterState nextState) {
			FlushRuns();
			states.Push(nextState);
		}
		public void SwitchToPrevState() {
			FlushRuns();
			// Flushing before the result end call places the field result runs inside the field
			// element. Piece-table states are popped without writing an end element.
			if (CurrentState.IsInsideField)
				CurrentState.FieldExporter.ExportFieldResultEndRunCore();
			states.Pop();
		}
		internal List<RunIndex> InnerRuns {
			get { return innerRuns; }
		}
		internal string InnerRunsText {
			get { return innerRunsText.ToString(); }
			// Replaces the buffer with a new one holding the given text rather than appending to
			// it.
			set { innerRunsText = new StringBuilder(value); }
		}
		void AppendRunText(TextRun run, string plainText) {
			int length = plainText.Length;
			for (int i = 0; i < length; i++) {
				char ch = plainText[i];
				if (!ShouldSkipCharacter(ch))
					innerRunsText.Append(ch);
			}
		}
		bool ShouldSkipCharacter(char ch) {
			// Form feed, vertical tab, the 0x0E character and tab are left out of the text buffer.
			// The runs holding them are still flushed by index.
			return ch == '\f' || ch == '\v' || ch == '\x0e' || ch == '\t';
		}
	}
	#endregion
	#region FieldExporterState
	/// <summary>
	/// One stack entry of FieldsExporter. FieldExporter is assigned only for field states and stays
	/// null for the base and piece-table states.
	/// </summary>
	public class FieldExporterState {
		OpenDocumentFieldExporterBase fieldExporter;
		readonly PieceTable activePieceTable;
		bool isInsideField;
		public FieldExporterState(PieceTable activePieceTable, bool isInsideField) {
			this.activePieceTable = activePieceTable;
			this.isInsideField = isInsideField;
		}
		public OpenDocumentFieldExporterBase FieldExporter { get { return fieldExporter; } set { fieldExporter = value; } }
		public PieceTable ActivePieceTable { get { return activePieceTable; } }
		public bool IsInsideField { get { return isInsideField; } set { isInsideField = value; } }
	}
	#endregion
	#region DocumentPropertyFieldExporter
	public class DocumentPropertyFieldExporter : OpenDocumentFieldExporterBase {
		/// <summary>
		/// Records whether the user-defined element was opened for the current field. The instance
		/// is shared across fields, so it is reset at each code start and after each result end.
		/// </summary>
		private bool startWritten;
		public DocumentPropertyFieldExporter(FieldsExporter exporter)
			: base(exporter) {
		}
		public override void ExportCodeStartRun(FieldCodeStartRun run) {
			startWritten = false;
			RunIndex index = run.GetRunIndex();
			Field field = this.WriteHelper.Exporter.PieceTable.FindFieldByRunIndex(index);
			FieldCalculatorService fieldCalculator = new FieldCalculatorService();
			// Only a field that parses as a DocumentPropertyField opens the user-defined element
			// with a name attribute. Otherwise nothing beyond the text run element is written.
			DocumentPropertyField documentPropertyField = fieldCalculator.ParseField(run.PieceTable, field) as DocumentPropertyField;
			if (documentPropertyField != null) {
				startWritten = true;
				this.WriteHelper.WriteTextStartElement("user-defined");
				this.WriteHelper.WriteTextStringAttribute("name", documentPropertyField.PropertyName);
			}
		}
		/// <summary>
		/// Closes the user-defined element if it was opened, then the text run element. A field
		/// that did not parse therefore ends with one end element instead of the base class's two.
		/// </summary>
		public override void ExportFieldResultEndRunCore() {
			if (startWritten)
				this.WriteHelper.WriteEndElement();
			this.WriteHelper.WriteEndElement();
			startWritten = false;
		}
	}
	#endregion
}
