/*
 * Three connection modes; the default value, 0, is Default.
 */
namespace CYMENEX.DataAccess.Wizard.Views
{
    public enum ConfigureConnectionMode
    {
        Default,
        Existing,
        New
    }
}
