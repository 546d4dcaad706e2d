/*
 * Extends the connection picker with one AllowNewConnection method that takes a bool.
 */
namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseExistingConnectionPageView : IChooseConnectionPageView
    {
        void AllowNewConnection(bool value);
    }
}
