/*
 * Base class for print preview bar buttons that run a spreadsheet page setup command. The
 * constructor stores the spreadsheet, sheet name and form provider. Initialize then builds one
 * command to take its menu caption and its starting visibility and enabled state. Each click
 * builds a fresh command along the same CreateCommand path and executes it.
 */
#region Using Directives


using CYMENEX.Utils;
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.Utils.Commands;

#endregion
namespace CYMENEX.SyvoRia.Forms.Design {
	#region PrintPreviewShowPageSetupBase (abstract class)
	public abstract class PrintPreviewShowPageSetupBase : BarButtonItem {
		#region Fields
		readonly SpreadsheetControl spreadsheet;
		readonly string sheetName;
		readonly IPageSetupFormProvider pageSetupFormProvider;
		#endregion
		/// <summary>
		/// Null arguments are rejected before anything is stored. Initialize runs last because
		/// CreateCommand reads these fields. It calls the abstract members during construction, so
		/// overrides must not depend on fields of the derived class.
		/// </summary>
		internal PrintPreviewShowPageSetupBase(SpreadsheetControl spreadsheet, string sheetName, IPageSetupFormProvider pageSetupFormProvider) {
			Guard.ArgumentNotNull(spreadsheet, "spreadsheet");
			Guard.ArgumentNotNull(sheetName, "sheetName");
			Guard.ArgumentNotNull(pageSetupFormProvider, "pageSetupFormProvider");
			this.spreadsheet = spreadsheet;
			this.sheetName = sheetName;
			this.pageSetupFormProvider = pageSetupFormProvider;
			Initialize();
		}
		#region Properties
		protected internal SpreadsheetControl Spreadsheet { get { return spreadsheet; } }
		protected internal abstract SpreadsheetCommandId CommandId { get; }
		#endregion
		#region Initialize
		void Initialize() {
			SpreadsheetCommand command = CreateCommand();
			Caption = command.MenuCaption;
			ICommandUIState uiState = command.CreateDefaultCommandUIState();
			command.UpdateUIState(uiState);
			BarButtonItemUIState state = new BarButtonItemUIState(this);
			state.Visible = uiState.Visible;
			state.Enabled = uiState.Enabled;
		}
		#endregion
		protected internal abstract SpreadsheetCommand CreateCommandExplicitly();
		protected override void OnClick(BarItemLink link) {
			CreateCommand().Execute();
		}
		/// <summary>
		/// A command that accepts a sheet name or a form provider is given this item's values.
		/// Every command is marked as coming from a menu.
		/// </summary>
		SpreadsheetCommand CreateCommand() {
			SpreadsheetCommand command = Spreadsheet.CreateCommand(CommandId);
			if (command == null)
				command = CreateCommandExplicitly();
			ISupportsAnySheetCommand asp = command as ISupportsAnySheetCommand;
			if (asp != null)
				asp.SheetName = this.sheetName;
			ISupportsCustomPageSetupFormProvider csp = command as ISupportsCustomPageSetupFormProvider;
			if (csp != null)
				csp.PageSetupFormProvider = this.pageSetupFormProvider;
			command.CommandSourceType = CommandSourceType.Menu;
			return command;
		}
	}
	#endregion
}
