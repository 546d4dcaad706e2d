/*
 * Takes a settable DataSourceName and a parameterless ShowErrorMessage, so the message text is
 * left to the implementation.
 */
namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseDataSourceNamePageView
    {
        string DataSourceName { get; set; }
        void ShowErrorMessage();
    }
}
