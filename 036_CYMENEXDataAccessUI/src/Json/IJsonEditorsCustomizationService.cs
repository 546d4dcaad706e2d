/*
 * Service contract customizing the JsonDataSourceModel wizard, for either the EditDataSource or
 * the EditSchema editor.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.Json {
    public interface IJsonEditorsCustomizationService {
        void CustomizeWizard(JsonEditorId editor, IWizardCustomization<JsonDataSourceModel> tool);
    }

    public enum JsonEditorId {
        EditDataSource = 1,
        EditSchema = 2
    }
}
