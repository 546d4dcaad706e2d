using System.Collections.Generic;
using CYMENEX.DataAccess.Localization;
using CYMENEX.DataAccess.Native.ObjectBinding;
using CYMENEX.DataAccess.ObjectBinding;
using CYMENEX.Localization;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.DataAccess.UI.Native.ObjectBinding {
    public class ObjectDataSourceHelper {
        public virtual void ProcessDataSources(IEnumerable<ObjectDataSource> dataSources, DocumentLoadingBehavior objectDataSourceLoadingBehavior, System.Windows.Forms.IWin32Window owner, UserLookAndFeel lookAndFeel) {
            Guard.ArgumentNotNull(dataSources, nameof(dataSources));
            Guard.ArgumentNotNull(lookAndFeel, nameof(lookAndFeel));
            // The callback yields true only when the user answers Yes in the warning box, so a Yes
            // is what reaches the processor. Owner is not checked and may be null.
            new ObjectDataSourceProcessor().ProcessDataSources(dataSources, objectDataSourceLoadingBehavior
            , () => XtraMessageBox.Show(lookAndFeel, owner, DataAccessLocalizer.GetString(DataAccessStringId.ObjectDataSourceLoadingWarningMessageText), "Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes);
        }
    }
}
