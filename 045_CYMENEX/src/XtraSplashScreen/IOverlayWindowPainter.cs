/*
 * Custom overlay painter that draws through a context, may handle window messages, and is
 * disposable.
 */
using System;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraSplashScreen
{
    public interface IOverlayWindowPainter : IDisposable
    {
        void Draw(OverlayWindowCustomDrawContext context);
        bool ProcessMessage(ref Message msg);
    }
}
