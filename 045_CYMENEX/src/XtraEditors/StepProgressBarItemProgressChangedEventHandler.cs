/*
 * Handler for progress changes of a step progress bar item.
 */
namespace CYMENEX.XtraEditors
{
    public delegate void StepProgressBarItemProgressChangedEventHandler(object sender, StepProgressBarItemProgressChangedEventArgs e);
}
