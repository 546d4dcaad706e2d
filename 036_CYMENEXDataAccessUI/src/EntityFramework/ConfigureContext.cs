/*
 * Bundles the services and options that an Entity Framework data source configuration step uses,
 * and fills each one with a runtime default when the object is created. The constructor reads
 * solution types from the entry assembly, takes connection strings from a runtime provider and
 * takes repository items from a shared instance. A caller can replace any of these properties
 * afterwards. ParameterService and PropertyGridServices stay null until they are assigned.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using CYMENEX.Data.Entity;
using CYMENEX.Entity.ProjectModel;
using CYMENEX.DataAccess.Native;
using CYMENEX.DataAccess.Native.EntityFramework;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.EntityFramework
{
    /// <summary>
    /// EditorBrowsable(Never) keeps the class out of IntelliSense listings, but it stays public and
    /// usable from code.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]
    public sealed class ConfigureContext : EditContextBase
    {
        public ConfigureContext()
        {
            SolutionTypesProvider = EntityServiceHelper.GetRuntimeSolutionProvider(Assembly.GetEntryAssembly());
            ConnectionStringsProvider = new RuntimeConnectionStringsProvider();

            ConnectionStorageService = new ConnectionStorageService();
            RepositoryItemsProvider = DefaultRepositoryItemsProvider.Instance;
            Options = EFWizardOptions.Default;
        }

        public ISolutionTypesProvider SolutionTypesProvider { get; set; }
        public IConnectionStringsProvider ConnectionStringsProvider { get; set; }
        public IConnectionStorageService ConnectionStorageService { get; set; }
        public IParameterService ParameterService { get; set; }
        public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }

        public IServiceProvider PropertyGridServices { get; set; }
        public EFWizardOptions Options { get; set; }
    }
}
