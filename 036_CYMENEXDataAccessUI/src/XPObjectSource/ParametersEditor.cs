/*
 * Design-time editor that opens a modal parameter grid for an XPObjectSource and, on OK, replaces
 * the component's Parameters with the edited list inside a designer transaction. EditValue builds
 * a grid model from the current parameters, creates a view model through the overridable
 * CreateViewModel, initializes the form, and raises change notifications around the replacement.
 * On cancel, the transaction is rolled back and the original value is returned.
 */
using CYMENEX.Data.Utils;
using CYMENEX.DataAccess.Native.ParametersGrid;
using CYMENEX.DataAccess.Native.Sql.ConnectionStrategies;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.UI.Native.EntityFramework;
using CYMENEX.DataAccess.UI.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.DesignService;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CYMENEX.DataAccess.UI.XPObjectSource
{
    public class ParametersEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A direct cast, so an instance that is not an XPObjectSource throws
            // InvalidCastException.
            var ds = (CYMENEX.Xpo.XPObjectSource)context.Instance;
            ILookAndFeelService lookAndFeelService = context.GetService<ILookAndFeelService>();
            var lookAndFeel = lookAndFeelService?.LookAndFeel ?? UserLookAndFeel.Default;
            var uiService = context.GetService<IUIService>();
            var owner = uiService?.GetDialogOwnerWindow();

            var designerHost = context.GetService<IDesignerHost>();

            var parameterService = provider.GetService<IParameterService>();
            var changingService = (context.GetService<IComponentChangeService>());
            var repositoryItemsProvider = (context.GetService<IRepositoryItemsProvider>()) ?? DefaultRepositoryItemsProvider.Instance;
            // The AggregateFunctions flag in these options decides whether the grid offers
            // aggregate functions.
            var sqlOptions = SqlWizardOptionsHelper.GetSqlWizardOptions(provider);
            var retval = value;

            // The grid model starts from the component's current parameters.
            var modelInit = new ParametersGridModel(ds.Parameters);
            using (DesignerTransaction dt = designerHost.CreateTransaction("Edit Parameters"))
            {

                using (var controlViewer = new EFParametersForm(lookAndFeel, parameterService, repositoryItemsProvider)
                {
                    Name = "Edit Parameters"
                })
                {
                    var viewModelInit = CreateViewModel(modelInit, parameterService, null);
                    controlViewer.Initialize(viewModelInit, designerHost, repositoryItemsProvider, sqlOptions.HasFlag(SqlWizardOptions.AggregateFunctions));

                    var parametersDescriptor = TypeDescriptor.GetProperties(typeof(CYMENEX.Xpo.XPObjectSource))["Parameters"];

                    // Changing is raised before the dialog opens, ahead of any modification to
                    // Parameters.
                    changingService.OnComponentChanging(ds, parametersDescriptor);
                    if (controlViewer.ShowDialog(owner) == DialogResult.OK)
                    {
                        // Each edited parameter is copied into a plain DataSourceParameterBase
                        // that carries only its name, type and value. This is a deferred query:
                        // AddRange enumerates it, and the returned value is the same query, so
                        // enumerating it again builds new objects from GetParameters.
                        var newParams = controlViewer.GetParameters().Select(t => new CYMENEX.DataAccess.DataSourceParameterBase()
                        {
                            Name = t.Name,
                            Type = t.Type,
                            Value = t.Value
                        });
                        retval = newParams;
                        // Clear followed by AddRange replaces the whole list, so deleted rows
                        // disappear and the grid's order is kept.
                        ds.Parameters.Clear();
                        ds.Parameters.AddRange(newParams);
                        changingService.OnComponentChanged(ds, parametersDescriptor, null, null);
                        dt.Commit();
                        return retval;
                    }
                    else
                    {
                        dt.Cancel();
                        return retval;
                    }
                }
            }
        }
        /// <summary>
        /// Override point for subclasses. The base passes the shared ParameterTypesService, the
        /// given preview delegate, and fixed false and null arguments.
        /// </summary>
        protected virtual ParametersGridViewModel CreateViewModel(ParametersGridModel model, IParameterService parameterService, Func<PreviewData> preview)
        {
            return new ParametersGridViewModel(model, parameterService, ParameterTypesService.Instance, preview, false, null, null);
        }
    }
}
