/*
 * Contextual tools group for tables, with no caption or description of its own; whether it is
 * active comes from IsToolsActive, overridden here.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region TableToolsCommandGroup
	public class TableToolsCommandGroup : SpreadsheetToolsCommandGroup {
		public TableToolsCommandGroup(ISpreadsheetControl control) : base(control) { }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.TableToolsCommandGroup; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		/// <summary>
		/// Returns false when there is no active sheet, when the selection has no active table, or
		/// when a drawing is selected; otherwise it returns true.
		/// </summary>
		protected override bool IsToolsActive() {
			if (ActiveSheet == null)
				return false;
			Model.SheetViewSelection selection = ActiveSheet.Selection;
			if (selection.TryGetActiveTable() == null || selection.IsDrawingSelected)
				return false;
			return true;
		}
	}
	#endregion
}
