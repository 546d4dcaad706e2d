/*
 * Maps an animation progress value to an eased value; hidden from editor browsing.
 */
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IAnimationEasingFunction {
        double Ease(double value);
    }
}
