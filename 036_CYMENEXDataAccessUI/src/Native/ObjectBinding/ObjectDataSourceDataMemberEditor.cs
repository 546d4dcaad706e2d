/*
 * Three modal editors for the DataMember, DataSource and Parameters properties of an
 * ObjectDataSource, all built on the same pattern. Each resolves the designer services, gets the
 * wizard customization callback for its editor id, opens a transaction and raises
 * ComponentChanging with no member. It then builds an edit context and calls
 * ObjectDataSourceUIHelper. On success it raises ComponentChanged and commits; otherwise it
 * cancels. The three differ in what they return and in how they handle errors.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using CYMENEX.DataAccess.ObjectBinding;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.DataAccess.UI.ObjectBinding;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Model;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Entity.ProjectModel;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.XtraPrinting.Native;

namespace CYMENEX.DataAccess.UI.Native.ObjectBinding {
    public class ObjectDataSourceDataMemberEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            ObjectDataSource objectDataSource = context.Instance as ObjectDataSource;
            // Any instance other than an ObjectDataSource falls back to the base editor, which
            // returns the value unchanged.
            if(objectDataSource == null)
                return base.EditValue(context, provider, value);
            IUIService uiService = context.GetService<IUIService>();
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            IComponentChangeService changeService = context.GetService<IComponentChangeService>();
            Action<IWizardCustomization<ObjectDataSourceModel>> wizardCustomization = XRObjectDataSourceDesigner.GetCustomizationCallback(ObjectEditorId.DataMember, designerHost);
            DesignerTransaction transaction = designerHost.CreateTransaction("Edit DataMember");
            // A null member descriptor reports the whole component as changing, not one property.
            changeService.OnComponentChanging(objectDataSource, null);
            // RepositoryItemsProvider falls back to DefaultRepositoryItemsProvider.Instance when
            // the context has no such service.
            var editContext = new EditDataMemberContext {
                SolutionTypesProvider = designerHost.GetService<ISolutionTypesProvider>(),
                LookAndFeel = context.GetService<ILookAndFeelService>().LookAndFeel, Owner = uiService?.GetDialogOwnerWindow(),
                ParameterService = context.GetService<IParameterService>(), RepositoryItemsProvider = context.GetService<IRepositoryItemsProvider>()  ?? DefaultRepositoryItemsProvider.Instance
            };
            // The helper changes objectDataSource in place, so ComponentChanged and Commit run
            // only when it reports success.
            if(ObjectDataSourceUIHelper.EditDataMember(objectDataSource, editContext, designerHost.GetService<IObjectTypeInfoProvider>(), wizardCustomization)) {
                changeService.OnComponentChanged(objectDataSource, null, null, null);
                transaction.Commit();
            } else
                transaction.Cancel();
            // Returns the original value because the edit was already applied to the data source
            // itself.
            return value;
        }
    }
    public class ObjectDataSourceDataSourceEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            ObjectDataSource objectDataSource = context.Instance as ObjectDataSource;
            if(objectDataSource == null)
                return base.EditValue(context, provider, value);
            IUIService uiService = context.GetService<IUIService>();
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            IComponentChangeService changeService = context.GetService<IComponentChangeService>();
            Action<IWizardCustomization<ObjectDataSourceModel>> wizardCustomization = XRObjectDataSourceDesigner.GetCustomizationCallback(ObjectEditorId.DataSource, designerHost);
            DesignerTransaction transaction = designerHost.CreateTransaction("Edit DataSource");
            changeService.OnComponentChanging(objectDataSource, null);
            bool result = false;
            // An exception from the dialog is caught and treated like a cancel, so the transaction
            // is cancelled below.
            try {
                result = ObjectDataSourceUIHelper.EditDataSource(objectDataSource, new EditDataSourceContext {
                    SolutionTypesProvider = designerHost.GetService<ISolutionTypesProvider>(),
                    LookAndFeel = context.GetService<ILookAndFeelService>().LookAndFeel, Owner = uiService?.GetDialogOwnerWindow(),
                    ParameterService = context.GetService<IParameterService>(), RepositoryItemsProvider = context.GetService<IRepositoryItemsProvider>()  ?? DefaultRepositoryItemsProvider.Instance
                }, designerHost.GetService<IObjectTypeInfoProvider>(), wizardCustomization);
            } catch {
                result = false;
            }
            if(result) {
                changeService.OnComponentChanged(objectDataSource, null, null, null);
                transaction.Commit();
            } else
                transaction.Cancel();
            // Returns the data source's current DataSource, so a newly chosen object is what the
            // grid receives.
            return objectDataSource.DataSource;
        }
    }
    public class ParametersEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            ObjectDataSource ods = context.Instance as ObjectDataSource;
            if(ods == null)
                return base.EditValue(context, provider, value);
            IDesignerHost designerHost = context.GetService<IDesignerHost>();
            IComponentChangeService changeService = context.GetService<IComponentChangeService>();
            // The registrator is used without a null check, so the host is expected to provide
            // ICustomFunctionsRegistrator.
            ICustomFunctionsRegistrator registrator = designerHost.GetService<ICustomFunctionsRegistrator>();
            DesignerTransaction transaction = designerHost.CreateTransaction("Edit Parameters");
            changeService.OnComponentChanging(ods, null);
            // The dialog, and the commit or cancel that follows it, run inside
            // DoWithCustomFunctions, so the registrator's custom functions are available while the
            // parameters are edited.
            registrator.DoWithCustomFunctions(() => {
                if(EditParametersCore(ods, designerHost, context)) {
                    changeService.OnComponentChanged(ods, null, null, null);
                    transaction.Commit();
                } else
                    transaction.Cancel();
            });
            // Returns the live Parameters collection, whichever way the dialog ended.
            return ods.Parameters;
        }
        /// <summary>
        /// Builds the parameter edit context from the same services as the other editors and
        /// returns the helper's success flag.
        /// </summary>
        bool EditParametersCore(ObjectDataSource ods, IDesignerHost designerHost, ITypeDescriptorContext context) {
            IUIService uiService = context.GetService<IUIService>();
            Action<IWizardCustomization<ObjectDataSourceModel>> wizardCustomization = XRObjectDataSourceDesigner.GetCustomizationCallback(ObjectEditorId.Parameters, designerHost);
            var editContext = new EditParametersContext {
                SolutionTypesProvider = designerHost.GetService<ISolutionTypesProvider>(),
                LookAndFeel = context.GetService<ILookAndFeelService>().LookAndFeel, Owner = uiService?.GetDialogOwnerWindow(),
                ParameterService = context.GetService<IParameterService>(), RepositoryItemsProvider = context.GetService<IRepositoryItemsProvider>()  ?? DefaultRepositoryItemsProvider.Instance
            };
            return ObjectDataSourceUIHelper.EditParameters(ods, editContext, designerHost.GetService<IObjectTypeInfoProvider>(), wizardCustomization);
        }
    }
}
