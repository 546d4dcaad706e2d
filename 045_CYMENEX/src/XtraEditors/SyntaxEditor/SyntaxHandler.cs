/*
 * Defines the contract a language-specific handler implements to receive SyntaxEdit mouse and key
 * events. Subclasses reach the editor through OwnerEdit and EditController. NullSyntaxHandler
 * ignores every event, and its shared Default instance has no owner.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Controls;

namespace CYMENEX.XtraEditors.SyntaxEditor {
    public abstract class SyntaxHandler {
        public abstract void OnMouseDown(MouseEventArgs e);
        public abstract void OnMouseMove(MouseEventArgs e);
        public abstract void OnKeyUp(KeyEventArgs e);
        public abstract void OnKeyDown(KeyEventArgs e);
        protected SyntaxEdit OwnerEdit { get; private set; }
        protected TextEditController.TextEditController EditController { get { return OwnerEdit.EditController; } }
        public SyntaxHandler(SyntaxEdit owner) {
            OwnerEdit = owner;
        }
    }

    class NullSyntaxHandler : SyntaxHandler {
        public NullSyntaxHandler(SyntaxEdit owner) : base(owner) { }
        static NullSyntaxHandler def = new NullSyntaxHandler(null);
        internal static NullSyntaxHandler Default { get { return def; } }
        public override void OnMouseDown(MouseEventArgs e) { }
        public override void OnMouseMove(MouseEventArgs e) { }
        public override void OnKeyUp(KeyEventArgs e) { }
        public override void OnKeyDown(KeyEventArgs e) { }
    }
}
