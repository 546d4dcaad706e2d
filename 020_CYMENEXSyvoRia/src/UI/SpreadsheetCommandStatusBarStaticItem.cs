/*
 * Abstract status-bar static item bound to a spreadsheet command, whose tooltip comes from that
 * command's description.
 */
using CYMENEX.XtraBars;
using CYMENEX.XtraBars.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.UI {
	public abstract class SpreadsheetCommandStatusBarStaticItem : ControlCommandBarStaticItem<SpreadsheetControl, SpreadsheetCommandId>, ISpreadsheetCommandBarItem {
		/// <summary>
		/// The tooltip is rebuilt on every read from a newly created command, and assigned values
		/// are discarded. When CreateCommand returns null, the description is empty.
		/// </summary>
		public override Utils.SuperToolTip SuperTip {
			get { return SuperToolTipHelper.CreateSuperToolTipDescription(GetDefaultSuperTipDescription()); }
			set { }
		}
		string GetDefaultSuperTipDescription() {
			Utils.Commands.Command command = CreateCommand();
			if(command == null)
				return string.Empty;
			return command.Description;
		}
		SpreadsheetCommandId ISpreadsheetCommandBarItem.CommandId { get { return CommandId; } }
	}
}
