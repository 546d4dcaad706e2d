/*
 * Event data raised before a filter control menu appears. It derives from CancelEventArgs, so a
 * handler can set Cancel. The menu type, the menu, the node and the focused element type are
 * fixed, while the handler may move Point and set RestoreMenu, which starts out false.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.Filtering
{
    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        FilterControlMenuType type;
        CYMENEX.XtraEditors.FilterControlMenu menu;
        Node node;
        Point p;
        ElementType elementType;
        bool restoreMenu;
        public PopupMenuShowingEventArgs(Node node, ElementType elementType, FilterControlMenuType type, CYMENEX.XtraEditors.FilterControlMenu menu, Point p) {
            this.type = type;
            this.menu = menu;
            this.node = node;
            this.p = p;
            this.elementType = elementType;
        }
        public FilterControlMenuType MenuType { get { return type; } }
        public CYMENEX.XtraEditors.FilterControlMenu Menu { get { return menu; } }
        public Node CurrentNode { get { return node; } }
        public Point Point { get { return p; } set { p = value; } }
        public ElementType FocusedElementType { get { return elementType; } }
        public bool RestoreMenu {
            get { return restoreMenu; }
            set { restoreMenu = value; }
        }
    }
}
