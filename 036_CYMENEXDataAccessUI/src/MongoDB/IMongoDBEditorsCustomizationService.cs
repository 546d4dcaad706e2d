/*
 * Service contract customizing the MongoDBDataSourceModel wizard, for either the Connection or the
 * Query editor.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.MongoDB {
    public interface IMongoDBEditorsCustomizationService {
        void CustomizeEditor(MongoDBEditorId editor, IWizardCustomization<MongoDBDataSourceModel> tool);
    }

    public enum MongoDBEditorId {
        Connection = 1,
        Query = 2
    }
}
