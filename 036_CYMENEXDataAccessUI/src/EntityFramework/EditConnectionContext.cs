/*
 * Gathers the services needed to edit an Entity Framework data connection. It uses the same
 * runtime defaults as the other Entity Framework contexts and adds an exception handler titled
 * with the localized edit-connection window caption. Callers may replace any property after
 * construction, and ParameterService stays null until it is assigned.
 */
using System.Text;
using System.Reflection;
using System.ComponentModel;
using CYMENEX.Data.Entity;
using CYMENEX.Entity.ProjectModel;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.EntityFramework;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.EntityFramework
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]
    public sealed class EditConnectionContext : EditContextBase
    {
        public EditConnectionContext()
        {
            SolutionTypesProvider = EntityServiceHelper.GetRuntimeSolutionProvider(Assembly.GetEntryAssembly());
            ConnectionStringsProvider = new RuntimeConnectionStringsProvider();

            ConnectionStorageService = new ConnectionStorageService();
            Options = EFWizardOptions.Default;
            // The handler receives LookAndFeel and Owner as they stand when this constructor runs,
            // so values assigned to those properties later are not passed to it here.
            ExceptionHandler = new ExceptionHandler(LookAndFeel, Owner, 
                DataAccessUILocalizer.GetString(DataAccessUIStringId.EditDataConnectionWindowTitle));
        }

        public ISolutionTypesProvider SolutionTypesProvider { get; set; }
        public IConnectionStringsProvider ConnectionStringsProvider { get; set; }
        public IConnectionStorageService ConnectionStorageService { get; set; }
        public IParameterService ParameterService { get; set; }
        public EFWizardOptions Options { get; set; }
        public IExceptionHandler ExceptionHandler { get; set; }
    }
}
