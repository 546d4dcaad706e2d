/*
 * Options for an overlay window: fading, colors, image, opacity, startup delay, custom painter,
 * skin, animation type and its parameters. The nullable members let an implementation leave
 * opacity, DirectX use, input blocking, owner bounds tracking and animation parameters unset
 * rather than forcing a value.
 */
using System.Drawing;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    public interface IOverlayWindowOptions
    {
        bool FadeIn { get; }
        bool FadeOut { get; }
        Color BackColor { get; }
        Color ForeColor { get; }
        Image Image { get; }
        double? Opacity { get; }
        int StartupDelay { get; }
        IOverlayWindowPainter CustomPainter { get; }
        string SkinName { get; }
        Size ImageSize { get; }
        WaitAnimationType AnimationType { get; }
        bool? UseDirectX { get; }
        bool? DisableInput { get; }
        bool? TrackOwnerBounds { get; }
        bool ForceUseSkinLoadingElement { get; }
        ImageRotationParams? RotationParameters { get; }
        LineAnimationParams? LineAnimationParameters { get; }
    }
}
