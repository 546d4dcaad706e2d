/*
 * Step progress bar appearance owner, notified through OnChanged.
 */
namespace CYMENEX.XtraEditors
{
    public interface IStepProgressBarAppearanceOwner
    {
        void OnChanged();
    }
}
