/*
 * Gives a handler the data item whose image must be drawn, the graphics cache to draw with and the
 * rectangle to draw into. All three are fixed at construction.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraDialogs.Adapters
{

    public sealed class DrawDataItemImageEventArgs : EventArgs
    {

        #region Constructors

        public DrawDataItemImageEventArgs(object dataItem, GraphicsCache cache, Rectangle bounds)
        {
            DataItem  = dataItem;
            Cache     = cache;
            Bounds    = bounds;
        }

        #endregion

        #region Public Properties

        public object DataItem { get; private set; }

        public GraphicsCache Cache { get; private set; }

        public Rectangle Bounds { get; private set; }

        #endregion
    }
}
