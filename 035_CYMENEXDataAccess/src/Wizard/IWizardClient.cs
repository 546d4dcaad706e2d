/*
 * Single method through which an implementer registers its dependencies into a given
 * IntegrityContainer.
 */
using CYMENEX.Utils.IoC;
namespace CYMENEX.DataAccess.Wizard
{
    public interface IWizardClient
    {
        void RegisterDependencies(IntegrityContainer container);
    }
}
