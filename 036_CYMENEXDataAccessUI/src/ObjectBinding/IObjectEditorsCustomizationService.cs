/*
 * A service receives a wizard customization for the object data source model, keyed by the editor
 * being customized.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.ObjectBinding {
	public enum ObjectEditorId {
		/// <summary>
		/// The values are distinct powers of two, so each uses its own bit.
		/// </summary>
		DataSource = 1, DataMember = 2, Parameters = 4, Constructor = 8
	}
	public interface IObjectEditorsCustomizationService {
		void CustomizeWizard(ObjectEditorId editor, IWizardCustomization<ObjectDataSourceModel> tool);
	}
}
