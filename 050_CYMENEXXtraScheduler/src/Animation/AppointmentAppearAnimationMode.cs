/*
 * Lists five appointment appear animation modes, numbered 0 to 4.
 */
namespace CYMENEX.XtraScheduler.Animation {
    using System;

    public enum AppointmentAppearAnimationMode
    {
        Fade,
        ShiftLeft,
        ShiftTop,
        AppearRadial,
        Random
    }

}
