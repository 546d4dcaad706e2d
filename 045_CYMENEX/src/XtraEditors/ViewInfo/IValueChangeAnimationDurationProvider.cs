/*
 * Exposes an integer duration for animating a value change.
 */
namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface IValueChangeAnimationDurationProvider
    {
        int ValueChangeAnimationDuration { get; }
    }
}
