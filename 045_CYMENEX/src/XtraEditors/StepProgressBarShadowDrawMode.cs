/*
 * Shadow flags for step progress bar elements; All is 3, with both bits set.
 */
using System;

namespace CYMENEX.XtraEditors
{
    [Flags]
    public enum StepProgressBarShadowDrawMode
    {
        None = 0,
        ActiveElements = 1,
        InactiveElements = 2,
        All = ActiveElements | InactiveElements
    }
}
