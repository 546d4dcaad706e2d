/*
 * Gives overlay painters a common base. IOverlayWindowPainter.Draw,
 * IOverlayWindowPainter.ProcessMessage and IDisposable.Dispose are implemented explicitly and
 * forward to protected members, which subclasses override.
 */
namespace CYMENEX.XtraSplashScreen
{
    #region Using Directives
    using System;
    using CYMENEX.Utils;
    using System.Windows.Forms;
    #endregion
    ///<summary>
    ///A base class for overlay window painter.
    ///</summary>
    public abstract class OverlayWindowPainterBase : IOverlayWindowPainter, IDisposable
    {
        public OverlayWindowPainterBase()
        {
        }
        #region IOverlayWindowPainter Members
        void IOverlayWindowPainter.Draw(OverlayWindowCustomDrawContext context)
        {
            Draw(context);
        }
        bool IOverlayWindowPainter.ProcessMessage(ref Message msg)
        {
            return ProcessMessage(ref msg);
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Reports every message as not handled, so painters that ignore input need no override.
        /// </summary>
        protected virtual bool ProcessMessage(ref Message msg)
        {
            return false;
        }
        protected abstract void Draw(OverlayWindowCustomDrawContext context);
        #endregion
        #region IDisposable Members
        void IDisposable.Dispose()
        {
            Dispose();
        }
        #endregion
        /// <summary>
        /// Empty here, so disposing a painter has no effect unless a subclass overrides this
        /// method.
        /// </summary>
        protected virtual void Dispose()
        {
        }
    }
}
