/*
 * Declares small splash-screen enums: the fluent loading indicator style, fluent command kinds,
 * parent form lock state, parent type and show mode.
 */
using CYMENEX.Utils.Drawing.Animation;

namespace CYMENEX.XtraSplashScreen
{
    public enum FluentLoadingIndicatorType
    {
        None,
        Ring,
        Spinner,
        Dots
    }

    public enum FluentSplashScreenCommand
    {
        UpdateOptions,
        SubscribeToCustomDrawEvent
    }

    public enum ParentFormState
    {
        Locked, Unlocked
    }

    public enum ParentType
    {
        Form,
        UserControl
    }

    public enum ShowMode
    {
        Form,
        Image
    }
}
