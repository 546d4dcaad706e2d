/*
 * Handles mouse input on the editor's folding panel: a click on a line's fold button toggles it,
 * and the buttons show only while the mouse is over the panel. Each method returns true only when
 * it has consumed the event; the key handlers never do. Default is built with no owner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    class SyntaxEditPanelHandler {
        public static SyntaxEditPanelHandler Default { get; } = new SyntaxEditPanelHandler(null);
        public SyntaxEditPanelHandler(SyntaxEdit owner) {
            Owner = owner;
        }
        protected SyntaxEdit Owner { get; }
        protected SyntaxEditController Controller { get { return Owner.EditController; } }
        SyntaxEditControllerViewInfo ViewInfo { get { return Controller.ViewInfo; } }
        public bool OnKeyDown(KeyEventArgs e) {
            return false;
        }
        public bool OnKeyUp(KeyEventArgs e) {
            return false;
        }
        public bool OnMouseDown(MouseEventArgs e) {
            int index = Controller.InputHandler.GetLineIndexByPosition(e.Location);
            Rectangle rect = Owner.FoldingManager.GetButtonBounds(index);
            // Offsets the button bounds by the vertical scroll position so they can be compared
            // with the mouse location.
            rect.Y += ViewInfo.ScrollPosition.Y;
            if(rect.Contains(e.X, e.Y)) {
                Owner.FoldingManager.SwitchLineState(index, true);
                return true;
            }
            return false;
        }
        public bool OnMouseMove(MouseEventArgs e) {
            if(Owner.ViewInfo.PanelRectangle.Contains(e.Location))
                Owner.FoldingManager.ShowButtons();
            else Owner.FoldingManager.HideButtons();
            return false;
        }
        public bool OnMouseLeave(System.EventArgs e) {
            Owner.FoldingManager.HideButtons();
            return false;
        }
    }   
}
