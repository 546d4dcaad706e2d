/*
 * Provides a modal property-grid editor for a query node held in a federation data source's query
 * collection. EditValue takes the collection from the context instance, looks up the designer of
 * its parent data source, and builds a plain editor or, when that designer is the report
 * federation designer, a subclass that uses the designer's look-and-feel and customization
 * callback. The editor runs the query dialog inside a designer transaction bracketed by change
 * notifications. On cancel it returns the original node; otherwise it returns whatever now sits at
 * the node's original index.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.DataAccess.UI.DataFederation;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public class QueryNodeEditor : UITypeEditor {
        #region overrides
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            QueryNodeCollection queryOwner = context.Instance as QueryNodeCollection;
            // Any other instance type goes to the base UITypeEditor, which hands the value back
            // unchanged.
            if(queryOwner == null) return base.EditValue(context, provider, value);
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            var designerComponent = queryOwner.Parent;
            // The cast yields null when the host has no designer for the data source or it is of
            // another type, and CreateQueryEditor then picks the plain editor.
            XRFederationDataSourceDesigner designer = designerHost.GetDesigner(designerComponent) as XRFederationDataSourceDesigner;
            // Disposing the editor releases the look-and-feel that the report variant obtained
            // from the designer.
            using(QueryEditor editor = CreateQueryEditor(context, provider, value, designer, queryOwner))
                return editor.EditQuery();
        }
        #endregion

        static QueryEditor CreateQueryEditor(ITypeDescriptorContext context, IServiceProvider provider, object value, XRFederationDataSourceDesigner designer, QueryNodeCollection queryOwner) {
            if(designer == null)
                return new QueryEditor(context, provider, value, queryOwner);
            return new ReportQueryEditor(context, provider, value, queryOwner, designer);
        }

        class QueryEditor : IDisposable {
            readonly IServiceProvider provider;
            readonly QueryNodeCollection queryOwner;
            readonly FederationDataSourceBase dataSource;
            protected readonly QueryNode query;
            protected readonly ITypeDescriptorContext context;
            protected readonly IWin32Window owner;
            protected readonly IDesignerHost designerHost;
            protected readonly DesignFederatedDataSourceProvider dataSourceProvider;
            public QueryEditor(ITypeDescriptorContext context, IServiceProvider provider, object value, QueryNodeCollection queryOwner) {
                query = (QueryNode)value;
                dataSource = queryOwner.Parent;
                this.context = context;
                this.provider = provider;
                // Owner stays null when no IUIService is available.
                owner = context.GetService<IUIService>()?.GetDialogOwnerWindow();
                this.queryOwner = queryOwner;
                designerHost = context.GetService<IDesignerHost>();
                // The predicate hides the data source being edited from the sources the dialog
                // offers. The object casts force a reference comparison, bypassing any overloaded
                // equality operator.
                dataSourceProvider = new DesignFederatedDataSourceProvider(
                    designerHost,
                    x => (object)x != (object)dataSource);
            }
            public object EditQuery() {
                IComponentChangeService changeService = context.GetService<IComponentChangeService>();
                // The index is taken before the dialog runs, so the value returned after commit is
                // read back from that position rather than assumed to be the original node.
                int index = queryOwner.IndexOf(query);
                using(DesignerTransaction transaction = designerHost.CreateTransaction(string.Format("Edit Queries[{0}]", index))) {
                    // Announcing the change before the dialog lets undo record the data source's
                    // prior state within the transaction.
                    changeService.OnComponentChanging(dataSource, null);

                    // A cancelled dialog rolls back the transaction and returns the node as it was
                    // passed in.
                    if(!RunQueryEditor()) {
                        transaction.Cancel();
                        return query;
                    }

                    changeService.OnComponentChanged(dataSource, null, null, null);
                    transaction.Commit();
                    return queryOwner[index];
                }
            }
            protected virtual bool RunQueryEditor() {
                // The base editor takes its look-and-feel from the provider's service and does not
                // own it.
                UserLookAndFeel lookAndFeel = provider.GetService<ILookAndFeelService>().LookAndFeel;
                ManageQueryContext context = new ManageQueryContext {
                    LookAndFeel = lookAndFeel,
                    Owner = owner,
                    DataSourcesProvider = dataSourceProvider
                };
                return FederationDataSourceUIHelper.EditQuery(query, context);
            }
            /// <summary>
            /// The base editor holds nothing to release; the report variant overrides this.
            /// </summary>
            public virtual void Dispose() { }
        }
        class ReportQueryEditor : QueryEditor {
            readonly UserLookAndFeel lookAndFeel;
            public ReportQueryEditor(ITypeDescriptorContext context, IServiceProvider provider, object value, QueryNodeCollection queryOwner, XRFederationDataSourceDesigner designer) : base(context, provider, value, queryOwner) {
                // This look-and-feel comes from the designer and is owned by the editor, which
                // disposes it.
                lookAndFeel = designer.GetLookAndFeel(this.context);
            }
            protected override bool RunQueryEditor() {
                ManageQueryContext context = new ManageQueryContext {
                    LookAndFeel = lookAndFeel,
                    Owner = owner,
                    DataSourcesProvider = dataSourceProvider
                };
                // The generic overload passes the designer host's customization callback so the
                // report designer can adjust the query wizard.
                return FederationDataSourceUIHelper.EditQuery<FederationDataSourceModel>(query, context,
                    XRFederationDataSourceDesigner.GetCustomizationCallback(designerHost));
            }
            public override void Dispose() {
                lookAndFeel?.Dispose();
            }
        }
    }
}
