/*
 * Opens the modal query-management wizard for an SQL data source from a property grid and records
 * the outcome as one undoable designer change. EditValue gathers designer, schema, parameter and
 * validation services from the context. It then opens a designer transaction and announces pending
 * changes to the query collection and result schema. Next it runs the wizard inside a
 * custom-functions scope. A declined wizard cancels the transaction and returns the original
 * value; otherwise it raises changed notifications, commits, and returns the data source's
 * queries.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CYMENEX.XtraPrinting.Native;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.UI.Helpers;
using CYMENEX.DataAccess.UI.Sql;
using CYMENEX.DataAccess.Native.Data;
using CYMENEX.DataAccess.Native.Sql.Patchers;
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.Utils;
using CYMENEX.DataAccess.UI.Wizard;

namespace CYMENEX.DataAccess.UI.Native.Sql {
    public class SqlQueryCollectionEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            SqlQueryCollection queries = (SqlQueryCollection)value;
            // A null collection has no data source to reach, so nothing is opened and null is
            // returned.
            if(queries == null)
                return null;
            SqlDataSource dataSource = queries.DataSource;
            IDesignerHost host = context.GetService<IDesignerHost>();
            // The designer supplies the look-and-feel and the component change service used below;
            // the cast throws if the host returns a designer of another type.
            ISqlDataSourceDesigner dataSourceDesigner = (ISqlDataSourceDesigner)host.GetDesigner(dataSource);
            IUIService uiService = context.GetService<IUIService>();
            IWin32Window owner = uiService?.TryGetDialogOwnerWindow();
            Action<IWizardCustomization<SqlDataSourceModel>> customizationCallback = XRSqlDataSourceDesigner.GetCustomizationCallback(SqlEditorId.Query, host);
            IParameterService parameterService = context.GetService<IParameterService>();
            IDBSchemaProvider dbSchemaProvider = context.GetService<IDBSchemaProvider>();
            IDBSchemaProviderEx dbSchemaProviderEx = context.GetService<IDBSchemaProviderEx>();
            IResultSchemaProvider resultSchemaProvider = context.GetService<IResultSchemaProvider>();
            SqlWizardOptions sqlOptions = SqlWizardOptionsHelper.GetSqlWizardOptions(provider);
            ICustomQueryValidator customQueryValidator = context.GetService<ICustomQueryValidator>();
            // When the host offers no patcher, an empty one is used so the outer using block still
            // has a patcher to call.
            IDataConnectionFactoryPatcher dataConnectionFactoryPatcher = host?.GetService<IDataConnectionFactoryPatcher>() ?? new EmptyDataConnectionFactoryPatcher();
            ICustomFunctionsRegistrator customFunctionsRegistrator = host?.GetService<ICustomFunctionsRegistrator>();
            using(dataConnectionFactoryPatcher.GetDataConnectionFactoryPatcher()) {
                using(var lookAndFeel = dataSourceDesigner.GetLookAndFeel()) {
                    using(DesignerTransaction transaction = host.CreateTransaction("Manage Queries")) {
                        // Changing notifications for both properties are raised before the wizard
                        // runs, so listeners such as undo can capture the prior state inside this
                        // transaction.
                        dataSourceDesigner.ComponentChangeService.OnComponentChanging(dataSource, XRSqlDataSourceDesigner.SqlQueryCollectionPropertyDescriptor);
                        dataSourceDesigner.ComponentChangeService.OnComponentChanging(dataSource, XRSqlDataSourceDesigner.ResultSchemaPropertyDescriptor);
                        EditQueryContext editQueryContext = new EditQueryContext() { LookAndFeel = lookAndFeel, Owner = owner, DBSchemaProvider = dbSchemaProvider, DBSchemaProviderEx = dbSchemaProviderEx, PropertyGridServices = provider, ParameterService = parameterService, Options = sqlOptions, QueryValidator = customQueryValidator, ResultSchemaProvider = resultSchemaProvider };
                        bool result = false;
                        // ManageQueries reports whether the user accepted the wizard; the lambda
                        // stores that in result, since DoWithCustomFunctions runs it inside the
                        // custom-function registration.
                        customFunctionsRegistrator.DoWithCustomFunctions(() => result = dataSource.ManageQueries(editQueryContext, customizationCallback));
                        if(!result) {
                            // Cancelling discards the transaction so a dismissed wizard leaves no
                            // undo entry, and the original collection is handed back unchanged.
                            transaction.Cancel();
                            return value;
                        }
                        // These changed calls pair with the changing calls above; null old and new
                        // values mark the whole property as modified.
                        dataSourceDesigner.ComponentChangeService.OnComponentChanged(dataSource, XRSqlDataSourceDesigner.SqlQueryCollectionPropertyDescriptor, null, null);
                        dataSourceDesigner.ComponentChangeService.OnComponentChanged(dataSource, XRSqlDataSourceDesigner.ResultSchemaPropertyDescriptor, null, null);
                        transaction.Commit();
                        // Selecting the root component and then the edited instance again changes
                        // the selection twice, so selection listeners fire even though the final
                        // selection matches the starting one.
                        ISelectionService selectionService = context.GetService<ISelectionService>();
                        if(selectionService != null)
                            selectionService.SetSelectedComponents(new object[] { host.RootComponent });
                        if(selectionService != null)
                            selectionService.SetSelectedComponents(new object[] { context.Instance });
                        // Returns the data source's current collection rather than the passed-in
                        // value, so the grid sees the wizard's edits.
                        return dataSource.Queries;
                    }
                }
            }
        }
    }
}
