/*
 * Two methods: one produces a name, the other returns whether a given name passes.
 */
namespace CYMENEX.DataAccess.Wizard.Services
{
    public interface IDataSourceNameCreationService
    {
        string CreateName();
        bool ValidateName(string name);
    }
}
