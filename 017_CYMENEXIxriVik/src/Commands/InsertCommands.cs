/*
 * Defines rich-edit commands that insert a paragraph, a registered trademark symbol, a tab, single
 * special characters and table rows, plus a holder for the row and column counts of a new table.
 * The transacted insert commands only supply an ID and a factory for an inner core command that
 * does the actual insertion. The table element commands are enabled only when the whole selection
 * lies in one table, and then have table capability and document protection checks applied. The
 * two row commands differ in which paragraph they choose as the pattern row and in which core
 * command they create.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	#region InsertParagraphCommand
	public class InsertParagraphCommand : TransactedInsertObjectCommand {
		public InsertParagraphCommand(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// The selection is deleted before the paragraph is inserted only when exactly one picture
		/// is selected; any other selection is kept.
		/// </summary>
		protected internal override bool ShouldDeletedSelection { get { return IsSingleImageSelected(); } }
		[DescriptionAttribute("Gets the ID of the InsertParagraphCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.InsertParagraph; }
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new Internal.InsertParagraphCoreCommand(Control);
		}
		/// <summary>
		/// A selection qualifies only if its length is exactly one and the run at its start is an
		/// inline picture or a drawing container whose object type is Picture.
		/// </summary>
		private bool IsSingleImageSelected() {
			if (DocumentModel.Selection.Length != 1)
				return false;
			PieceTable pieceTable = DocumentModel.Selection.PieceTable;
			RunInfo info = new RunInfo(pieceTable);
			// CalculateRunInfoStart resolves the selection start into a run index inside info,
			// which the next line uses to fetch that run.
			pieceTable.CalculateRunInfoStart(DocumentModel.Selection.Start, info);
			TextRunBase run = pieceTable.Runs[info.Start.RunIndex];
			if (run is InlinePictureRun)
				return true;
			DrawingObjectContainerRun drawingRun = run as DrawingObjectContainerRun;
			if (drawingRun != null && drawingRun.DrawingObject.Type == DrawingObjectType.Picture)
				return true;
			return false;
		}
	}
	#endregion
	#region InsertRegisteredTrademarkSymbolCommand
	public class InsertRegisteredTrademarkSymbolCommand : TransactedInsertObjectCommand {
		public InsertRegisteredTrademarkSymbolCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets the ID of the InsertRegisteredTrademarkSymbolCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertRegisteredTrademarkSymbol; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new Internal.InsertRegisteredTrademarkSymbolCoreCommand(Control);
		}
	}
	#endregion
	#region InsertSpecialCharacterCommandBase
	public abstract class InsertSpecialCharacterCommandBase : Internal.InsertLanguageDependentTextCommandBase {
		protected internal abstract char Character { get; }
		protected InsertSpecialCharacterCommandBase(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Builds a one-character string from Character, so each subclass only has to supply the
		/// character.
		/// </summary>
		protected internal override string GetInsertedText() {
			return new string(Character, 1);
		}
	}
	#endregion
	#region InsertTabCommand
	public class InsertTabCommand : TransactedInsertObjectCommand {
		public InsertTabCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets the ID of the InsertTabCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.InsertTab; }
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new Internal.InsertTabCoreCommand(Control);
		}
	}
	#endregion
	#region CreateTableParameters
	/// <summary>
	/// The counts are stored as given, with no check for zero or negative values.
	/// </summary>
	public class CreateTableParameters {
		int rowCount;
		int columnCount;
		public CreateTableParameters(int rowCount, int columnCount) {
			this.rowCount = rowCount;
			this.columnCount = columnCount;
		}
		public int RowCount { get { return rowCount; } set { rowCount = value; } }
		public int ColumnCount { get { return columnCount; } set { columnCount = value; } }
	}
	#endregion
	#region InsertTableElementCommandBase (abstract class)
	public abstract class InsertTableElementCommandBase : RichEditCaretBasedCommand {
		protected InsertTableElementCommandBase(IRichEditControl control)
			: base(control) {
		}
		#region QueryCommandState
		/// <summary>
		/// The one-table check sets Enabled first, because its result is passed on to the
		/// capability restriction; protection of the selected table is applied last.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = DocumentModel.Selection.IsWholeSelectionInOneTable();
			ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.Tables, state.Enabled);
			ApplyDocumentProtectionToSelectedTable(state);
		}
		#endregion
	}
	#endregion
	#region InsertTableElementMenuCommand
	public class InsertTableElementMenuCommand : InsertTableElementCommandBase {
		public InsertTableElementMenuCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets the ID of the InsertTableElementMenuCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableElement; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to InsertTableElementMenuCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_InsertTableElement; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_InsertTableElement; } }
		protected internal override void ExecuteCore() {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Visible copies Enabled, so the menu item is hidden rather than greyed out when the
			// selection is not inside a single table.
			state.Visible = state.Enabled;
		}
	}
	#endregion
	#region InsertTableRowBelowCommand
	public class InsertTableRowBelowCommand : InsertTableRowCommandBase {
		public InsertTableRowBelowCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[DescriptionAttribute("Gets the ID of the InsertTableRowBelowCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.InsertTableRowBelow; }
		}
		#endregion
		protected override Internal.InsertTableRowCoreCommandBase CreateInsertTableRowCommand(IRichEditControl control) {
			return new Internal.InsertTableRowBelowCoreCommand(control);
		}
		/// <summary>
		/// Uses the end of the last selection range. If a non-empty selection ends exactly where a
		/// paragraph begins, that paragraph is not really covered, so the index steps back one. For
		/// example, if the selection runs to position 20 and paragraph 5 starts at 20, the result
		/// is 4. A caret with no length at a paragraph start keeps that paragraph.
		/// </summary>
		protected internal override ParagraphIndex FindPatternRowParagraphIndex(SelectionRangeCollection selections) {
			ParagraphIndex result = ActivePieceTable.FindParagraphIndex(selections.Last.End);
			if (selections.Last.Length > 0 && selections.Last.End == ActivePieceTable.Paragraphs[result].LogPosition)
				result--;
			return result;
		}
		/// <summary>
		/// The ribbon key tip shown for this command is E; the row-above command uses A.
		/// </summary>
		public override string KeyTip { get { return "E"; } }
	}
	#endregion
	#region InsertTableRowAboveCommand
	public class InsertTableRowAboveCommand : InsertTableRowCommandBase {
		public InsertTableRowAboveCommand(IRichEditControl control)
			: base(control) {
		}
		[DescriptionAttribute("Gets the ID of the InsertTableRowAboveCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.InsertTableRowAbove; }
		}
		protected override Internal.InsertTableRowCoreCommandBase CreateInsertTableRowCommand(IRichEditControl control) {
			return new Internal.InsertTableRowAboveCoreCommand(control);
		}
		/// <summary>
		/// Uses the start of the first selection range, so the new row goes above the topmost
		/// selected row; no adjustment is needed as the start already lies inside that paragraph.
		/// </summary>
		protected internal override ParagraphIndex FindPatternRowParagraphIndex(SelectionRangeCollection selections) {
			return ActivePieceTable.FindParagraphIndex(selections.First.Start);
		}
		public override string KeyTip { get { return "A"; } }
	}
	#endregion
}
