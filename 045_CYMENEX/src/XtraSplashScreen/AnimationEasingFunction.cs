/*
 * Easing functions for property animations: the base class sends the explicit
 * IAnimationEasingFunction.Ease call to an overridable EaseCore, and the linear subclass returns
 * its input unchanged.
 */
using System.ComponentModel;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class AnimationEasingFunctionBase : IAnimationEasingFunction
    {
        double IAnimationEasingFunction.Ease(double value)
        {
            return EaseCore(value);
        }

        protected abstract double EaseCore(double value);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearAnimationFunction : AnimationEasingFunctionBase
    {
        protected override double EaseCore(double value)
        {
            return value;
        }
    }
}
