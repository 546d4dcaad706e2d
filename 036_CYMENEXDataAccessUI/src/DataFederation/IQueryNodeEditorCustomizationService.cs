/*
 * Contract for a service that customizes the federated query editor's FederationDataSourceModel
 * wizard.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.DataFederation {
    public interface IQueryNodeEditorCustomizationService {
        void CustomizeEditor(IWizardCustomization<FederationDataSourceModel> tool);
    }
}
