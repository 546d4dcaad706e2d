/*
 * Modal property-grid editor for an EFDataSource's Filters. It collects the designer services,
 * opens a designer transaction and raises component-changing for the Filters property. It then
 * builds an EditFiltersContext and runs the filter dialog through
 * EFDataSourceUIHelper.EditFilters. The transaction is cancelled when the dialog reports false,
 * and the data source's current Filters collection is returned.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.UI.EntityFramework;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.Data.Entity;
using CYMENEX.Data.Native.EntityFramework;
using CYMENEX.Entity.ProjectModel;
using CYMENEX.Localization;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.Utils.Filtering.Internal;
#pragma warning disable DX0009

namespace CYMENEX.DataAccess.UI.Native.EntityFramework {
    public class EFFiltersEditor : UITypeEditor {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // A null context or a non-EF instance falls through to the base editor, which returns
            // the value unchanged.
            EFDataSource dataSource = (context != null ? (context.Instance as EFDataSource) : null);
            if(dataSource == null) {
                return base.EditValue(context, provider, value);
            }
            IDesignerHost designerHost = SupportServices.GetService<IDesignerHost>(context);
            IUIService uiService = SupportServices.GetService<IUIService>(context);
            IComponentChangeService changeService = SupportServices.GetService<IComponentChangeService>(context);
            Action<IWizardCustomization<EFDataSourceModel>> wizardCustomization = XREFDataSourceDesigner.GetCustomizationCallback(EFEditorId.Filters, designerHost);
            // When no options provider is registered, or it yields null, the wizard runs with the
            // default options value.
            EFWizardOptions wizardOptions = SupportServices.GetService<IEFWizardOptionsProvider>(designerHost)?.EFWizardOptions ?? default(EFWizardOptions);
            using(DesignerTransaction designerTransaction = designerHost.CreateTransaction("Edit Filters")) {
                // Changing is raised before the dialog can alter Filters, so undo and
                // serialization see the state before the edit.
                changeService.OnComponentChanging(dataSource, filtersPropertyDescriptor);
                EditFiltersContext editFiltersContext = new EditFiltersContext {
                    LookAndFeel = SupportServices.GetService<ILookAndFeelService>(context).LookAndFeel
                    , Owner = uiService?.GetDialogOwnerWindow(), Options = wizardOptions,
                    SolutionTypesProvider = SupportServices.GetService<ISolutionTypesProvider>(context), ConnectionStringsProvider = SupportServices.GetService<IConnectionStringsProvider>(context), ConnectionStorageService = SupportServices.GetService<CYMENEX.DataAccess.Wizard.Services.IConnectionStorageService>(context), ParameterService = SupportServices.GetService<CYMENEX.DataAccess.Wizard.Services.IParameterService>(context)
                };
                // EditFilters applies the changes to dataSource directly, and its false result is
                // taken as the user backing out.
                if(!EFDataSourceUIHelper.EditFilters(dataSource, editFiltersContext, wizardCustomization)) {
                    designerTransaction.Cancel();
                }
                // Changed is raised on both paths, so each Changing call above is matched by a
                // Changed call.
                changeService.OnComponentChanged(dataSource, filtersPropertyDescriptor, null, null);
                designerTransaction.Commit();
            }
            // Returns the live collection instead of value, so the grid shows whatever the dialog
            // left in place.
            return dataSource.Filters;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        static readonly PropertyDescriptor filtersPropertyDescriptor =
            TypeDescriptor.GetProperties(typeof(EFDataSource))[nameof(EFDataSource.Filters)];
    }
}
