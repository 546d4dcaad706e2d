/*
 * Commands that update a skin splash screen's texts, logo image or SVG image size.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CYMENEX.XtraSplashScreen
{
    public enum SkinSplashScreenCommand
    {
        UpdateTitle, UpdateSubtitle, UpdateFooter, UpdateLoadingText, UpdateLogoImage, UpdateSvgImageSize
    }        
}
