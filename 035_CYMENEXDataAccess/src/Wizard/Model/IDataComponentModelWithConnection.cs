/*
 * Adds connection details to the base model: a name, an IDataConnection and a SaveConnectionMethod
 * flag value, for example 3 for SaveToAppConfigWithCredentials.
 */
namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IDataComponentModelWithConnection : IDataComponentModel
    {
        string ConnectionName { get; set; }
        IDataConnection DataConnection { get; set; }
        SaveConnectionMethod ShouldSaveConnection { get; set; }
    }
}
