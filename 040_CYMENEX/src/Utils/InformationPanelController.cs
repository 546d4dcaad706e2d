/*
 * Shows and hides one information panel at a time, anchored to the bottom of an owner control.
 * Show builds a new panel from the given info, configures it, subscribes to its Hidden event and
 * pops it up; Close only starts hiding it. The panel is disposed, and the visible flag is cleared,
 * when Hidden fires, so a second Show first hides the current panel without animation.
 */
using CYMENEX.Utils.Win;
using System;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class InformationPanelController : IDisposable {
        Control owner;
        bool isPanelVisible;
        InformationPanel informationPanel;
        InformationPanelInfo info;

        public InformationPanelController(Control owner) {
            Guard.ArgumentNotNull(owner, "owner");
            this.owner = owner;
            isPanelVisible = false;
            informationPanel = null;
        }

        public void Show(InformationPanelInfo info) {
            Guard.ArgumentNotNull(info, "info");
            // The info is kept so that a later Close can use the same animation setting that was
            // used to show the panel.
            this.info = info;
            if(isPanelVisible) {
                // An already visible panel is hidden immediately, without animation, before it is
                // replaced.
                CloseCore(false);
            }
            informationPanel = CreatePanel(info);
            InitializePanel(informationPanel);
            SubscribeEvents(informationPanel);
            ShowCore(info.AllowAnimation);
            isPanelVisible = true;
        }
        public void Close() {
            if(!isPanelVisible) {
                return;
            }
            // This only starts hiding the panel; IsPanelVisible stays true until the Hidden event
            // handler runs.
            CloseCore(info.AllowAnimation);
        }

        public bool IsPanelVisible {
            get { return isPanelVisible; }
        }
        protected virtual InformationPanel CreatePanel(InformationPanelInfo info) {
            return new InformationPanel(info);
        }
        protected virtual void InitializePanel(InformationPanel informationPanel) {
            informationPanel.OwnerControl = owner;
            informationPanel.Options.AnchorType = PopupToolWindowAnchor.Bottom;
            informationPanel.Options.AnimationType = PopupToolWindowAnimation.Slide;
            informationPanel.Options.CloseOnOuterClick = false;
        }
        protected virtual void SubscribeEvents(InformationPanel informationPanel) {
            if(informationPanel == null) {
                return;
            }
            informationPanel.Hidden += OnInformationPanelClosed;
        }
        protected virtual void UnsbscribeEvents(InformationPanel informationPanel) {
            if(informationPanel == null) {
                return;
            }
            informationPanel.Hidden -= OnInformationPanelClosed;
        }
        protected virtual void ShowCore(bool allowAnimation) {
            informationPanel.AdjustSize();
            // The flag passed is the negation of AllowAnimation, so the panel pops up without
            // animation when animation is not allowed.
            informationPanel.ShowPopup(!allowAnimation);
        }
        protected virtual void CloseCore(bool allowAnimation) {
            if(!isPanelVisible) {
                return;
            }
            informationPanel.HidePopup(!allowAnimation);
        }

        /// <summary>
        /// The panel is disposed and the flag cleared here, so the controller's state follows the
        /// panel's real hide rather than the Close request.
        /// </summary>
        void OnInformationPanelClosed(object sender, FlyoutPanelEventArgs e) {
            DisposeHelper.Dispose(ref informationPanel);
            isPanelVisible = false;
        }

        internal InformationPanel InformationPanel => informationPanel;

        public void Dispose() {
            Dispose(true);
        }
        private void Dispose(bool disposing) {
            if(disposing) {
                // The panel is hidden without animation and then disposed directly.
                CloseCore(false);
                DisposeHelper.Dispose(ref informationPanel);
            }
            owner = null;
            isPanelVisible = false;
        }
    }
}
