/*
 * Hidden from editor browsing: a service contract that customizes the EFDataSourceModel wizard per
 * editor. EFEditorId values are distinct powers of two: 1, 2, 4 and 8.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.EntityFramework {
    using System.ComponentModel;

    [EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
    public interface IEFEditorsCustomizationService {
        void CustomizeWizard(EFEditorId editor, IWizardCustomization<EFDataSourceModel> tool);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]
    public enum EFEditorId {
        ConfigureAll = 1,
        Connection = 2,
        StoredProcedures = 4,
        Filters = 8
    }
}
