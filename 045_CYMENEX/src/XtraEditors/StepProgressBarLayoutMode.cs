/*
 * Step progress bar layout modes: default, compact, fixed or full size.
 */
namespace CYMENEX.XtraEditors
{
    public enum StepProgressBarLayoutMode
    {
        Default,
        Compact,
        Fixed,
        FullSize
    }
}
