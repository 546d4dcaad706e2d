/*
 * Opens a modal dialog from a designer property grid for editing the query collection of a
 * federated data source. EditValue takes the collection's parent data source, the designer host
 * and a dialog owner window, and builds a data source provider whose filter leaves out that
 * parent. It then hands these to one of two nested editor classes, chosen by the parent's runtime
 * type. Each editor runs the query management UI inside a "Manage Queries" designer transaction,
 * commits or cancels it by the dialog's result, re-selects the edited component after a commit,
 * and returns the parent's Queries collection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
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
    class QueryNodeCollectionEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // Modal makes the property grid show an ellipsis button that calls EditValue when
            // clicked.
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            var collection = (QueryNodeCollection)value;
            // A null value opens no dialog and the property stays null.
            if(collection == null)
                return null;
            var dataSource = collection.Parent;
            var host = context.GetService<IDesignerHost>();
            var owner = context.GetService<IUIService>()?.GetDialogOwnerWindow();
            // The predicate accepts every data source except the one being edited, so that source
            // is not offered to itself.
            var dataSourceProvider = new DesignFederatedDataSourceProvider(host, x => x != dataSource);
            var prefixReportDataSource = dataSource as FederationDataSource;
            // A FederationDataSource gets the report variant, with its designer's look-and-feel
            // and change notifications; any other parent gets the generic editor.
            if(prefixReportDataSource == null) {
                var editor = new QueryCollectionEditor<FederationDataSourceBase>(context, provider, host, dataSource, owner, dataSourceProvider);
                return editor.EditQuery();
            } else {
                var editor = new ReportQueryCollectionEditor(context, provider, host, prefixReportDataSource, owner, dataSourceProvider);
                return editor.EditQuery();
            }
        }
        /// <summary>
        /// The constructor only stores its arguments; EditQuery does all the work, and the subclass
        /// reuses these protected fields.
        /// </summary>
        public class QueryCollectionEditor<T> where T : FederationDataSourceBase {
            protected readonly ITypeDescriptorContext context;
            protected readonly IServiceProvider provider;
            protected readonly IDesignerHost host;
            protected readonly T dataSource;
            protected readonly IWin32Window owner;
            protected readonly DesignFederatedDataSourceProvider dataSourceProvider;
            public QueryCollectionEditor(ITypeDescriptorContext context, 
                IServiceProvider provider, IDesignerHost host, T dataSource, IWin32Window owner, 
                DesignFederatedDataSourceProvider dataSourceProvider) {
                this.context = context;
                this.provider = provider;
                this.host = host;
                this.owner = owner;
                this.dataSourceProvider = dataSourceProvider;
                this.dataSource = dataSource;
            }
            public virtual object EditQuery() {
                // The using block disposes the transaction even if the dialog throws, and Cancel
                // discards whatever it recorded.
                using(DesignerTransaction transaction = host.CreateTransaction("Manage Queries")) {
                    var lookupService = provider.GetService<ILookAndFeelService>();
                    var lookAndFeel = lookupService.LookAndFeel;
                    var context = new ManageQueryContext {
                        LookAndFeel = lookAndFeel,
                        Owner = owner,
                        DataSourcesProvider = dataSourceProvider
                    };
                    // A false result from ManageQueries cancels the transaction; true commits it.
                    if(!FederationDataSourceUIHelper.ManageQueries(dataSource, context)) {
                        transaction.Cancel();
                    }
                    else {
                        transaction.Commit();
                        // Selecting the root component and then the edited instance makes the
                        // selection really change, so selection listeners are notified about the
                        // instance again after the edit.
                        ISelectionService selectionService = this.context.GetService<ISelectionService>();
                        selectionService.SetSelectedComponents(new object[] { host.RootComponent });
                        selectionService.SetSelectedComponents(new object[] { this.context.Instance });
                    }
                    // The same collection object is returned on both commit and cancel.
                    return dataSource.Queries;
                }
            }
        }
        public class ReportQueryCollectionEditor : QueryCollectionEditor<FederationDataSource> {
            public ReportQueryCollectionEditor(ITypeDescriptorContext context, 
                IServiceProvider provider, IDesignerHost host, FederationDataSource dataSource, 
                IWin32Window owner, DesignFederatedDataSourceProvider dataSourceProvider) 
                : base(context, provider, host, dataSource, owner, dataSourceProvider) {
            }
            /// <summary>
            /// The designer supplies a customization callback and the look-and-feel instead of the
            /// look-and-feel service used by the base version.
            /// </summary>
            public override object EditQuery() {
                var changeService = context.GetService<IComponentChangeService>();
                var customizeDialog = XRFederationDataSourceDesigner.GetCustomizationCallback(host);
                // This look-and-feel is disposed only after the transaction block has ended.
                using(var lookAndFeel = ((XRFederationDataSourceDesigner)host.GetDesigner(dataSource)).GetLookAndFeel(context)) {
                    using(DesignerTransaction transaction = host.CreateTransaction("Manage Queries")) {
                        // Changing notifications for sources, queries and relations are raised
                        // before the dialog, so listeners such as undo can record all three
                        // collections before any edit.
                        changeService.OnComponentChanging(dataSource, XRFederationDataSourceDesigner.SourceCollectionPropertyDescriptor);
                        changeService.OnComponentChanging(dataSource, XRFederationDataSourceDesigner.QueryCollectionPropertyDescriptor);
                        changeService.OnComponentChanging(dataSource, XRFederationDataSourceDesigner.RelationCollectionPropertyDescriptor);
                        var ctx = new ManageQueryContext {
                            LookAndFeel = lookAndFeel,
                            Owner = owner,
                            DataSourcesProvider = dataSourceProvider
                        };
                        if(!FederationDataSourceUIHelper.ManageQueries<FederationDataSourceModel>(dataSource, ctx, customizeDialog)) {
                            transaction.Cancel();
                        } else {
                            // Changed notifications are raised only on success and before Commit,
                            // so they fall inside the transaction; null old and new values report
                            // a change without giving the values.
                            changeService.OnComponentChanged(dataSource, XRFederationDataSourceDesigner.SourceCollectionPropertyDescriptor, null, null);
                            changeService.OnComponentChanged(dataSource, XRFederationDataSourceDesigner.QueryCollectionPropertyDescriptor, null, null);
                            changeService.OnComponentChanged(dataSource, XRFederationDataSourceDesigner.RelationCollectionPropertyDescriptor, null, null);
                            transaction.Commit();
                            ISelectionService selectionService = this.context.GetService<ISelectionService>();
                            selectionService.SetSelectedComponents(new object[] { host.RootComponent });
                            selectionService.SetSelectedComponents(new object[] { this.context.Instance });
                        }
                        // As in the base class, the collection is returned whether the dialog was
                        // accepted or cancelled.
                        return dataSource.Queries;
                    }
                }
            }
        }
    }
}
