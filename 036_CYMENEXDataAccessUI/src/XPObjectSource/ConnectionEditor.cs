/*
 * Design-time property editor that opens a modal connection wizard for an XPObjectSource and
 * writes the result back as either a connection-string name or an inline connection string.
 * EditValue gathers designer services and wizard settings, opens a designer transaction, raises
 * change notifications for both connection properties and calls ConfigureConnection. The
 * transaction is committed when the wizard completes; otherwise it is canceled and the old value
 * is returned. GetProvidersList narrows the predefined providers to those that have a registered
 * XPO data store factory. ConfigureConnection picks the first page, seeds the model from the
 * component, runs the wizard and applies the chosen save method.
 */
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.Native.Sql;
using CYMENEX.DataAccess.Native.Sql.ConnectionStrategies;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.Utils;
using CYMENEX.Xpo;
using CYMENEX.Xpo.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;

namespace CYMENEX.DataAccess.UI.XPObjectSource
{
    public class ConnectionEditor : UITypeEditor
    {
        /// <summary>
        /// Cached once per type, so change notifications for ConnectionStringName and
        /// ConnectionString can be raised around every edit.
        /// </summary>
        static readonly PropertyDescriptor connectionStringNamePropertyDescriptor = TypeDescriptor.GetProperties(typeof(CYMENEX.Xpo.XPObjectSource))["ConnectionStringName"];
        static readonly PropertyDescriptor connectionStringPropertyDescriptor = TypeDescriptor.GetProperties(typeof(CYMENEX.Xpo.XPObjectSource))["ConnectionString"];

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that opens the dialog through EditValue.
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A direct cast: the editor only works on XPObjectSource instances, and any other
            // instance throws InvalidCastException.
            var ds = (CYMENEX.Xpo.XPObjectSource)context.Instance;
            ILookAndFeelService lookAndFeelService = context.GetService<ILookAndFeelService>();
            var lookAndFeel = lookAndFeelService?.LookAndFeel ?? UserLookAndFeel.Default;
            var owner = context.GetService<IUIService>()?.GetDialogOwnerWindow();

            var designerHost = context.GetService<IDesignerHost>();
            var componentChangeService = (context.GetService<IComponentChangeService>());

            var repositoryItemsProvider = context.GetService<IRepositoryItemsProvider>() ?? DefaultRepositoryItemsProvider.Instance;

            var connectionProvider = designerHost.GetService<IConnectionStorageService>();
            var settingsProvider = designerHost.GetService<ISqlWizardSettingsProvider>();

            var customizationCallback = GetCustomizationCallback(designerHost);

            // Without a settings provider, credentials default to DontSave, which later causes
            // credentials to be blacked out for inline strings when the storage service can save
            // connections.
            var sqlWizardSettings = settingsProvider?.SqlWizardSettings ?? new SqlWizardSettings
            {
                DatabaseCredentialsSavingBehavior = SensitiveInfoSavingBehavior.DontSave
            };

            // Both property changes happen inside one transaction, so they commit or roll back
            // together.
            using (DesignerTransaction dt = designerHost.CreateTransaction("Configure Connection")) {
                // Changing is raised for both properties before the wizard runs, because either
                // one may be rewritten.
                componentChangeService.OnComponentChanging(ds, connectionStringNamePropertyDescriptor);
                componentChangeService.OnComponentChanging(ds, connectionStringPropertyDescriptor);
                var providersList = GetProvidersList();
                var args = new ConfigureConnectionContext
                {
                    LookAndFeel = lookAndFeel,
                    Owner = owner,
                    ConnectionStorageService = connectionProvider,
                    Options = sqlWizardSettings.ToSqlWizardOptions(),
                    DatabaseCredentialsSavingBehavior = sqlWizardSettings.DatabaseCredentialsSavingBehavior,
                    DataProviders = providersList
                };
                bool modify = ConfigureConnection<XPObjectSourceModel>(ds, args, customizationCallback);
                if(!modify)
                {
                    // Cancel rolls the transaction back, and the unchanged incoming value is
                    // returned.
                    dt.Cancel();
                    return value;
                }

                // Changed is raised with null old and new values, after the component has been
                // updated.
                componentChangeService.OnComponentChanged(ds, connectionStringNamePropertyDescriptor, null, null);
                componentChangeService.OnComponentChanged(ds, connectionStringPropertyDescriptor, null, null);
                dt.Commit();
                // When the wizard stored a connection name instead, this returns whatever
                // ConnectionString currently holds.
                return ds.ConnectionString;
            }
        }

        internal static List<ProviderLookupItem> GetProvidersList()
        {
            // Bonus providers are registered first so that their factories appear in
            // DataStoreBase.Factories.
            CYMENEX.Xpo.XpoDefault.RegisterBonusProviders();
            var xpoProviderKeys = new HashSet<string>(DataStoreBase.Factories.Select(f => f.ProviderKey));
            var allProviders = ProviderLookupItemHelper.GetPredefinedItems();
            // The custom connection string entry is kept whether or not any factory matches its
            // key.
            var filteredProviders = allProviders.Where(pli => xpoProviderKeys.Contains(pli.ProviderKey) || pli.ProviderKey == "<Custom connection string>");
            return filteredProviders.ToList();
        }

