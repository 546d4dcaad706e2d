using CYMENEX.Utils;
using CYMENEX.Utils.About;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraSplashScreen.Implementation;
using CYMENEX.Utils.Implementation;

namespace CYMENEX.XtraSplashScreen
{
    /// <summary>
    /// Selects which wait animation parameters apply: RotationParameters for Image,
    /// LineAnimationParameters for Line.
    /// </summary>
    public enum WaitAnimationType
    {
        Image,
        Line
    }
}
