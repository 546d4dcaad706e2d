/*
 * Extension methods that open editing dialogs over a federation data source and write the results
 * back. ManageRelations runs a master-detail diagram on copies of the relations, then replaces the
 * relations and copies query metadata back. ManageQueries edits cloned queries in a collection
 * editor and swaps them in on OK. EditQuery and AddQuery go through RunWizard, which returns null
 * unless the wizard succeeds. Each method returns false and skips the write-back when its dialog
 * or wizard is not confirmed.
 */
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.Native.DataFederation;
using CYMENEX.DataAccess.Native.Sql.MasterDetail;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.DataFederation;
using CYMENEX.DataAccess.UI.Native.Sql.MasterDetail;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Clients;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using System;
using System.Linq;

namespace CYMENEX.DataAccess.UI.DataFederation {
    /// <summary>
    /// Carries the look-and-feel and owner window handed to the master-detail diagram runner.
    /// </summary>
    public sealed class ManageRelationsContext {
        public UserLookAndFeel LookAndFeel { get; set; }
        public System.Windows.Forms.IWin32Window Owner { get; set; }
    }

    public static class FederationDataSourceUIHelper {
        public static bool ManageRelations(this FederationDataSource dataSource, ManageRelationsContext context) {
            var masterDetailModel = new CYMENEX.DataAccess.UI.Native.Sql.MasterDetail.MasterDetailDiagramRunner(context.LookAndFeel, context.Owner);
            // Each current relation is wrapped in a MasterDetailInfo, so the diagram edits a
            // separate model and the stored relations change only after Run returns true.
            var savedMasterDetails = new MasterDetailModel(dataSource.Relations.Select(r => new MasterDetailInfo(r)));

            // Built from the data source; after a successful run, its queries supply the metadata
            // that is copied back below.
            var queryCollection = new MasterDetailRunnerContext(dataSource);
            if(!masterDetailModel.Run(savedMasterDetails, queryCollection))
                return false;

            ((System.Collections.Generic.List<FederationMasterDetailInfo>)dataSource.Relations).Clear();
            foreach(MasterDetailInfo r in savedMasterDetails)
                ((System.Collections.Generic.List<FederationMasterDetailInfo>)dataSource.Relations).Add(new FederationMasterDetailInfo(r));
            // Each edited query's Meta is copied onto the federated query whose ActualName equals
            // its Name. Queries with no match are skipped, and a null Meta sets the target's Meta
            // to null because ?.Clone() yields null.
            foreach(SqlQuery runnerContextQuery in queryCollection.Queries) {
                QueryNode federatedQuery = dataSource.Queries.FirstOrDefault(q => q.ActualName == runnerContextQuery.Name);
                if(federatedQuery != null)
                    federatedQuery.Meta = runnerContextQuery.Meta?.Clone();
            }
            // Called last, once the relations and the metadata are both in place.
            dataSource.UpdateResultSchemaRelations();
            return true;
        }

        /// <summary>
        /// Non-generic overload that uses FederationDataSourceModel with a customization callback
        /// that does nothing.
        /// </summary>
        public static bool ManageQueries(this FederationDataSourceBase dataSource, ManageQueryContext context) {
            return ManageQueries<CYMENEX.DataAccess.Wizard.Model.FederationDataSourceModel>(dataSource, context, (_) => { });
        }

