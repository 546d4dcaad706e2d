/*
 * Supplies an about dialog's type and product info, applies settings to its form and flags
 * animation display.
 */
using System;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.About;

namespace CYMENEX.XtraSplashScreen
{
    public interface IAboutDialogManager
    {
        Type AboutDialogType { get; }
        ProductInfo ProductInfo { get; }
        void ApplySettings(Form form);
        bool ShouldDisplayAnimation { get; }
    }
}
