/*
 * Returns a bool decision computed from a TrackBarViewInfo.
 */
namespace CYMENEX.XtraEditors.Base.Controls
{
    internal interface ITrackBarValueChangePredicate
    {
        bool Calculate(ViewInfo.TrackBarViewInfo viewInfo);
    }
}
