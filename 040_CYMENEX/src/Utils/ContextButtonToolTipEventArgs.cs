/*
 * Event data for a context item's tooltip, where the handler can set Text. Value defaults to a
 * boxed -1 when no value is given.
 */
using System;

namespace CYMENEX.Utils {
    public class ContextButtonToolTipEventArgs : EventArgs {
        private ContextItem item;
        private object value;
        private string text;

        public ContextButtonToolTipEventArgs(ContextItem item) {
            this.item = item;
            this.value = -1;
            this.text = string.Empty;
        }
        public ContextButtonToolTipEventArgs(ContextItem item, object value) {
            this.item = item;
            this.value = value;
            this.text = string.Empty;
        }

        public ContextItem Item {
            get { return item; }
        }
        public object Value {
            get { return value; }
        }
        public string Text {
            get { return text; }
            // Assigning the same string again leaves the field untouched.
            set {
                if(this.text == value) return;
                this.text = value;
            }
        }
    }
}
