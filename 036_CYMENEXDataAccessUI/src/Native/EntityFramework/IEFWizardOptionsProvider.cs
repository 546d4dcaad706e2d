/*
 * Contract for exposing a single EFWizardOptions value.
 */
using CYMENEX.DataAccess.Wizard;

namespace CYMENEX.DataAccess.UI.Native.EntityFramework {
    public interface IEFWizardOptionsProvider {
        EFWizardOptions EFWizardOptions { get; }
    }
}
