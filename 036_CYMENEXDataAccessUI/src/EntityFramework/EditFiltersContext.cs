/*
 * Collects what the Entity Framework filter editor works with: solution types read from the entry
 * assembly, runtime connection strings, a new connection storage service and default wizard
 * options. All of them can be replaced after construction.
 */
using System.Reflection;
using CYMENEX.Data.Entity;
using CYMENEX.Entity.ProjectModel;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.EntityFramework;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.EntityFramework
{
    /// <summary>
    /// Unlike the other contexts, this class is not sealed, so a subclass can change these
    /// defaults. ParameterService starts null and must be assigned by the caller.
    /// </summary>
    public class EditFiltersContext : EditContextBase
    {
        public EditFiltersContext()
        {
            SolutionTypesProvider = EntityServiceHelper.GetRuntimeSolutionProvider(Assembly.GetEntryAssembly());
            ConnectionStringsProvider = new RuntimeConnectionStringsProvider();

            ConnectionStorageService = new ConnectionStorageService();
            Options = EFWizardOptions.Default;
        }

        public IParameterService ParameterService { get; set; }
        public ISolutionTypesProvider SolutionTypesProvider { get; set; }
        public IConnectionStringsProvider ConnectionStringsProvider { get; set; }
        public IConnectionStorageService ConnectionStorageService { get; set; }
        public EFWizardOptions Options { get; set; }
    }
}
