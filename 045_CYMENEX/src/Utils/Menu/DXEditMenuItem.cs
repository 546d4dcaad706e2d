/*
 * A menu item that carries an editor definition, an optional width and height, and an edit value
 * whose changes raise EditValueChanged. Handlers are kept in the inherited Events list under a
 * private static key rather than in a delegate field, so add, remove and raise all go through that
 * list. Setting EditValue to a different reference calls the virtual OnEditValueChanged, which
 * raises the event, so a subclass can hook the change before or instead of the handlers.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.Utils.Menu {
    public class DXEditMenuItem : DXMenuItem {
        /// <summary>
        /// Static key shared by every instance; each item's own Events list keeps its handlers
        /// apart under it.
        /// </summary>
        static readonly object editValueChanged = new object();
        object editValue;
        RepositoryItem edit;
        /// <summary>
        /// Width and Height stay -1 unless the seven-argument constructor or the setters assign
        /// them.
        /// </summary>
        int width = -1;
        int height = -1;

        public DXEditMenuItem() { }
        public DXEditMenuItem(string caption) : base(caption) { }
        public DXEditMenuItem(string caption, RepositoryItem edit) : this(caption) {
            this.edit = edit;
        }
        public DXEditMenuItem(string caption, RepositoryItem edit, System.Drawing.Image image)
            : base(caption, null, image) {
            this.edit = edit;
        }

        public DXEditMenuItem(string caption, RepositoryItem edit, System.Drawing.Image image, System.Drawing.Image disabled) : base(caption, null, image, disabled) {
            this.edit = edit;
        }

        public DXEditMenuItem(string caption, RepositoryItem edit, EventHandler editValueChanged, System.Drawing.Image image, System.Drawing.Image disabled)
            : base(caption, null, image, disabled) {
            this.edit = edit;
            // Subscribing through the event accessor puts the handler in Events under the shared
            // key.
            EditValueChanged += editValueChanged;
        }
        public DXEditMenuItem(string caption, RepositoryItem edit, EventHandler editValueChanged, System.Drawing.Image image, System.Drawing.Image disabled, int width, int height)
            : base(caption, null, image, disabled) {
            this.edit = edit;

            this.width = width;
            this.height = height;
            EditValueChanged += editValueChanged;
        }
        public event EventHandler EditValueChanged {
            add { Events.AddHandler(editValueChanged, value); }
            remove { Events.RemoveHandler(editValueChanged, value); }
        }

        void RaiseEditValueChanged() {
            // Events returns null when nothing is subscribed under the key, so the check guards
            // the call.
            var handler = (EventHandler)Events[editValueChanged];
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public object EditValue {
            get { return editValue; }
            set {
                // On object operands this compares references, so two separately boxed 5s count as
                // different and the event fires, while assigning the same reference again does
                // nothing.
                if (EditValue == value) return;
                editValue = value;
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged() {
            RaiseEditValueChanged();
        }

        public RepositoryItem Edit {
            get {
                return edit;
            }
            set {
                edit = value;
            }
        }

        public int Width {
            get {
                return width;
            }

            set {
                width = value;
            }
        }

        public int Height {
            get {
                return height;
            }

            set {
                height = value;
            }
        }
    }
}
