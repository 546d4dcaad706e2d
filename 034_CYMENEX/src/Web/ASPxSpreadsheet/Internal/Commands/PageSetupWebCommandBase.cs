/*
 * Base class for page-setup web commands, giving them the core ShowPageSetupCommand and a
 * PageSetupViewModel built from it.
 */
#region Using Directives


using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;

#endregion

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public abstract class PageSetupWebCommandBase : CustomCommandExecuteImplementationBase {
        PageSetupViewModel coreViewModel;

        /// <summary>
        /// A new command is created on each access, and the as-cast yields null if the created
        /// command is not a ShowPageSetupCommand.
        /// </summary>
        protected ShowPageSetupCommand PageSetupCommand { get { return this.InnerControl.CreateCommand(SpreadsheetCommandId.PageSetup) as ShowPageSetupCommand; } }
        protected PageSetupViewModel CoreViewModel {
            get {
                // Built once per instance and reused on later reads.
                if (coreViewModel == null)
                    coreViewModel = PageSetupCommand.CreateViewModel();
                return coreViewModel;
            }
        }

        public PageSetupWebCommandBase(WebSpreadsheetCommandContext context) : base(context) { }

        protected override void CustomExecuteImplementation() {
        }
    }
}
