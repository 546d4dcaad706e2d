/*
 * Chooses between image-based and line-based wait animation.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    public enum WaitAnimationType
    {
        Image,
        Line
    }
}
