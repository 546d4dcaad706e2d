/*
 * Picks the BaseViewWrapper to use from the given ViewWrapperSelectorInfo.
 */
namespace CYMENEX.XtraDialogs.Adapters
{
    public interface IViewWrapperSelector
    {
        BaseViewWrapper GetViewWrapper(ViewWrapperSelectorInfo info);
    }
}
