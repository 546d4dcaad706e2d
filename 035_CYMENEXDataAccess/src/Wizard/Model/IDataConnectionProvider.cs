/*
 * Single read-write ProviderName string; declaring the setter before the getter has no effect.
 */
namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IDataConnectionProvider
    {
        string ProviderName { set; get; }
    }
}
