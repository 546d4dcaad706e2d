/*
 * Runs the generic data source wizard for TModel, starting on the data source name page unless the
 * caller gives another start page type. The two public constructors also set the window title from
 * the localized wizard title string.
 */
using System;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Presenters;
using System.ComponentModel;
using CYMENEX.DataAccess.Wizard.Model;
namespace CYMENEX.DataAccess.UI.Wizard {
    [DXHelpExcludeAttribute(true), EditorBrowsable(EditorBrowsableState.Never)]
    public class DataSourceWizardRunner<TModel> : DataSourceWizardRunnerBase<TModel>
        where TModel : class, IDataSourceModel, new() {
        public DataSourceWizardRunner(UserLookAndFeel lookAndFeel, System.Windows.Forms.IWin32Window owner) : base(typeof(ChooseDataSourceNamePage<TModel>), lookAndFeel, owner) {
            WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.WizardForm_Title);
        }
        public DataSourceWizardRunner(Type startPage, UserLookAndFeel lookAndFeel, System.Windows.Forms.IWin32Window owner) : base(startPage, lookAndFeel, owner) {
            WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.WizardForm_Title);
        }
        /// <summary>
        /// This constructor leaves WizardTitle unset and always starts on the name page.
        /// </summary>
        internal DataSourceWizardRunner(IWizardRunnerContext context) : base(typeof(ChooseDataSourceNamePage<TModel>), context) {
        }
    }
}
