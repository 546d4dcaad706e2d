/*
 * Same contract as the track bar predicate in the parent namespace, declared separately here.
 */
namespace CYMENEX.XtraEditors.Base.Controls.Old
{
    internal interface ITrackBarValueChangePredicate
    {
        bool Calculate(ViewInfo.TrackBarViewInfo viewInfo);
    }
}
