/*
 * A service customizes the XPObject source wizard, keyed by editor; ConfigureConnection, with
 * value 1, is the only editor id.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.XPObjectSource {
    public enum XPObjectSourceEditorId {
        ConfigureConnection = 1
    }
    public interface IXPObjectSourceEditorsCustomizationService {
        void CustomizeEditor(XPObjectSourceEditorId editor, IWizardCustomization<XPObjectSourceModel> tool);
    }
}
