/*
 * Extension methods that open the data source wizard for a MongoDB data source, either to
 * configure its connection or to edit its queries. Each one builds a new wizard model from the
 * data source and runs DataSourceWizardRunnerBase with a client that registers its page and
 * service overrides. Results are copied back to the data source only when the wizard run succeeds;
 * otherwise the method returns false without touching the data source. The overloads without a
 * context create one and dispose it once the wizard returns.
 */
using System;
using System.Linq;
using System.Threading;
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.MongoDB;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Clients;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Utils;
using CYMENEX.Utils.IoC;

namespace CYMENEX.DataAccess.UI.MongoDB {
	public static class MongoDBDataSourceUIHelper {
		internal const string ObscuredValue = "***********";
		public static bool ConfigureConnection(this MongoDBDataSourceBase dataSource) {
			using(var context = new ConfigureMongoDBConnectionContext()) {
				return ConfigureConnection(dataSource, context);
			}
		}
		public static bool ConfigureConnection(this MongoDBDataSourceBase dataSource, ConfigureMongoDBConnectionContext context) {
			return ConfigureConnection<MongoDBDataSourceModel>(dataSource, context, _ => { });
		}
		/// <summary>
		/// The model receives a prepared copy of the connection (name only, or with credentials
		/// cleared), the discovery item limit and clones of the data source's queries. The wizard
		/// starts on the choose-connection page when predefined filters are allowed or stored
		/// connections already exist. Otherwise it starts on the configure-connection page.
		/// </summary>
		public static bool ConfigureConnection<TModel>(this MongoDBDataSourceBase dataSource, ConfigureMongoDBConnectionContext context,
				Action<IWizardCustomization<TModel>> customizeWizard)
				where TModel : class, IMongoDBDataSourceModel, new() {
			Guard.ArgumentNotNull(dataSource, nameof(dataSource));
			Guard.ArgumentNotNull(context, nameof(context));
			Guard.ArgumentNotNull(context.ConnectionStorageService, nameof(context.ConnectionStorageService));
			TModel model = new TModel();
			model.DataConnection = dataSource.Connection != null ? PrepareObscuredConnection(dataSource.Connection) : null;
			model.SchemaDiscoveryMaxItemCount = dataSource.SchemaDiscoveryMaxItemCount;
			model.Queries.AddRange(dataSource.Queries.Select(q => q.Clone()));
			var client = new ConfigureConnectionClient<TModel> {
				ConnectionStorageService = context.ConnectionStorageService,
				MongoDBConnectionStorageService = context.MongoDBConnectionStorageService,
				SensitiveInfoSavingBehavior = context.DatabaseCredentialsSavingBehavior,
				RepositoryItemsProvider = context.RepositoryItemsProvider,
				Options = context.Options
			};
			using(var runner = new DataSourceWizardRunnerBase<TModel>(
					context.Options.HasFlag(MongoDBWizardOptions.AllowPredefinedFilter) || client.DataConnections.Any()
						? typeof(ChooseMongoDBConnectionPage<TModel>)
							: typeof(ConfigureMongoDBConnectionPage<TModel>), context.WizardContext)) {
				runner.WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBDataSourceConfigureConnectionWindowText);
				if(runner.Run(client, model, customizeWizard)) {
					// The wizard's connection goes to the wizard's storage service before it is
					// assigned to the data source. The schema the wizard produced is applied last.
					DataComponentCreator.SaveConnectionIfShould(runner.WizardModel, runner.GetService<IConnectionStorageService>());
					dataSource.AssignConnection(runner.WizardModel.DataConnection);
					dataSource.ApplyResultSchemaInternal(runner.WizardModel.ResultSchema);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// A connection that stores only its name is reduced to a new connection carrying just that
		/// name. Otherwise the parameters are cloned and the credentials are cleared on the clone,
		/// not on the data source's own parameters.
		/// </summary>
		static MongoDBDataConnection PrepareObscuredConnection(MongoDBDataConnection connection) {
			if(connection.StoreConnectionNameOnly) {
				return new MongoDBDataConnection() { Name = connection.Name };
			}
			var connectionParameters = connection.ConnectionParameters.Clone();
			connectionParameters.ClearCredentials(false);
			return new MongoDBDataConnection(connectionParameters);
		}
		public static bool ManageQueries(this MongoDBDataSourceBase dataSource) {
			using(var context = new ManageQueriesContext()) {
				return ManageQueries(dataSource, context);
			}
		}
		public static bool ManageQueries(this MongoDBDataSourceBase dataSource, ManageQueriesContext context) {
			return ManageQueries<MongoDBDataSourceModel>(dataSource, context, _ => { });
		}
		/// <summary>
		/// Unlike ConfigureConnection, this opens a new connection built from the data source's
		/// connection before the wizard appears. It opens synchronously and without a cancellation
		/// token. The client also gets its own new MongoDB connection storage service.
		/// </summary>
		public static bool ManageQueries<TModel>(this MongoDBDataSourceBase dataSource, ManageQueriesContext context, Action<IWizardCustomization<TModel>> customizeWizard)
				where TModel : class, IMongoDBDataSourceModel, new() {
			Guard.ArgumentNotNull(dataSource, nameof(dataSource));
			Guard.ArgumentNotNull(context, nameof(context));
			TModel model = new TModel();
			var dataConnection = new MongoDBDataConnection(dataSource.Connection);
			dataConnection.Open(CancellationToken.None);
			model.DataConnection = dataConnection;
			model.SchemaDiscoveryMaxItemCount = dataSource.SchemaDiscoveryMaxItemCount;
			model.Queries.AddRange(dataSource.Queries.Select(q => q.Clone()));
			var client = new ManageQueriesClient<TModel>(context.ParameterService, context.RepositoryItemsProvider, context.PropertyGridServices) {
				MongoDBConnectionStorageService = new MongoDBConnectionStorageService()
			};
			using(var runner = new DataSourceWizardRunnerBase<TModel>(typeof(ConfigureMongoDBQueriesPage<TModel>), context.WizardContext)) {
				// Both wizards show the same configure-connection window title.
				runner.WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.MongoDBDataSourceConfigureConnectionWindowText);
				if(runner.Run(client, model, customizeWizard)) {
					// On success the query list is replaced as a whole: existing queries are
					// cleared and the wizard's queries are added. A query removed in the wizard is
					// therefore gone from the data source.
					dataSource.Queries.Clear();
					dataSource.Queries.AddRange(runner.WizardModel.Queries);
					dataSource.ApplyResultSchemaInternal(runner.WizardModel.ResultSchema);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Maps the choose and configure connection pages to their NoQuery variants and the save
		/// page to its Last variant. The wizard's container then builds these types whenever those
		/// pages are requested.
		/// </summary>
		class ConfigureConnectionClient<TModel> : MongoDBDataSourceWizardClientUI<TModel> where TModel : class, IMongoDBDataSourceModel, new() {
			public override void RegisterDependencies(IntegrityContainer container) {
				base.RegisterDependencies(container);
				container.RegisterType<ChooseMongoDBConnectionPage<TModel>, ChooseMongoDBConnectionPageNoQuery<TModel>>();
				container.RegisterType<ConfigureMongoDBConnectionPage<TModel>, ConfigureMongoDBConnectionPageNoQuery<TModel>>();
				container.RegisterType<SaveMongoDBConnectionPage<TModel>, SaveMongoDBConnectionPageLast<TModel>>();
			}
		}
		class ManageQueriesClient<TModel> : MongoDBDataSourceWizardClientUI<TModel> where TModel : class, IMongoDBDataSourceModel, new() {
			/// <summary>
			/// These services are stored on the client and registered as instances in
			/// RegisterDependencies, so the wizard's container can resolve them for its pages.
			/// </summary>
			public ManageQueriesClient(IParameterService parameterService, IRepositoryItemsProvider repositoryItemsProvider, IServiceProvider propertyGridServices) {
				RepositoryItemsProvider = repositoryItemsProvider;
				PropertyGridServices = propertyGridServices;
				ParameterService = parameterService;
			}
			public override void RegisterDependencies(IntegrityContainer container) {
				base.RegisterDependencies(container);
				container.RegisterInstance(RepositoryItemsProvider);
				container.RegisterInstance(PropertyGridServices);
			}
		}
	}
}
