/*
 * Implements a look-and-feel owned by a container control that makes itself the parent
 * look-and-feel of the controls inside it. It listens to the owner's ControlAdded event, and each
 * addition re-walks the whole container tree. MdiClient children also get listeners, so controls
 * added inside them are handled too. Touch UI mode and scale factor sit on top of the base
 * settings and raise OnStyleChanged. When there are subscribers and a window handle, that call
 * wraps the base change and a children re-walk in SuspendLayout/ResumeLayout. The static walkers
 * decide how far the parent propagates, and FormUserLookAndFeel marks form-level instances so that
 * the walkers stop at them.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using System.ComponentModel;

namespace CYMENEX.LookAndFeel.Helpers {
    public class ContainerUserLookAndFeel : UserLookAndFeel, IFormLookAndFeel {
        const float defaultTouchUIScaleFactor = 2F;
        /// <summary>
        /// Container is null when the owner is not a control, and then no ControlAdded handler is
        /// attached.
        /// </summary>
        public ContainerUserLookAndFeel(object owner) : base(owner) { 
            if(Container != null)
                Container.ControlAdded += Container_ControlAdded;
        }
        /// <summary>
        /// Detaches from the owner before base disposal, so later additions no longer reach this
        /// instance.
        /// </summary>
        public override void Dispose() {
            if(Container != null)
                Container.ControlAdded -= Container_ControlAdded;
            base.Dispose();
        }
        /// <summary>
        /// Writes the fields directly, bypassing the setters, so resetting touch settings raises no
        /// extra OnStyleChanged before base.Reset.
        /// </summary>
        public override void Reset() {
            touchScaleFactor = defaultTouchUIScaleFactor;
            touchUIMode = DefaultBoolean.Default;
            base.Reset();
        }
        /// <summary>
        /// Returns true as soon as either touch setting differs from its default. For example, a
        /// TouchScaleFactor of 1.5 with TouchUIMode Default serializes.
        /// </summary>
        public override bool ShouldSerialize() {
            if(TouchScaleFactor != defaultTouchUIScaleFactor) return true;
            if(TouchUIMode != DefaultBoolean.Default) return true;
            return base.ShouldSerialize();
        }

        void Container_ControlAdded(object sender, ControlEventArgs e) {
            Control control = e.Control;
            if(SkipControl(control))
                return;
            // Removing before adding keeps exactly one handler of each kind when the same nested
            // container is added more than once.
            if(IsNestedContainer(control)) {
                control.Disposed -= Control_Disposed;
                control.Disposed += Control_Disposed;
                control.ControlAdded -= Container_ControlAdded;
                control.ControlAdded += Container_ControlAdded;
            }
            // Re-walks the whole container from the root, not only the added control, so controls
            // nested inside the new one are reached as well.
            UpdateControlLookAndFeel(Container, Container, this);
        }
        protected virtual bool IsNestedContainer(Control control) {
            // By default only an MdiClient is treated as a nested container whose own ControlAdded
            // events are watched.
            return control is System.Windows.Forms.MdiClient; 
        }
        protected virtual bool SkipControl(Control control) { 
            return control == null; 
        }

        /// <summary>
        /// Undoes both subscriptions made in Container_ControlAdded once the nested container is
        /// disposed.
        /// </summary>
        void Control_Disposed(object sender, System.EventArgs e) {
            Control control = (Control)sender;
            control.Disposed -= Control_Disposed;
            control.ControlAdded -= Container_ControlAdded;
        }
        protected Control Container { get { return (Control)OwnerControl; } }

        float touchScaleFactor = defaultTouchUIScaleFactor;
        [DefaultValue(defaultTouchUIScaleFactor), DXCategory("Appearance"), Description("Gets or sets the scale factor used to calculate the size and distance between specific control elements when touch UI mode is enabled.")]
        public virtual float TouchScaleFactor {
            get { return touchScaleFactor; }
            set {
                if(TouchScaleFactor == value) return;
                touchScaleFactor = value;
                OnStyleChanged();
            }
        }

        /// <summary>
        /// Forwards to TouchUIMode and is hidden from the designer, so only TouchUIMode is
        /// serialized.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DefaultBoolean FormTouchUIMode {
            get { return TouchUIMode; }
            set { TouchUIMode = value; }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        float IFormLookAndFeel.FormTouchScaleFactor {
            get { return TouchScaleFactor; }
            set { TouchScaleFactor = value; }
        }
        DefaultBoolean touchUIMode = DefaultBoolean.Default;
        [DefaultValue(DefaultBoolean.Default), DXCategory("Appearance"), Description("Gets or sets whether the current container and its child controls use touch UI mode, in which the controls automatically increase their size and the distance between some of their elements.")]
        public virtual DefaultBoolean TouchUIMode {
            get { return touchUIMode; }
            set {
                if(TouchUIMode == value) return;
                touchUIMode = value;
                OnStyleChanged();
            }
        }
        public override bool GetTouchUI() {
            // An explicit True or False wins; only Default asks the base class.
            if(TouchUIMode != DefaultBoolean.Default) return TouchUIMode == DefaultBoolean.True;
            return base.GetTouchUI();
        }
        public override float GetTouchScaleFactor() {
            // For example, with Default the base result is used, with False the factor is 1, and
            // with True it is TouchScaleFactor, which is 2 unless changed.
            if(TouchUIMode == DefaultBoolean.Default) return base.GetTouchScaleFactor();
            if(TouchUIMode != DefaultBoolean.True) return 1F;
            return TouchScaleFactor;
        }

        protected internal override void OnStyleChanged() {
            // Without subscribers or a created handle, only the base notification runs and the
            // children are not re-walked.
            if(HasSubscribers && Container != null && Container.IsHandleCreated) {
                try {
                    // On a non-UI thread, SuspendLayout and the matching ResumeLayout(true) are
                    // queued with BeginInvoke rather than run inline.
                    if(Container.InvokeRequired)
                        Container.BeginInvoke(new MethodInvoker(Container.SuspendLayout));
                    else
                        Container.SuspendLayout();
                    base.OnStyleChanged();
                    // Runs after the base notification, so children are re-parented to this
                    // instance once its change has been raised.
                    UpdateChildrenLookAndFeel(Container, Container, this);
                } finally {
                    if(Container.InvokeRequired)
                        Container.BeginInvoke(new Action<bool>(Container.ResumeLayout), true);
                    else
                        Container.ResumeLayout(true);
                }
            }
            else
                base.OnStyleChanged();
        }
        /// <summary>
        /// True means a parent container's walk sets this control's parent but does not descend
        /// into its children.
        /// </summary>
        bool IFormLookAndFeel.IsUserControl { get { return true; } }

        /// <summary>
        /// If the owner has its own look-and-feel that differs from the given one, that
        /// look-and-feel is re-parented through SetParentLookAndFeelCore before the subtree walk.
        /// </summary>
        internal static void UpdateControlChildrenLookAndFeel(Control owner, Control control, UserLookAndFeel lookAndFeel) {
            ISupportLookAndFeel lafOwner = owner as ISupportLookAndFeel;
            if(lafOwner != null) {
                UserLookAndFeel ownerLookAndFeel = lafOwner.LookAndFeel;
                if(ownerLookAndFeel != null && ownerLookAndFeel != lookAndFeel) {
                    ownerLookAndFeel.SetParentLookAndFeelCore(lookAndFeel);
                }
            }
            UpdateContainerChildrenLookAndFeel(owner, control, lookAndFeel);
        }

        /// <summary>
        /// Unlike UpdateChildrenLookAndFeel, this walk has no stop conditions and sets every
        /// ISupportLookAndFeel descendant. The recursive call passes the current control as owner,
        /// so only the starting control is skipped.
        /// </summary>
        internal static void UpdateContainerChildrenLookAndFeel(Control owner, Control control, UserLookAndFeel lookAndFeel) {
            if(control != owner) {
                ISupportLookAndFeel lafC = control as ISupportLookAndFeel;
                if(lafC != null)
                    lafC.LookAndFeel.SetControlParentLookAndFeel(lookAndFeel);
            }
            Control.ControlCollection controls = control.Controls;
            for(int n = controls.Count - 1; n >= 0; n--) {
                UpdateContainerChildrenLookAndFeel(control, controls[n], lookAndFeel);
            }
        }
        internal static void UpdateControlLookAndFeel(Control owner, Control control, UserLookAndFeel lookAndFeel) {
            UpdateChildrenLookAndFeel(owner, control, lookAndFeel);
        }
        /// <summary>
        /// Starting below owner, each ISupportLookAndFeel control is re-parented to lookAndFeel.
        /// The walk skips the subtree of an ILookAndFeelProvider entirely. It skips a form-level
        /// control without re-parenting it, and it re-parents a user control or an IgnoreChildren
        /// control but does not descend into it.
        /// </summary>
        internal static void UpdateChildrenLookAndFeel(Control owner, Control control, UserLookAndFeel lookAndFeel) {
            if(control == null) return;
            if(control != owner) {
                if(control is ILookAndFeelProvider) return;
                ISupportLookAndFeel lafC = control as ISupportLookAndFeel;
                if(lafC != null) {
                    UserLookAndFeel lookAndFeelNotNull = lafC.LookAndFeel;
                    IFormLookAndFeel fLafC = lookAndFeelNotNull as IFormLookAndFeel;
                    // A form-level look-and-feel, such as a FormUserLookAndFeel on a hosted Form,
                    // keeps its own parent, and its subtree is left alone.
                    if(fLafC != null && !fLafC.IsUserControl) return;
                    if(lookAndFeelNotNull != null)
                        lookAndFeelNotNull.SetControlParentLookAndFeel(lookAndFeel);
                    if(fLafC != null && fLafC.IsUserControl) return;
                    if(lafC.IgnoreChildren) return;
                }
            }
            Control.ControlCollection controls = control.Controls;
            for(int n = controls.Count - 1; n >= 0; n--)
                UpdateChildrenLookAndFeel(owner, controls[n], lookAndFeel);
        }

        /// <summary>
        /// Copies the touch settings through their setters, which raise OnStyleChanged on a change,
        /// before base.Assign. Sources of other types leave the touch settings unchanged.
        /// </summary>
        public override void Assign(UserLookAndFeel source) {
            ContainerUserLookAndFeel cSource = source as ContainerUserLookAndFeel;
            if(cSource != null) {
                TouchUIMode = cSource.TouchUIMode;
                TouchScaleFactor = cSource.TouchScaleFactor;
            }
            base.Assign(source);
        }
    }
    /// <summary>
    /// The only difference from its base is that IsUserControl is false, which makes container
    /// walks stop at forms before touching their look-and-feel.
    /// </summary>
    public class FormUserLookAndFeel : ContainerUserLookAndFeel, IFormLookAndFeel {
        public FormUserLookAndFeel(Form owner)
            : base(owner) {
        }
        bool IFormLookAndFeel.IsUserControl { get { return false; } }
    }
}
