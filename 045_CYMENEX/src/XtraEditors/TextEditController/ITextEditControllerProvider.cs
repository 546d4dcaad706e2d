/*
 * Contract that exposes a text editor's controller through its ITextEditNavigator view.
 */
namespace CYMENEX.XtraEditors.TextEditController
{
    public interface ITextEditControllerProvider
    {
        ITextEditNavigator Controller { get; }
    }
}
