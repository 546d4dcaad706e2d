/*
 * Gives a federation data source component its design-time support. On initialization it takes the
 * designer host and the component change service, registers a schema provider service if the host
 * has none, and builds three localized verbs: rebuild the result schema, manage queries and manage
 * relations. Both manage verbs go through one routine that opens a dialog inside a designer
 * transaction and raises changing and changed notifications for the edited collection, so the host
 * records the edit. Verb state is refreshed when loading completes and whenever this component
 * changes. Dispose detaches the two handlers that Initialize attaches, so Initialize has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using CYMENEX.LookAndFeel;
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.UI.DataFederation;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.DataFederation;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.Design
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.InheritanceDemand, Name = "FullTrust")]
    public class XRFederationDataSourceDesigner : ComponentDesigner
    {
        #region Abbreviations

        /// <summary>
        /// Each descriptor is looked up once, by property name, and is passed to change
        /// notifications so the host knows which collection was edited; if a name does not match,
        /// the indexer yields null.
        /// </summary>
        public static PropertyDescriptor QueryCollectionPropertyDescriptor { get; } = TypeDescriptor.GetProperties(typeof(FederationDataSource))["Queries"];
        public static PropertyDescriptor SourceCollectionPropertyDescriptor { get; } = TypeDescriptor.GetProperties(typeof(FederationDataSource))["Sources"];
        public static PropertyDescriptor RelationCollectionPropertyDescriptor { get; } = TypeDescriptor.GetProperties(typeof(FederationDataSource))["Relations"];

        #endregion

        private DesignerVerb rebuildResultSchemaVerb;
        private DesignerVerb manageQueriesVerb;
        private DesignerVerb manageRelationsVerb;

        /// <summary>
        /// Builds a fresh look-and-feel that copies only the active skin name from the host's
        /// service; the caller owns and disposes it, as ManageVerb does with using.
        /// </summary>
        protected internal virtual CYMENEX.LookAndFeel.UserLookAndFeel GetLookAndFeel(IServiceProvider serviceProvider)
        {
            CYMENEX.LookAndFeel.DesignService.ILookAndFeelService service = serviceProvider.GetService<CYMENEX.LookAndFeel.DesignService.ILookAndFeelService>();
            return new CYMENEX.LookAndFeel.UserLookAndFeel(new object()) { UseDefaultLookAndFeel = false, SkinName = service.LookAndFeel.ActiveSkinName };
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public XRFederationDataSourceDesigner()
        {

        }
        /// <summary>
        /// The cast throws if the designer is attached to a component of another type.
        /// </summary>
        protected CYMENEX.DataAccess.DataFederation.FederationDataSource DataSource
        {
            [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
            get { return (CYMENEX.DataAccess.DataFederation.FederationDataSource)Component; }
        }

        public override DesignerVerbCollection Verbs { get { return verbs; } }

        private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();

        protected IDesignerHost DesignerHost { get; private set; }
        protected IComponentChangeService ComponentChangeService { get; private set; }

        [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            ComponentChangeService = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            DesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            // Adds the provider only when none is registered, so a provider that is already
            // present is kept and not replaced.
            if (DesignerHost?.GetService<IDBSchemaProviderEx>() == null)
            {
                DesignerHost?.AddService(typeof(IDBSchemaProviderEx), new DBSchemaProviderEx());
            }

            rebuildResultSchemaVerb = new DesignerVerb(DataAccessUILocalizer.GetString(DataAccessUIStringId.DesignerVerbRebuildResultSchema), RebuildResultSchemaVerb);
            manageQueriesVerb = new DesignerVerb(DataAccessUILocalizer.GetString(DataAccessUIStringId.DesignerVerbManageQueries), ManageQueriesVerb);
            manageRelationsVerb = new DesignerVerb(DataAccessUILocalizer.GetString(DataAccessUIStringId.DesignerVerbManageRelations), ManageRelationsVerb);
            verbs.AddRange(new DesignerVerb[] { rebuildResultSchemaVerb, manageQueriesVerb, manageRelationsVerb });
            // The three verbs are assigned before this call because UpdateVerbsState dereferences
            // each of them.
            UpdateVerbsState();
            DesignerHost.LoadComplete += designerHost_LoadComplete;

            ComponentChangeService.ComponentChanged += componentChangeService_ComponentChanged;
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        void componentChangeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
        {
            // The change service reports changes to every component in the host, so only changes
            // to this designer's own component trigger a refresh.
            if (e.Component == Component)
                UpdateVerbsState();
        }
        protected void UpdateVerbsState()
        {
            rebuildResultSchemaVerb.Enabled = true;
            manageQueriesVerb.Enabled = true;
            manageRelationsVerb.Enabled = true;
        }

        /// <summary>
        /// Passes wizard customization on to the host's editor customization service; when that
        /// service is absent it returns a no-op, so callers can invoke the callback without a null
        /// check.
        /// </summary>
        internal static Action<IWizardCustomization<FederationDataSourceModel>> GetCustomizationCallback(IDesignerHost designerHost)
        {
            var service = designerHost.GetService<IQueryNodeEditorCustomizationService>();
            if (service != null)
            {
                return tool => service.CustomizeEditor(tool);
            }
            return _ => { };
        }

        void RebuildResultSchemaVerb(object o, EventArgs e)
        {
            DataSource.RebuildResultSchema();
            // Null member and values report that the component as a whole changed, not one
            // property.
            ComponentChangeService.OnComponentChanged(DataSource, null, null, null);
        }

        void ManageRelationsVerb(object o, EventArgs e)
        {
            ManageVerb("Manage Relations", RelationCollectionPropertyDescriptor, (lookAndFeel, owner) =>
            {
                return FederationDataSourceUIHelper.ManageRelations(DataSource, new ManageRelationsContext() { Owner = owner, LookAndFeel = lookAndFeel });
            });
        }

        void ManageQueriesVerb(object o, EventArgs e)
        {
            // The filter leaves out the data source being edited, so it is not offered as a source
            // for its own queries.
            DesignFederatedDataSourceProvider dataSourceProvider = new DesignFederatedDataSourceProvider(DesignerHost, x => x != DataSource);
            ManageVerb("Manage Queries", QueryCollectionPropertyDescriptor, (lookAndFeel, owner) =>
            {
                return FederationDataSourceUIHelper.ManageQueries<FederationDataSourceModel>(DataSource, new ManageQueryContext() { Owner = owner, LookAndFeel = lookAndFeel, DataSourcesProvider = dataSourceProvider }, GetCustomizationCallback(DesignerHost));
            });
        }

        /// <summary>
        /// The manage delegate gets the look-and-feel and dialog owner and returns true when the
        /// user accepts; false cancels the transaction.
        /// </summary>
        void ManageVerb(String transactionName, PropertyDescriptor collectionPropertyDescriptor, Func<CYMENEX.LookAndFeel.UserLookAndFeel, IWin32Window, bool> manage)
        {
            // The owner is null when the host offers no IUIService.
            var owner = DesignerHost.GetService<IUIService>()?.GetDialogOwnerWindow();
            using (CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel = GetLookAndFeel(DesignerHost))
            {
                using (DesignerTransaction transaction = DesignerHost.CreateTransaction(transactionName))
                {
                    // Changing is raised before the dialog opens, so the state recorded for the
                    // transaction is the collection as it was before the edit.
                    ComponentChangeService.OnComponentChanging(DataSource, collectionPropertyDescriptor);
                    if (!manage(lookAndFeel, owner))
                    {
                        transaction.Cancel();
                    }
                    ComponentChangeService.OnComponentChanged(DataSource, collectionPropertyDescriptor, null, null);
                    transaction.Commit();
                }
            }
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing through a new delegate instance works because delegates compare equal
                // when their target and method match.
                DesignerHost.LoadComplete -= new EventHandler(designerHost_LoadComplete);
                ComponentChangeService.ComponentChanged -= new ComponentChangedEventHandler(componentChangeService_ComponentChanged);
            }
            base.Dispose(disposing);
        }

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.LinkDemand, Name = "FullTrust")]
        void designerHost_LoadComplete(object sender, EventArgs e)
        {
            // Verb state is refreshed once the host has finished loading the design surface.
            UpdateVerbsState();
        }

    }
}
