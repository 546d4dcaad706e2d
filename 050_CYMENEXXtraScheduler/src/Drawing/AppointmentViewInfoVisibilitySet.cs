/*
 * Flags enum where Visible is zero and each Invisible reason is its own bit, 1 through 8.
 */
using System;

namespace CYMENEX.XtraScheduler.Drawing
{
    [Flags()]
    public enum AppointmentViewInfoVisibilitySet
    {
        Visible = 0,
        InvisibleTopResource = 1,
        InvisibleBottomResource = 2,
        InvisibleInterval = 4,
        InvisibleMoreButton = 8
    }

}
