/*
 * Step progress bar item state: active or inactive.
 */
namespace CYMENEX.XtraEditors
{
    public enum StepProgressBarItemState
    {
        Active,
        Inactive
    }
}
