/*
 * A modal designer editor for a SqlQuery's parameters. It collects services from the
 * type-descriptor context, the provider and the query's own data source. It then opens
 * SqlQueryParametersForm inside a designer transaction. If the dialog returns OK, the query's
 * parameter list is replaced and the transaction committed. Otherwise the transaction is cancelled
 * and the incoming value is returned unchanged. Only TableQuery allows patterns, and
 * StoredProcQuery is flagged separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Data;
using CYMENEX.DataAccess.Wizard;
using SB = CYMENEX.DataAccess.Wizard.SqlWizardOptions;
using CYMENEX.Data.Utils;
using System.ComponentModel.Design;
using CYMENEX.DataAccess.Native.Sql;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.Wizard.Services;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.UI.Wizard.Services;


namespace CYMENEX.DataAccess.UI.Native.Sql {
	public class SqlQueryParametersEditor : UITypeEditor {
		/// <summary>
		/// Holds the query being edited, set again on every EditValue call.
		/// </summary>
		SqlQuery editQuery;
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			// The edited instance must be a SqlQuery, or this cast throws.
			editQuery = (SqlQuery)context.Instance;
			bool canBePattern = editQuery is TableQuery;
			bool isStoredProcedure = editQuery is StoredProcQuery;
			var host = context.GetService<IDesignerHost>();
			var designer = (ISqlDataSourceDesigner)host.GetDesigner(editQuery.Owner.DataSource);
			var parameterService = provider.GetService<IParameterService>();
			var paramsProvider = ((IServiceProvider)editQuery.DataSource).GetService<IDataConnectionParametersService>();
			var baseProvider = context.GetService<IDBSchemaProvider>();
			var dbSchemaProviderEx = context.GetService<IDBSchemaProviderEx>();
			var schemaProviderEx = DBSchemaProviderExFactory.GetIDBSchemaProviderEx(baseProvider, dbSchemaProviderEx);
			// If the context supplies no registered service, a default items provider and a new
			// validator are used instead.
			var repositoryItemsProvider = context.GetService<IRepositoryItemsProvider>() ?? DefaultRepositoryItemsProvider.Instance;
			var customQueryValidator = context.GetService<ICustomQueryValidator>() ?? new CustomQueryValidator();
			var uiService = context.GetService<IUIService>();
			// Without an IUIService the owner is null, and ShowDialog then uses the active window.
			var owner = uiService != null ? UIServiceHelper.TryGetDialogOwnerWindow(uiService) : null;
			SqlWizardOptions options = SqlWizardOptionsHelper.GetSqlWizardOptions(provider);

			var customFunctionsRegistrator = host != null ? host.GetService<ICustomFunctionsRegistrator>() : null;
			using(var lookAndFeel = designer.GetLookAndFeel())
			using (var transaction = host.CreateTransaction("Edit parameters")) {
				using (var form = new SqlQueryParametersForm(editQuery, canBePattern, isStoredProcedure, lookAndFeel, host, parameterService, schemaProviderEx, (paramsProvider), repositoryItemsProvider, customQueryValidator, options.HasFlag(SB.UseMetadataCache)) {
					StartPosition = FormStartPosition.CenterParent
				}) {
					// The designer is told about the change before anything is modified.
					context.OnComponentChanging();
					var result = false;
					// The dialog is shown inside DoWithCustomFunctions so the registered functions
					// are available while it is open. The lambda cannot return a value, so the OK
					// result goes into a captured local.
					customFunctionsRegistrator.DoWithCustomFunctions(() => {
						customFunctionsRegistrator?.RegisterFunctions();

						if(form.ShowDialog(owner) == DialogResult.OK) {
							result = true;
						}
					});
					if(!result) {
						// Cancelling rolls back the transaction, and returning the original value
						// leaves the property as it was.
						transaction.Cancel();
						return value;
					}
					value = form.GetParameters().Select(QueryParameter.FromIParameter).ToList();
					// The existing Parameters collection is cleared and refilled in place rather
					// than replaced, and the same new list is returned as the value.
					editQuery.Parameters.Clear();
					editQuery.Parameters.AddRange((List<QueryParameter>)value);
					// The change notice must come before Commit, so the committed transaction
					// includes the finished edit.
					context.OnComponentChanged();
					transaction.Commit();
				}
			}
			return value;
		}
	}
}
