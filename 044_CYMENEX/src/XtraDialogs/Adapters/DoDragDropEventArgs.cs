/*
 * Hands a drag-drop handler the allowed effects and the data items being dragged. Both values are
 * set only in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.XtraDialogs.Adapters
{

    public sealed class DoDragDropEventArgs : EventArgs
    {

        #region Constructors

        public DoDragDropEventArgs(DragDropEffects effects, IEnumerable<object> dataItems)
        {
            Effects = effects;
            DataItems = dataItems;
        }

        #endregion

        #region Public Properties

        public DragDropEffects Effects { get; private set; }

        public IEnumerable<object> DataItems { get; private set; }

        #endregion
    }
}
