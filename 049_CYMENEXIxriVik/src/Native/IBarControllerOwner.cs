/*
 * Contract for an owner that exposes a rich edit bar controller, which can be read and replaced.
 */
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Native {
    using CYMENEX.IxriVik.UI;

    public interface IBarControllerOwner {
        RichEditBarController BarController { get; set; }
    }
}

#pragma warning restore 1591
