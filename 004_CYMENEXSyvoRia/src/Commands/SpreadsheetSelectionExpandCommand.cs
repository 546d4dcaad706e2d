/*
 * Narrows the enabled state of a selection command so that it also requires the document's
 * selection behavior options to allow extending the selection, on top of whatever the base
 * selection command already decides.
 */
#region Using Directives

using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Commands
{
    public abstract class SpreadsheetSelectionExpandCommand : SpreadsheetSelectionCommand {
        protected SpreadsheetSelectionExpandCommand(ISpreadsheetControl control) : base(control) {
        }


        protected override void UpdateUIStateCore(ICommandUIState state) {
            base.UpdateUIStateCore(state);
            state.Enabled &= AllowExpandSelection(DocumentModel);
        }

        #region Static Methods
        internal static bool AllowExpandSelection(DocumentModel documentModel) {
            return documentModel.BehaviorOptions.Selection.AllowExtendSelection;
        }
        #endregion
    }

}
