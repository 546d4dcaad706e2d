/*
 * Holds the settings and services used when a connection is configured, filled either from
 * SqlWizardSettings or from defaults. The public constructor passes null to the internal one and
 * then sets credential saving to model-only.
 */
using System.Collections.Generic;
using CYMENEX.DataAccess.Native.Sql.ConnectionStrategies;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.Sql
{
    public sealed class ConfigureConnectionContext : EditContextBase
    {
        /// <summary>
        /// The null path never assigns DatabaseCredentialsSavingBehavior, so this line sets the
        /// only value a default-constructed context gets.
        /// </summary>
        public ConfigureConnectionContext() : this(null)
        {
            this.DatabaseCredentialsSavingBehavior = SensitiveInfoSavingBehavior.ModelOnly;
        }

        internal ConfigureConnectionContext(SqlWizardSettings settings)
        {
            this.ConnectionStorageService = new ConnectionStorageService();
            // With settings, the options, provider list and credential behavior all come from
            // them. Without settings, Options keeps its default value and the predefined provider
            // items are copied into a new list, so adding to DataProviders leaves the predefined
            // source unchanged. Neither branch sets ConnectionProviderService, so it stays null
            // until a caller assigns it.
            if(settings != null)
            {
                this.Options = settings.ToSqlWizardOptions();
                this.DataProviders = settings.GetProvidersList();
                this.DatabaseCredentialsSavingBehavior = settings.DatabaseCredentialsSavingBehavior;
            }
            else
                this.DataProviders = new List<ProviderLookupItem>(ProviderLookupItemHelper.GetPredefinedItems());
        }

        public IConnectionStorageService ConnectionStorageService { get; set; }
        public List<ProviderLookupItem> DataProviders { get; set; }
        public SqlWizardOptions Options { get; set; }
        public SensitiveInfoSavingBehavior DatabaseCredentialsSavingBehavior { get; set; }
        public IConnectionProviderService ConnectionProviderService { get; set; }
    }
}
