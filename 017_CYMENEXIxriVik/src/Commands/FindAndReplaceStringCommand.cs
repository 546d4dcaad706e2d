/*
 * Base for commands that open a search-related form: the command is always enabled and visible,
 * and executing it checks for the UI thread, then asks the subclass to show its form with an empty
 * search string.
 */
using System;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
    #region FindAndReplaceStringCommand
    public abstract class FindAndReplaceStringCommand : RichEditMenuItemSimpleCommand {
        protected FindAndReplaceStringCommand(IRichEditControl control)
            : base(control) {
        }
        protected override void UpdateUIStateCore(ICommandUIState state) {
            state.Enabled = true;
            state.Visible = true;
        }
        protected internal override void ExecuteCore() {
            CheckExecutedAtUIThread();
            ShowForm(String.Empty);
        }
        protected abstract void ShowForm(string searchString);
    }
    #endregion
}
