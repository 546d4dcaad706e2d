/*
 * Holds the settings and services used when configuring a MongoDB connection, on top of
 * EditContextBase. The constructor supplies default storage services, the shared repository-items
 * provider and a credentials-saving behavior. Every member is a settable property, so a caller can
 * replace any default before use.
 */
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard.Services;

namespace CYMENEX.DataAccess.UI.MongoDB {
    public class ConfigureMongoDBConnectionContext : EditContextBase {

        public ConfigureMongoDBConnectionContext() {
            // Passwords are saved only until the application restarts unless a caller picks
            // another behavior.
            DatabaseCredentialsSavingBehavior = MongoDBSensitiveInfoSavingBehavior.SavePasswordUntilRestartingApplication;
            ConnectionStorageService = new ConnectionStorageService();
            MongoDBConnectionStorageService = new MongoDBConnectionStorageService();
            RepositoryItemsProvider = DefaultRepositoryItemsProvider.Instance;
        }
        /// <summary>
        /// Options and ConnectionProviderService get no default and stay null until assigned.
        /// </summary>
        public MongoDBWizardOptions Options { get; set; }
        public IConnectionStorageService ConnectionStorageService { get; set; }
        public IMongoDBConnectionStorageService MongoDBConnectionStorageService { get; set; }
        public MongoDBSensitiveInfoSavingBehavior DatabaseCredentialsSavingBehavior { get; set; }
        public IMongoDBConnectionProviderService ConnectionProviderService { get; set; }
        public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }
    }
}
