/*
 * Handler for selected item changes in a step progress bar.
 */
namespace CYMENEX.XtraEditors
{
    public delegate void StepProgressBarSelectedItemChangedEventHandler(object sender, StepProgressBarSelectedItemChangedEventArgs e);
}
