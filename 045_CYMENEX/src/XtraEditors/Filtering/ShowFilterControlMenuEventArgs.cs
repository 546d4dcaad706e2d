/*
 * Forwards all five constructor arguments unchanged to PopupMenuShowingEventArgs and adds no
 * members of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Filtering
{
    //This is deprecated. Use the PopupMenuShowingEventArgs class instead.
    [Obsolete("You should use the 'PopupMenuShowingEventArgs' instead"), EditorBrowsable(EditorBrowsableState.Never)]
    public class ShowFilterControlMenuEventArgs : PopupMenuShowingEventArgs
    {
        public ShowFilterControlMenuEventArgs(Node node, ElementType elementType, FilterControlMenuType type, CYMENEX.XtraEditors.FilterControlMenu menu, Point p)
            : base(node, elementType, type, menu, p) { }
    }
}
