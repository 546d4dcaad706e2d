/*
 * Event arguments carrying the editable text of a tree node. The text starts as the node's current
 * text, and Modified reports whether a handler changed it.
 */
using System;
using System.Windows.Forms;

namespace CYMENEX.Utils.Design {
    public class TreeViewGetNodeEditTextEventArgs : EventArgs {
        TreeNode node;
        string text;
        bool modified;

        public TreeViewGetNodeEditTextEventArgs(TreeNode node) {
            this.node = node;
            text = node.Text;
        }
        public string Text {
            get { return text; }
            set {
                // Null is stored as empty text. Assigning the current value leaves Modified false:
                // for a node whose text is "A", setting "A" is not a change.
                if(value == null) value = string.Empty;
                if(Text == value) return;
                text = value;
                modified = true;
            }
        }
        public TreeNode Node {
            get { return node; }
        }
        internal bool Modified {
            get { return modified; }
        }
    }
}
