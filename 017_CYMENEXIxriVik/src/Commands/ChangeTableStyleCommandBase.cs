/*
 * Two groups of table commands. ChangeTableStyleCommand applies a table style through the
 * formatting-command machinery. It is enabled only when the whole selection sits in one table, and
 * it reports the current table's style, or the document's default table style, as the value at the
 * input position. Each toggle command supplies one TableLookTypes flag for its base class to flip,
 * along with its own command id and caption resources. The banded-row and banded-column commands
 * use the banded base and pass the "DoNotApply" form of their flag.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Utils;
#endregion

namespace CYMENEX.IxriVik.Commands {
	#region ChangeTableStyleCommand
	public class ChangeTableStyleCommand : ChangeFormattingCommand {
		public ChangeTableStyleCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("Gets the ID of the ChangeTableStyleCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeTableStyle; } }
		#endregion
		/// <summary>
		/// When the selection is inside one table, the state is enabled first, then refined by the
		/// base class, then limited by the Tables capability, and finally by protection of the
		/// selected table, so those two checks have the last word. Outside a table, the command is
		/// disabled and the state is handed to UpdateUIStateViaService.
		/// </summary>
		public override void UpdateUIState(ICommandUIState state) {
			if (DocumentModel.Selection.IsWholeSelectionInOneTable()) {
				state.Enabled = true;
				base.UpdateUIState(state);
				// The one-table condition is passed again here, and it is always true at this
				// point because of the enclosing if.
				ApplyCommandRestrictionOnEditableControl(state, Options.DocumentCapabilities.Tables, DocumentModel.Selection.IsWholeSelectionInOneTable());
				ApplyDocumentProtectionToSelectedTable(state);
			}
			else {
				state.Enabled = false;
				this.UpdateUIStateViaService(state);
			}
		}
		/// <summary>
		/// Looks up the run at pos and the table cell of that run's paragraph. If the run is in a
		/// table whose style name differs from the collection's default name, that table's style id
		/// is returned. For example, a caret inside a table styled with anything other than the
		/// default yields that style's id.
		/// </summary>
		protected override IIxriVikFormatting GetInputPositionPropertyValue(DocumentModelPosition pos) {
			TextRunBase run = ActivePieceTable.Runs[pos.RunIndex];
			TableCell tableCell = run.Paragraph.GetCell();
			if (tableCell != null) {
				Table table = tableCell.Table;
				string styleName = table.TableStyle.StyleName;
				// Tables are compared by style name, not id, so a table using the default-named
				// style falls through to the fallback below.
				if (styleName != TableStyleCollection.DefaultTableStyleName)
					return new TableStyleFormatting(table.TableStyle.Id);	   
			}
			// The fallback covers a position outside any table and a table using the default
			// style. It reads the default item from the document model's table style collection.
			TableStyle style = InnerControl.DocumentModel.TableStyles.DefaultItem;
			return new TableStyleFormatting(style.Id);
		}
	}
	#endregion
	#region ToggleFirstRowCommand
	/// <summary>
	/// Toggles the first-row look option by supplying ApplyFirstRow as its TableLook flag.
	/// </summary>
	public class ToggleFirstRowCommand : ChangeTableLookCommand {
		public ToggleFirstRowCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleFirstRowCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleFirstRow; } }
		protected override TableLookTypes TableLook { get { return TableLookTypes.ApplyFirstRow; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleFirstRowCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleFirstRow; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleFirstRowDescription; } }
		#endregion
	}
	#endregion
	#region ToggleLastRowCommand
	/// <summary>
	/// Same pattern as ToggleFirstRowCommand, with the ApplyLastRow flag.
	/// </summary>
	public class ToggleLastRowCommand : ChangeTableLookCommand {
		public ToggleLastRowCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleLastRowCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleLastRow; } }
		protected override TableLookTypes TableLook { get { return TableLookTypes.ApplyLastRow; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleLastRowCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleLastRow; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleLastRowDescription; } }
		#endregion
	}
	#endregion
	#region ToggleFirstColumnCommand
	/// <summary>
	/// Same pattern, with the ApplyFirstColumn flag.
	/// </summary>
	public class ToggleFirstColumnCommand : ChangeTableLookCommand {
		public ToggleFirstColumnCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleFirstColumnCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleFirstColumn; } }
		protected override TableLookTypes TableLook { get { return TableLookTypes.ApplyFirstColumn; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleFirstColumnCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleFirstColumn; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleFirstColumnDescription; } }
		#endregion
	}
	#endregion
	#region ToggleLastColumnCommand
	/// <summary>
	/// Same pattern, with the ApplyLastColumn flag.
	/// </summary>
	public class ToggleLastColumnCommand : ChangeTableLookCommand {
		public ToggleLastColumnCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleLastColumnCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleLastColumn; } }
		protected override TableLookTypes TableLook { get { return TableLookTypes.ApplyLastColumn; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleLastColumnCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleLastColumn; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleLastColumnDescription; } }
		#endregion
	}
	#endregion
	#region ToggleBandedRowsCommand
	/// <summary>
	/// Derives from the banded base, and its flag is the negative DoNotApplyRowBanding rather than
	/// an "Apply" form like the first/last commands.
	/// </summary>
	public class ToggleBandedRowsCommand : ChangeBandedTableLookCommand {
		public ToggleBandedRowsCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleBandedRowsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleBandedRows; } }
		protected override TableLookTypes TableLook { get { return TableLookTypes.DoNotApplyRowBanding; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleBandedRowsCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleBandedRows; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleBandedRowsDescription; } }
		#endregion
	}
	#endregion
	#region ToggleBandedColumnCommand
	/// <summary>
	/// Adds nothing to ToggleBandedColumnsCommand, so it reports the same ToggleBandedColumns id,
	/// flag and captions.
	/// </summary>
	public class ToggleBandedColumnCommand : ToggleBandedColumnsCommand {
		public ToggleBandedColumnCommand(IRichEditControl control) : base (control) { }
	}
	#endregion
	#region ToggleBandedColumnsCommand
	public class ToggleBandedColumnsCommand : ChangeBandedTableLookCommand {
		public ToggleBandedColumnsCommand(IRichEditControl control) : base (control) { }
		#region Properties
		[Description("Gets the ID of the ToggleBandedColumnsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleBandedColumns; } }
		/// <summary>
		/// Like the row-banding command, it passes the negative DoNotApplyColumnBanding flag.
		/// </summary>
		protected override TableLookTypes TableLook { get { return TableLookTypes.DoNotApplyColumnBanding; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleBandedColumnsCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ToggleBandedColumn; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ToggleBandedColumnDescription; } }
		#endregion
	}
	#endregion
}
