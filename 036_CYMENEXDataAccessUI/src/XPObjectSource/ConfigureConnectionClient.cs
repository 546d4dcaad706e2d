/*
 * Supplies the connection-configuration wizard with the list of data providers, the wizard options
 * and the credential-saving behavior, and registers all three in the IoC container after the base
 * registrations. ConnectionEditor.ConfigureConnection creates it, sets Options and
 * DatabaseCredentialsSavingBehavior through an initializer, and replaces DataProviders with its
 * own list before the wizard runs.
 */
using CYMENEX.DataAccess.Native.Sql.ConnectionStrategies;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Clients;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Utils.IoC;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.DataAccess.UI.XPObjectSource
{
    public sealed class ConfigureConnectionClient<TModel> : XPObjectSourceWizardClientUI<TModel>
		where TModel : class, IXPObjectSourceModel, new()
	{
		public ConfigureConnectionClient(IConnectionStorageService connectionProvider, IParameterService parameterService) : 
			this(connectionProvider, parameterService, null, null, null)
		{
		}
		public ConfigureConnectionClient(
			IConnectionStorageService connectionStorage, 
			IParameterService parameterService,
			CYMENEX.Data.Entity.IConnectionStringsProvider connectionStringsProvider, 
			CYMENEX.Entity.ProjectModel.ISolutionTypesProvider solutionTypesProvider, 
			IEnumerable<ProviderLookupItem> dataProviders) : base(connectionStorage, connectionStringsProvider, solutionTypesProvider, parameterService)
		{
			// When no list is passed, as with the two-argument constructor, the predefined
			// provider items are used.
			var providers = dataProviders ?? ProviderLookupItemHelper.GetPredefinedItems();
			// ToList gives a mutable list, which ConfigureConnection later clears and refills.
			DataProviders = providers.ToList();
		}
		public override void RegisterDependencies(IntegrityContainer container)
		{
			base.RegisterDependencies(container);
			// These values are registered as they stand when this method runs, so Options and the
			// saving behavior must be assigned before it is called.
			container.RegisterInstance(Options);
			container.RegisterInstance(DatabaseCredentialsSavingBehavior);
			container.RegisterInstance(DataProviders);
		}
		public List<ProviderLookupItem> DataProviders { get; set; }

		public SqlWizardOptions Options { get; set; }

		public SensitiveInfoSavingBehavior DatabaseCredentialsSavingBehavior { get; set; }

		public IConnectionProviderService ConnectionProviderService { get; set; }
	}
}
