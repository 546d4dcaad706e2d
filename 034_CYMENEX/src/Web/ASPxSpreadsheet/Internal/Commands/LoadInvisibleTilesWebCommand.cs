/*
 * Command for loading invisible tiles; its execution step is empty, so this class itself does no
 * work when it runs.
 */
using CYMENEX.Portable;
using CYMENEX.Web.Internal.JSONData;
using CYMENEX.Web.Internal.JSONTypes;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class LoadInvisibleTilesWebCommand : CustomCommandExecuteImplementationBase {
        public LoadInvisibleTilesWebCommand(WebSpreadsheetCommandContext context) : base(context) {
        }
        protected override void CustomExecuteImplementation() {
            
        }
    }
}