        public static bool ManageQueries<TModel>(this FederationDataSourceBase dataSource, ManageQueryContext context, Action<IWizardCustomization<TModel>> customizeWizard) where TModel : class, IFederationDataSourceModel, new() {
            Guard.ArgumentNotNull(dataSource, nameof(dataSource));
            Guard.ArgumentNotNull(context, nameof(context));

            // Edits go to a temporary data source that holds clones, so a cancelled dialog leaves
            // the original queries alone; the temporary source is disposed on exit.
            using(var queryData = new FederationDataSource()) {
                // Each query is cloned through JoinNodeCloneAssistant and cast to QueryNode. This
                // is lazy, so the cloning happens when AddRange enumerates, and Cast throws if a
                // clone is not a QueryNode.
                var clonedQueries = dataSource.Queries.Select(q => JoinNodeCloneAssistant.Clone(q)).Cast<QueryNode>();
                queryData.Queries.AddRange(clonedQueries);
                // Relations are copied only when the source is a FederationDataSource; other
                // FederationDataSourceBase types carry queries alone.
                var federationDataSource = dataSource as FederationDataSource;
                if(federationDataSource != null)
                    ((System.Collections.Generic.List<FederationMasterDetailInfo>)queryData.Relations).AddRange(federationDataSource.Relations.Select(x => new FederationMasterDetailInfo(x)));

                using(var form = new QueryNodeCollectionEditorForm(queryData.Queries, dataSource.Name, context)) {
                    // On OK the edits are applied in order: the queries are replaced wholesale,
                    // then the relations (for a FederationDataSource only), then the result schema
                    // is rebuilt. ToArray snapshots the edited collections.
                    if(form.ShowDialog(context.Owner) == System.Windows.Forms.DialogResult.OK) {
                        dataSource.Queries.Clear();
                        dataSource.Queries.AddRange(queryData.Queries.ToArray());
                        if(federationDataSource != null) {
                            ((System.Collections.Generic.List<FederationMasterDetailInfo>)federationDataSource.Relations).Clear();
                            federationDataSource.Relations.AddRange(((System.Collections.Generic.List<FederationMasterDetailInfo>)queryData.Relations).ToArray());
                        }
                        dataSource.RebuildResultSchemaInternal();
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool EditQuery(this QueryNode queryNode, ManageQueryContext context) {
            return EditQuery<FederationDataSourceModel>(queryNode, context, (_) => { });
        }

        public static bool EditQuery<TModel>(this QueryNode queryNode, ManageQueryContext context, Action<IWizardCustomization<TModel>> customizeWizard) where TModel : class, IFederationDataSourceModel, new() {
            Guard.ArgumentNotNull(queryNode, nameof(queryNode));
            Guard.ArgumentNotNull(context, nameof(context));

            // The position is captured before the wizard so the new node can take the old one's
            // slot. If IndexOf gives -1, nothing is replaced, yet true is still returned.
            int queryIndex = queryNode.Owner.IndexOf(queryNode);
            // The alias is saved and reapplied to the wizard's result so the query keeps its name.
            string savedAlias = queryNode.Alias;
            // The wizard sees the sources of the data source that owns the query's collection, so
            // queryNode.Owner and its Parent must be non-null.
            var wizardContext = new FederationDataSourceWizardContext(queryNode.Owner.Parent.Sources);
            QueryNode newQuery = RunWizard(queryNode, wizardContext, context.DataSourcesProvider, context.WizardContext, customizeWizard);
            if(newQuery != null) {
                newQuery.Alias = savedAlias;
                if(queryIndex >= 0)
                    queryNode.Owner[queryIndex] = newQuery;
                return true;
            }

            return false;
        }

        public static bool AddQuery<TModel>(this FederationDataSourceBase dataSource, ManageQueryContext context, Action<IWizardCustomization<TModel>> customizeWizard) where TModel : class, IFederationDataSourceModel, new() {
            Guard.ArgumentNotNull(dataSource, nameof(dataSource));
            Guard.ArgumentNotNull(context, nameof(context));

            var wizardContext = new FederationDataSourceWizardContext(dataSource.Sources);
            QueryNode query = RunWizard(null, wizardContext, context.DataSourcesProvider, context.WizardContext, customizeWizard);
            if(query != null) {
                // Given an alias that is unique within dataSource.Queries before being added.
                query.Alias = QueryNodeCollection.GenerateUniqueName(query, dataSource.Queries);
                dataSource.Queries.Add(query);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Seeds a TModel with the query (null when adding), builds a UI client from the provider
        /// and wizard context, and runs a wizard starting on ConfigureFederatedQueryPage with the
        /// callback as customization. It returns the model's Query on success, else null.
        /// </summary>
        internal static QueryNode RunWizard<TModel>(QueryNode query, FederationDataSourceWizardContext wizardContext, IFederatedDataSourceProvider dataSourcesProvider, IWizardRunnerContext runnerContext, Action<IWizardCustomization<TModel>> callback) where TModel : class, IFederationDataSourceModel, new() {
            var wizardModel = new TModel { Query = query };
            var wizardClient = new FederationDataSourceWizardClientUI<TModel>() { DataSourcesProvider = dataSourcesProvider, Context = wizardContext };
            using(var wizardRunner = new DataSourceWizardRunnerBase<TModel>(typeof(ConfigureFederatedQueryPage<TModel>), runnerContext)) {
                wizardRunner.WizardTitle = DataAccessUILocalizer.GetString(DataAccessUIStringId.ConfigureQueryWizardTitle);
                if(wizardRunner.Run(wizardClient, wizardModel, callback))
                    return wizardRunner.WizardModel.Query;
            }
            return null;
        }
    }
}
