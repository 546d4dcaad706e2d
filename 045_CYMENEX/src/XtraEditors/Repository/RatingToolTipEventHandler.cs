/*
 * Rating tooltip handler signature: the sender plus RatingToolTipEventArgs.
 */
namespace CYMENEX.XtraEditors.Repository
{
    public delegate void RatingToolTipEventHandler(object sender, RatingToolTipEventArgs e);
}
