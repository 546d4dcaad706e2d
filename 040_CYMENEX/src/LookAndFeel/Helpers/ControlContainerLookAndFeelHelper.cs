/*
 * Handles look-and-feel for individual controls. The static helper ignores controls that do not
 * implement ISupportLookAndFeel and forwards to ControlUserLookAndFeel or to
 * ContainerUserLookAndFeel's walkers. ControlUserLookAndFeel looks up its parent automatically
 * when the owner's parent changes or its handle is created. The parent comes from the nearest
 * ILookAndFeelProvider ancestor, or else from the form. The userParentLookAndFeel flag records an
 * explicit parent assignment; while the flag is set, SetControlParentLookAndFeel is ignored, until
 * ResetParentLookAndFeel clears it.
 */
using System.Windows.Forms;

namespace CYMENEX.LookAndFeel.Helpers {
    public class ControlContainerLookAndFeelHelper {
        public static void UpdateChildrenLookAndFeel(Control control, UserLookAndFeel lookAndFeel) {
            ISupportLookAndFeel lafControl = control as ISupportLookAndFeel;
            if(lafControl == null) return;
            ControlUserLookAndFeel lookAndFeel2 = lafControl.LookAndFeel as ControlUserLookAndFeel;
            // Look-and-feel objects that are not ControlUserLookAndFeel are left untouched.
            if(lookAndFeel2 != null)
                lookAndFeel2.UpdateChildrenControlsLookAndFeel(lookAndFeel);
        }
        public static void UpdateChildrenLookAndFeel(Control control) {
            ISupportLookAndFeel lafControl = control as ISupportLookAndFeel;
            if(lafControl == null)
                return;
            ControlUserLookAndFeel controlLookAndFeel = lafControl.LookAndFeel as ControlUserLookAndFeel;
            if(controlLookAndFeel != null) controlLookAndFeel.UpdateChildrenControlsLookAndFeel();
        }
        public static void UpdateControlChildrenLookAndFeel(Control control, UserLookAndFeel lookAndFeel) {
            if(control as ISupportLookAndFeel == null) return;
            ContainerUserLookAndFeel.UpdateControlChildrenLookAndFeel(control, control, lookAndFeel);
        }
    }
    public class ControlUserLookAndFeel : UserLookAndFeel {
        readonly Control owner;

