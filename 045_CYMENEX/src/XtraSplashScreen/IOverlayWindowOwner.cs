/*
 * Describes what an overlay window covers, for use by overlay code while staying hidden from
 * designers. It exposes the owner control and its bounds, and native handles for the owner, the
 * control and the top window. It also gives the skin and palette names, DPI, cursor and overlay
 * options, plus an Initialize call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DXHelpExclude(true)]
    public interface IOverlayWindowOwner
    {
        Rectangle Bounds { get; }
        void Initialize();
        Control Owner { get; }
        IntPtr OwnerHwnd { get; }
        IntPtr ControlHwnd { get; }
        IntPtr TopWindowHwnd { get; }
        string SkinName { get; }
        string PaletteName { get; }
        int DPI { get; }
        Cursor Cursor { get; }
        IOverlayWindowOptions Options { get; }
    }
}
