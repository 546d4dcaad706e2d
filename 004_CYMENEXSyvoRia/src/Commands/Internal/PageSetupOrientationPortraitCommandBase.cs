/*
 * Base for commands that set the active sheet's page orientation. A subclass supplies the
 * orientation to apply and decides, from the current orientation, whether its item is shown
 * checked.
 */
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.Office.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public abstract class PageSetupOrientationPortraitCommandBase : SpreadsheetMenuItemSimpleCommand {
		protected internal abstract ModelPageOrientation Orientation { get; }
		protected internal abstract bool UpdateUIState_Checked(ModelPageOrientation printSetupOrientation);
		internal PageSetupOrientationPortraitCommandBase(ISpreadsheetControl control) : base(control) { }
		/// <summary>
		/// Resolved again on each access and null when the model has no active sheet; in that case
		/// the item is shown unchecked.
		/// </summary>
		protected PrintSetupBase PrintSetup { get { return DocumentModel.GetActiveSheetCore()?.Properties.PrintSetup; } }
		protected internal override void ExecuteCore() {
			// The change sits between BeginUpdate and EndUpdate, and the finally block makes sure
			// EndUpdate runs even if SetOrientation throws.
			DocumentModel.BeginUpdate();
			try {
				PrintSetup.SetOrientation(Orientation);
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = IsContentEditable && !InnerControl.IsAnyInplaceEditorActive;
			state.Visible = true;
			state.Checked = PrintSetup != null ? UpdateUIState_Checked(PrintSetup.Orientation) : false;
		}
	}
}