        public ControlUserLookAndFeel(Control owner)
            : base(owner) {
            this.owner = owner;
            if(Owner != null) {
                Owner.ParentChanged += OnControl_ParentChanged;
                Owner.HandleCreated += OnControl_HandleCreated;
            }
        }
        public override void Assign(UserLookAndFeel source) {
            // A source with parent events disabled, such as an EmbeddedLookAndFeel, marks the
            // parent as user-set, so later automatic parent assignments are ignored.
            if(!source.AllowParentEvents) userParentLookAndFeel = true;
            base.Assign(source);
        }
        bool userParentLookAndFeel;
        public override void Dispose() {
            if(Owner != null) {
                Owner.ParentChanged -= OnControl_ParentChanged;
                Owner.HandleCreated -= OnControl_HandleCreated;
            }
            base.Dispose();
        }
        /// <summary>
        /// Returns null when the form does not support look-and-feel. Otherwise it walks from the
        /// owner itself upward: the first ILookAndFeelProvider supplies the parent, an
        /// IgnoreChildren control met first gives null, and with neither found the form's own
        /// look-and-feel is returned.
        /// </summary>
        protected UserLookAndFeel GetParentControlLookAndFeel() {
            if(Owner == null) return null;
            ISupportLookAndFeel lafParent = Owner.FindForm() as ISupportLookAndFeel;
            if(lafParent != null) {
                for(Control c = Owner; c != null; c = c.Parent) {
                    ILookAndFeelProvider provider = c as ILookAndFeelProvider;
                    if(provider != null) return provider.LookAndFeel;
                    ISupportLookAndFeel laf = c as ISupportLookAndFeel;
                    if(laf != null && laf.IgnoreChildren) return null;
                }
            }
            return lafParent == null ? null : lafParent.LookAndFeel;
        }
        public override void ResetParentLookAndFeel() {
            // The flag must be cleared first; otherwise the guarded SetControlParentLookAndFeel
            // would return without doing anything.
            userParentLookAndFeel = false;
            SetControlParentLookAndFeel(GetParentControlLookAndFeel());
        }
        public void UpdateChildControlLookAndFeel(Control child) {
            // Does nothing until this look-and-feel has a parent.
            if(ParentLookAndFeel != null) EnsureParentLookAndFeel(child, ParentLookAndFeel);
        }
        protected internal void UpdateParentControlLookAndFeel() {
            UserLookAndFeel laf = GetParentControlLookAndFeel();
            // A null lookup keeps the current parent rather than clearing it.
            if(laf != null)
                SetControlParentLookAndFeel(laf);
        }
        /// <summary>
        /// Sets its own parent and then gives the same parent to every ISupportLookAndFeel
        /// descendant. Unlike the container walker, it does not stop at providers or IgnoreChildren
        /// controls.
        /// </summary>
        protected internal void UpdateChildrenControlsLookAndFeel(UserLookAndFeel parentLookAndFeel) {
            SetControlParentLookAndFeel(parentLookAndFeel);
            UpdateChildrenControlsLookAndFeel(Owner, parentLookAndFeel);
        }
        protected internal void UpdateChildrenControlsLookAndFeel() {
            UpdateParentControlLookAndFeel();
            // When no parent is found, the descendants are not updated.
            if(ParentLookAndFeel == null) return;
            UpdateChildrenControlsLookAndFeel(Owner, ParentLookAndFeel);
        }
        protected void UpdateChildrenControlsLookAndFeel(Control control, UserLookAndFeel parentLookAndFeel) {
            EnsureParentLookAndFeel(control, parentLookAndFeel);
            for(int n = control.Controls.Count - 1; n >= 0; n--)
                UpdateChildrenControlsLookAndFeel(control.Controls[n], parentLookAndFeel);
        }
        /// <summary>
        /// The owner is skipped because its parent is set by the callers themselves.
        /// </summary>
        void EnsureParentLookAndFeel(Control control, UserLookAndFeel parentLookAndFeel) {
            if(control != Owner) {
                ISupportLookAndFeel lafControl = control as ISupportLookAndFeel;
                if(lafControl != null)
                    lafControl.LookAndFeel.SetControlParentLookAndFeel(parentLookAndFeel);
            }
        }

        protected internal Control Owner {
            get { return owner; }
        }
        protected override void SetParentLookAndFeel(UserLookAndFeel value) {
            // An explicit assignment marks the parent as user-set and goes through the Core
            // method, which is not subject to the guard.
            userParentLookAndFeel = true;
            SetParentLookAndFeelCore(value);
        }
        protected internal override void ResetParentLookAndFeelCore() {
            userParentLookAndFeel = true;
            base.ResetParentLookAndFeelCore();
        }
        protected internal override void SetControlParentLookAndFeel(UserLookAndFeel value) {
            // Automatic propagation from containers or lookups stops here once a parent has been
            // set explicitly.
            if(userParentLookAndFeel) return;
            base.SetControlParentLookAndFeel(value);
        }
        void OnControl_HandleCreated(object sender, System.EventArgs e) {
            // Both event handlers try an automatic lookup only when no parent is set yet and none
            // was assigned by the user.
            if(userParentLookAndFeel || ParentLookAndFeel != null) return;
            UpdateParentControlLookAndFeel();
        }
        void OnControl_ParentChanged(object sender, System.EventArgs e) {
            if(userParentLookAndFeel || ParentLookAndFeel != null) return;
            UpdateParentControlLookAndFeel();
        }
    }
}
