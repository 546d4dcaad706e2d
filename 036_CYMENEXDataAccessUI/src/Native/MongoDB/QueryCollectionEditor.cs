/*
 * Edits a MongoDB data source's query collection from the property grid through a modal dialog. It
 * finds the data source's designer and gathers the owner window, parameter service and look and
 * feel. The manage-queries UI then runs inside a designer transaction bracketed by
 * component-change notifications. A cancelled dialog rolls the transaction back and returns the
 * original value; otherwise it commits, resets the selection and returns the data source's
 * queries.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.UI.MongoDB;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.Native.MongoDB {
    public class QueryCollectionEditor : UITypeEditor {
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            // Modal makes the property grid open this editor as a dialog.
            return UITypeEditorEditStyle.Modal;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            MongoDBQueryCollection collection = (MongoDBQueryCollection)value;
            // A null collection returns null without opening any UI.
            if(collection == null)
                return null;
            MongoDBDataSourceBase dataSource = collection.DataSource;
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            // The cast requires the data source's designer to be an XRMongoDBDataSourceDesigner.
            var designer = (XRMongoDBDataSourceDesigner)designerHost.GetDesigner(dataSource);
            // The owner window is null when no IUIService is available.
            IWin32Window owner = context.GetService<IUIService>()?.GetDialogOwnerWindow();
            Action<IWizardCustomization<MongoDBDataSourceModel>> createCustomizationCallback = XRMongoDBDataSourceDesigner.GetCustomizationCallback(MongoDBEditorId.Query, designerHost);
            IParameterService service = context.GetService<IParameterService>();
            IComponentChangeService componentChangeService = context.GetService<IComponentChangeService>();
            using(UserLookAndFeel lookAndFeel = designer.GetLookAndFeel(context)) {
                using(var tran = designerHost.CreateTransaction("Manage Queries")) {
                    // Raised before the dialog can change the queries, so the change service sees
                    // the collection's earlier state.
                    componentChangeService.OnComponentChanging(dataSource, XRMongoDBDataSourceDesigner.QueryCollectionPropertyDescriptor);
                    var manageQueriesContext = new UI.MongoDB.ManageQueriesContext {
                        LookAndFeel = lookAndFeel,
                        Owner = owner,
                        ParameterService = service,
                        PropertyGridServices = provider
                    };
                    // If the dialog reports no change, the transaction is cancelled and the
                    // original value is returned.
                    if(!MongoDBDataSourceUIHelper.ManageQueries(dataSource, manageQueriesContext, createCustomizationCallback)) {
                        tran.Cancel();
                        return value;
                    }
                    componentChangeService.OnComponentChanged(dataSource, XRMongoDBDataSourceDesigner.QueryCollectionPropertyDescriptor, null, null);
                    tran.Commit();
                    ISelectionService selectionService = context.GetService<ISelectionService>();
                    // Selection moves to the root component first and then back to the edited
                    // instance, so the instance is selected afresh.
                    selectionService.SetSelectedComponents(new object[] { designerHost.RootComponent });
                    selectionService.SetSelectedComponents(new[] { context.Instance });
                    // Returns the data source's current Queries collection, not the value that was
                    // passed in.
                    return dataSource.Queries;
                }
            }
        }
    }
}
