/*
 * Declares one notification method taking ObtainAffectedRangeEventArgs for listeners.
 */
namespace CYMENEX.IxriVik.Model
{
    public interface IObtainAffectedRangeListener
    {
        void NotifyObtainAffectedRange(ObtainAffectedRangeEventArgs args);
    }
}
