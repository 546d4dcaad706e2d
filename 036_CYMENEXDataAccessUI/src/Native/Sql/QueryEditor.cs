/*
 * Edits a single SqlQuery held in an SqlQueryCollection through a modal query wizard. It collects
 * designer services into an edit context and runs the wizard inside a designer transaction. On
 * success it commits and returns the collection entry at the query's original index, and on cancel
 * it rolls back and returns the original value. A small extension turns an unsupported
 * dialog-owner lookup into null.
 */
using System.ComponentModel.Design;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.LookAndFeel;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    public class QueryEditor : UITypeEditor {
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // If the edited object is not a query collection, editing is handed to the base
            // editor.
            SqlQueryCollection queries = context.Instance as SqlQueryCollection;
            if(queries == null)
                return base.EditValue(context, provider, value);
            SqlQuery query = (SqlQuery)value;
            // The index names the undo transaction. It is also used after the wizard runs to read
            // back whatever query is then stored at that position.
            int index = queries.IndexOf(query);
            SqlDataSource dataSource = queries.DataSource;
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            // The designer for the data source must implement ISqlDataSourceDesigner, or the cast
            // throws.
            ISqlDataSourceDesigner designer = (ISqlDataSourceDesigner)designerHost.GetDesigner(dataSource);
            // Null when there is no IUIService or it cannot supply an owner window; the dialog
            // then opens without an owner.
            IWin32Window owner = context.GetService<IUIService>()?.TryGetDialogOwnerWindow();
            SqlWizardOptions options = SqlWizardOptionsHelper.GetSqlWizardOptions(provider);
            ICustomQueryValidator queryValidator = context.GetService<ICustomQueryValidator>();
            Action<IWizardCustomization<SqlDataSourceModel>> customization = XRSqlDataSourceDesigner.GetCustomizationCallback(SqlEditorId.Query, designerHost);
            IParameterService parameterService = context.GetService<IParameterService>();
            IDBSchemaProvider schemaProvider = context.GetService<IDBSchemaProvider>();
            IDBSchemaProviderEx schemaProviderEx = context.GetService<IDBSchemaProviderEx>();
            IResultSchemaProvider resultSchemaProvider = context.GetService<IResultSchemaProvider>();
            IComponentChangeService changeService = context.GetService<IComponentChangeService>();
            IConnectionProviderService connectionProviderService = context.GetService<IConnectionProviderService>();
            // Both the borrowed look-and-feel and the transaction are disposed when the edit ends,
            // on every exit path.
            using(UserLookAndFeel lookAndFeel = designer.GetLookAndFeel())
            using(DesignerTransaction transaction = designerHost.CreateTransaction(string.Format("Edit Queries[{0}]", index))) {
                // Raising the changing notification before the wizard runs lets change tracking
                // capture the data source's prior state.
                changeService.OnComponentChanging(dataSource, null);
                EditQueryContext editContext = new EditQueryContext {
                    LookAndFeel = lookAndFeel,
                    Owner = owner,
                    DBSchemaProvider = schemaProvider,
                    PropertyGridServices = provider,
                    DBSchemaProviderEx = schemaProviderEx,
                    ParameterService = parameterService,
                    Options = options,
                    QueryValidator = queryValidator,
                    ResultSchemaProvider = resultSchemaProvider,
                    ConnectionProviderService = connectionProviderService
                };
                // When the wizard reports no change, the transaction is cancelled and the caller
                // gets the original value back.
                if(!SqlDataSourceUIHelper.EditQuery<SqlDataSourceModel>(query, editContext, customization)) {
                    transaction.Cancel();
                    return value;
                }
                changeService.OnComponentChanged(dataSource, null, null, null);
                transaction.Commit();
                // Returns the item now stored at the original index, which may be a different
                // object from the one passed in.
                return queries[index];
            }
        }
    }
    internal static class UIServiceHelper {
        /// <summary>
        /// GetDialogOwnerWindow may throw NotSupportedException, and this is turned into null. A
        /// null service also yields null through the null-conditional call.
        /// </summary>
        public static IWin32Window TryGetDialogOwnerWindow(this IUIService uiService) {
            try {
                return uiService?.GetDialogOwnerWindow();
            } catch(NotSupportedException) {
                return null;
            }
        }
    }
}