        private Action<IWizardCustomization<XPObjectSourceModel>> GetCustomizationCallback(IDesignerHost designerHost)
        {
            var customizationService = designerHost.GetService<IXPObjectSourceEditorsCustomizationService>();
            // With no customization service, a no-op delegate is returned, so the wizard runner
            // always receives a callback.
            return customizationService != null ?
                tool => customizationService.CustomizeEditor(XPObjectSourceEditorId.ConfigureConnection, tool) :
                (Action<IWizardCustomization<XPObjectSourceModel>>)(_ => { });
        }

        internal static bool ConfigureConnection<TModel>(
            CYMENEX.Xpo.XPObjectSource component,
            ConfigureConnectionContext context,
            Action<IWizardCustomization<TModel>> customizeWizard)
            where TModel : CYMENEX.DataAccess.Wizard.Model.XPObjectSourceModel, new()
        {
            Guard.ArgumentNotNull(context, nameof(context));
            Guard.ArgumentNotNull(context.ConnectionStorageService, "context.ConnectionStorageService");
            Guard.ArgumentNotNull(context.DataProviders, "context.DataProviders");
            _ = context.DataProviders.Count;
            var model = new TModel();
            // The client is built with a null parameter service, and its Options and saving
            // behavior are copied from the context.
            var clientUI = new ConfigureConnectionClient<TModel>(context.ConnectionStorageService, null)
            {
                Options = context.Options,
                DatabaseCredentialsSavingBehavior = context.DatabaseCredentialsSavingBehavior
            };

            // With read-only connections or existing stored connections, the wizard starts on the
            // choose-connection page; otherwise it starts on the connection-properties page.
            Type page = (clientUI.Options.HasFlag(SqlWizardOptions.ReadOnlyConnection) || clientUI.DataConnections.Any()) ?
                typeof(ChooseXPObjectSourceConnectionPage<TModel>) :
                typeof(ConfigureXPObjectSourceConnectionPropertiesPage<TModel>);

            // A connection-string name takes precedence over an inline string. If no stored
            // connection has that name, FirstOrDefault leaves DataConnection null.
            if (!string.IsNullOrEmpty(component.ConnectionStringName))
            {
                model.DataConnection = clientUI.DataConnections.FirstOrDefault(x => x.Name == component.ConnectionStringName);
            }
            else if (!string.IsNullOrEmpty(component.ConnectionString))
            {
                // An inline string is parsed into a new SqlDataConnection named "connection".
                model.DataConnection = new SqlDataConnection("connection", ConnectionStringParser.Parse(component.ConnectionString));
            }

            using (var wizardRunner = new DataSourceWizardRunnerBase<TModel>(page, context.WizardContext))
            {
                wizardRunner.WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.DataSourceWizardTitleDataConnection);
                // The constructor's predefined list is replaced with the providers from the
                // context.
                clientUI.DataProviders.Clear();
                clientUI.DataProviders.AddRange(context.DataProviders);
                if (wizardRunner.Run(clientUI, model, customizeWizard))
                {
                    try
                    {
                        // The connection is persisted according to the model's save method before
                        // the component is updated.
                        DataComponentCreator.SaveConnectionIfShould(wizardRunner.WizardModel, context.ConnectionStorageService);
                        
                        // Saving to XML or referring to an existing connection makes the component
                        // point at the connection by name.
                        if (wizardRunner.WizardModel.ShouldSaveConnection.HasFlag(SaveConnectionMethod.SaveConnectionToXml)
                            || wizardRunner.WizardModel.ShouldSaveConnection.HasFlag(SaveConnectionMethod.ReferToConnection))
                        {
                            component.ConnectionStringName = wizardRunner.WizardModel.ConnectionName;
                        }
                        else
                        {
                            if (wizardRunner.WizardModel.ShouldSaveConnection == SaveConnectionMethod.Inline)
                            {
                                // For an inline save, credentials are blacked out before the
                                // string is built when the behavior is DontSave or AskUser and the
                                // storage can save connections.
                                if (clientUI.DatabaseCredentialsSavingBehavior == SensitiveInfoSavingBehavior.DontSave || clientUI.DatabaseCredentialsSavingBehavior == SensitiveInfoSavingBehavior.AskUser)
                                {
                                    if (context.ConnectionStorageService.CanSaveConnection)
                                    {
                                        wizardRunner.WizardModel.DataConnection.BlackoutCredentials();
                                    }
                                }

                                component.ConnectionString = wizardRunner.WizardModel.DataConnection.CreateConnectionString();
                            }
                            // The clipboard flag also writes the connection string to the
                            // component, this time without blacking out credentials.
                            if (wizardRunner.WizardModel.ShouldSaveConnection.HasFlag(SaveConnectionMethod.ConnectionStringToClipboard))
                            {
                                component.ConnectionString = wizardRunner.WizardModel.DataConnection.CreateConnectionString();
                            }
                        }
                        
                        return true;
                    }
                    finally
                    {
                        // The finally block disposes the wizard's connection whether saving
                        // succeeds or throws; by then the component holds only the string or the
                        // name.
                        if (wizardRunner.WizardModel.DataConnection != null)
                        {
                            wizardRunner.WizardModel.DataConnection.Dispose();
                        }
                    }

                }
            }

            // Reached when the wizard is not completed, which leads EditValue to cancel the
            // transaction.
            return false;
        }
    }
}
