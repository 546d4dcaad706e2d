/*
 * Contract for an owner that takes appearance-change notifications and reports whether it is
 * loading.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public interface ICalendarAppearancesOwner
    {
        void OnAppearanceChanged();
        bool IsLoading { get; }
    }
}
