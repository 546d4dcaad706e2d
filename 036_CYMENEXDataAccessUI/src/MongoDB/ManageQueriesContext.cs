/*
 * Carries the services used when managing MongoDB queries. Only RepositoryItemsProvider gets a
 * default, the shared instance; ParameterService and PropertyGridServices stay null until a caller
 * assigns them.
 */
using System;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard.Services;

namespace CYMENEX.DataAccess.UI.MongoDB {
    public class ManageQueriesContext : EditContextBase {

        public ManageQueriesContext() {
            RepositoryItemsProvider = DefaultRepositoryItemsProvider.Instance;
        }

        public IParameterService ParameterService { get; set; }
        public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }

        public IServiceProvider PropertyGridServices { get; set; }
    }
}
