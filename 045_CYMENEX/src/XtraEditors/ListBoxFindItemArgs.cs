/*
 * Holds the state of one item lookup in a list box: a position that starts at -1 and a found flag,
 * with properties that read the item's text and values from the owning list box at that position.
 */
using System;

namespace CYMENEX.XtraEditors {
    using System.ComponentModel;

    using CYMENEX.Utils;

    public class ListBoxFindItemArgs {
        int index;
        readonly BaseListBoxControl listBox;
        bool isFound;

        public ListBoxFindItemArgs(BaseListBoxControl listBox) {
            // -1 means no item yet, so DisplayText, DisplayItemValue and ItemValue return null
            // until Index is zero or more.
            this.index = -1;
            this.listBox = listBox;
            this.isFound = false;
        }

        [Description("")]
        public int Index {
            get {
                return this.index;
            }
            // Only code in the same assembly can move the position, while IsFound stays publicly
            // settable.
            internal set {
                this.index = value;
            }
        }

        [Description("")]
        public BaseListBoxControl ListBox {
            get { return this.listBox; }
        }

        [Description("")]
        public bool IsFound { get { return this.isFound; } set { this.isFound = value; } }

        [Description("")]
        public string DisplayText {
            get {
                if (this.index < 0) {
                    return null;
                }
                // Read on every access rather than cached, so the result tracks the list box's
                // current item at that index.
                return this.listBox.GetItemText(this.index);
            }
        }

        [Description("")]
        public object DisplayItemValue {
            get {
                if (this.index < 0) {
                    return null;
                }
                return this.listBox.GetDisplayItemValue(this.index);
            }
        }

        [Description("")]
        public object ItemValue {
            get {
                if (this.index < 0) {
                    return null;
                }
                return this.listBox.GetItemValue(this.index);
            }
        }
    }
}
