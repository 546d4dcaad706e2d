/*
 * Provides an ISvgGraphics, creating its own SvgGraphics when the constructor receives null.
 * Dispose disposes only that self-created instance and leaves a passed-in one to its owner.
 */
using System;
namespace CYMENEX.Utils.Svg
{
    public class SvgGraphicsWrapper : IDisposable
    {
        public SvgGraphicsWrapper(ISvgGraphics graphics)
        {
            graphicsCore = graphics;
            if (graphicsCore == null)
                tempGraphicsCore = new SvgGraphics();
        }
        ISvgGraphics graphicsCore;
        ISvgGraphics tempGraphicsCore;
        #region Implementation of IDisposable
        public void Dispose()
        {
            graphicsCore = null;
            if (tempGraphicsCore != null)
                tempGraphicsCore.Dispose();
            tempGraphicsCore = null;
            GC.SuppressFinalize(this);
        }
        #endregion
        public ISvgGraphics SvgGraphics
        {
            // After Dispose both fields are null, so this returns null.
            get { return graphicsCore ?? tempGraphicsCore; }
        }
    }
}
