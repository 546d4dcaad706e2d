/*
 * Popup tool window that takes a FlyoutPanel as its content and hands most decisions and settings
 * to that panel and its FlyoutPanelOptions. The show and hide hooks raise the panel's cancelable
 * events. Forced closing and owner-form changes call the panel's HidePopup and ShowPopup. The
 * content's dock style and size are recorded when it is added and when its state is saved, and
 * they are restored before the content is removed from Controls. The panel's DisposeRequest
 * disposes this window, and the visibility of the panel state's RealOwnerControl is mirrored onto
 * it. Dispose detaches the panel events, removes the animation provider from the animator, and
 * clears the panel reference.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils
{
    [ToolboxItem(false)]
    public class FlyoutPanelToolForm : BasePopupToolWindow
    {
        readonly Control owner;
        /// <summary>
        /// Set to null in Dispose whether or not disposing is true; Panel and FormSize read this
        /// field, not Content.
        /// </summary>
        FlyoutPanel flyoutPanel;
        FlyoutPanelOptions options;

        public FlyoutPanelToolForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options)
        {
            this.owner = owner;
            this.flyoutPanel = flyoutPanel;
            this.options = options;
        }

        protected virtual void SubscribeFlyoutPanelEvents(FlyoutPanel flyoutPanel)
        {
            flyoutPanel.DisposeRequest += new EventHandler(OnDisposeRequest);
        }

        protected virtual void UnsubscribeFlyoutPanelEvents(FlyoutPanel flyoutPanel)
        {
            flyoutPanel.DisposeRequest -= new EventHandler(OnDisposeRequest);
        }

        internal FlyoutPanel Panel { get { return flyoutPanel; } }

        protected internal override WindowCornerMode GetWindowCornerMode()
        {
            return WindowCornerMode.DoNotRound;
        }

        protected override bool BeforeShow()
        {
            // The returned value is the event's Cancel flag, so true cancels the show; with no
            // panel the show goes ahead.
            if (FlyoutPanel == null)
                return false;
            var e = new CancelEventArgs();
            FlyoutPanel.OnBeforeShow(e);
            return e.Cancel;
        }

        protected override bool BeforeHide()
        {
            if (FlyoutPanel == null)
                return false;
            var e = new CancelEventArgs();
            FlyoutPanel.OnBeforeHide(e);
            return e.Cancel;
        }

        protected override void ForceClosingCore(bool immediate)
        {
            FlyoutPanel?.HidePopup(immediate);
        }

        DockStyle contentDockStyle;
        Size contentSize;

        protected override void OnAddContentControl()
        {
            // The dock style is captured before the base call, which may change the content's
            // Dock.
            contentDockStyle = Content.Dock;
            base.OnAddContentControl();
        }

        protected override bool ShouldDockFillContent
        {
            // Fill docking is used when there is no panel or the panel is not AutoSize. Otherwise
            // it is used only when resizing is not suppressed. For example, AutoSize with
            // IsResizeSuppressed gives false, so the content keeps its own size and its bounds are
            // checked.
            get { return FlyoutPanel == null || !FlyoutPanel.AutoSize ? true : !Options.IsResizeSuppressed; }
        }

        protected override bool ShouldCheckContentBounds { get { return !ShouldDockFillContent; } }

        protected override void SubscribeOnParentEvents()
        {
            base.SubscribeOnParentEvents();
            if (FlyoutPanel != null)
                SubscribeFlyoutPanelEvents(FlyoutPanel);
        }

        protected override void UnSubscribeOnParentEvents()
        {
            base.UnSubscribeOnParentEvents();
            if (FlyoutPanel != null)
                UnsubscribeFlyoutPanelEvents(FlyoutPanel);
        }

        protected override void SubscribeOwnerControlEvents()
        {
            base.SubscribeOwnerControlEvents();

            // The owner control is taken from the panel state rather than from the owner field,
            // and the subscription is skipped if any link in that chain is null.
            var ownerControl = FlyoutPanel?.FlyoutPanelState?.RealOwnerControl;
            if (ownerControl != null)
                SubscribeOwnerControlEvents(ownerControl);
        }

        protected virtual void SubscribeOwnerControlEvents(Control owner)
        {
            owner.VisibleChanged += OnOwnerControlVisibleChanged;
        }

        protected override void UnsubscribeOwnerControlEvents()
        {
            base.UnsubscribeOwnerControlEvents();

            var ownerControl = FlyoutPanel?.FlyoutPanelState?.RealOwnerControl;
            if (ownerControl != null)
                UnsubscribeOwnerControlEvents(ownerControl);
        }

        protected virtual void UnsubscribeOwnerControlEvents(Control owner)
        {
            owner.VisibleChanged -= OnOwnerControlVisibleChanged;
        }

        void OnOwnerControlVisibleChanged(object sender, EventArgs e)
        {
            OnOwnerControlVisibleChangedCore(sender as Control);
        }

        protected virtual void OnOwnerControlVisibleChangedCore(Control ownerControl)
        {
            if (ownerControl == null || FlyoutPanel == null)
                return;

            SyncProperties(ownerControl);
        }

        protected virtual void SyncProperties(Control ownerControl)
        {
            // The window shows or hides whenever the owner control does.
            Visible = ownerControl.Visible;
        }

        protected virtual void EnsureAnimationStopped()
        {
            var provider = AnimationProvider;
            // Removes the current provider from XtraAnimator, which ends any animation it is
            // running.
            if (provider != null)
                XtraAnimator.RemoveObject(provider);
        }

        protected override void OnBeforeSetSizeRestrictions()
        {
            base.OnBeforeSetSizeRestrictions();
            // With ForceCreateHandle and a slide animation, InvokeNonPublic calls CreateControl
            // with true before size restrictions are set.
            if (FlyoutPanel.ForceCreateHandle && AnimationType == PopupToolWindowAnimation.Slide)
                this.InvokeNonPublic<bool>("CreateControl", true);
        }

        void OnDisposeRequest(object sender, EventArgs e)
        {
            Dispose(true);
        }

        protected override void OnSaveContentState()
        {
            base.OnSaveContentState();
            contentSize = Content.Size;
        }

        protected override void OnRestoreContentState()
        {
            base.OnRestoreContentState();

            // The dock style is restored before the size, because a docked control's size is set
            // by its layout rather than by Size.
            if (Content.Dock != contentDockStyle)
                Content.Dock = contentDockStyle;
            if (Content.Size != contentSize)
                Content.Size = contentSize;
            if (Controls.Count > 0)
                Controls.Remove(Content);
        }

        protected internal virtual void OnContentSizeChanged() { }

        /// <summary>
        /// When the owner form is about to change, the popup hides immediately. OnOwnerFormChanged
        /// shows it again only if a new owner form exists.
        /// </summary>
        protected override void OnOwnerFormChanging() { FlyoutPanel?.HidePopup(true); }

        protected override void OnOwnerFormChanged()
        {
            if (GetOwnerForm() == null)
                return;
            FlyoutPanel?.ShowPopup(true);
        }

        protected override void OnCancelShowCore()
        {
            base.OnCancelShowCore();
            if (FlyoutPanel != null)
                FlyoutPanel.OnCancelShowCore();
        }

        protected override Form GetOwnerForm()
        {
            // The panel's ParentForm takes precedence over the owner form found by the base class.
            if (FlyoutPanel != null && FlyoutPanel.ParentForm != null)
                return FlyoutPanel.ParentForm;
            return base.GetOwnerForm();
        }

        protected internal override bool AllowMouseMove(Point pt)
        {
            if (FlyoutPanel == null)
                return base.AllowMouseMove(pt);
            // The panel decides whether the mouse may move, using the window's bounds and the
            // point.
            return FlyoutPanel.AllowMouseMove(Bounds, pt);
        }

        /// <summary>
        /// The general length is 4000, scaled by the panel's animation rate; the beak form
        /// overrides this for Slide.
        /// </summary>
        protected internal override int AnimationLength { get { return Panel.ApplyAnimationRate(4000); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (FlyoutPanel != null)
                    UnsubscribeFlyoutPanelEvents(FlyoutPanel);
                EnsureAnimationStopped();
            }
            // Cleared outside the disposing check, so the reference is also dropped on the
            // finalizer path.
            flyoutPanel = null;
            base.Dispose(disposing);
        }

        protected override bool CloseOnHidingOwner { get { return Options.CloseOnHidingOwner; } }
        protected override bool AutoInitialization { get { return false; } }
        protected internal override bool ShouldUseSkinPadding { get { return false; } }

        protected internal override PopupToolWindowAnimation AnimationType { get { return Options.AnimationType; } }
        protected internal override PopupToolWindowAnchor AnchorType { get { return Options.AnchorType; } }
        protected internal override int HorzIndent { get { return Options.HorzIndent; } }
        protected internal override int VertIndent { get { return Options.VertIndent; } }

        protected internal override Control OwnerControl { get { return owner; } }
        /// <summary>
        /// The window takes the panel's current size; the beak form adds its border to this.
        /// </summary>
        protected internal override Size FormSize { get { return flyoutPanel.Size; } }
        protected internal override bool SyncLocationWithOwner { get { return true; } }

        protected internal override Control CreateContentControl()
        {
            return flyoutPanel;
        }

        protected internal override Point FormLocation { get { return Options.Location; } }
        protected internal override bool KeepParentFormActive { get { return true; } }

        /// <summary>
        /// No message routing target is supplied.
        /// </summary>
        protected internal override Control MessageRoutingTarget { get { return null; } }
        protected internal override CYMENEX.LookAndFeel.ISupportLookAndFeel LookAndFeelProvider { get { return FlyoutPanel; } }
        protected internal override bool CloseOnOuterClick { get { return Options.CloseOnOuterClick; } }

        /// <summary>
        /// Read from Content rather than from the flyoutPanel field, so it is null whenever Content
        /// is not a FlyoutPanel and can differ from Panel.
        /// </summary>
        protected internal FlyoutPanel FlyoutPanel { get { return Content as FlyoutPanel; } }
        public FlyoutPanelOptions Options { get { return options; } }
    }
}
