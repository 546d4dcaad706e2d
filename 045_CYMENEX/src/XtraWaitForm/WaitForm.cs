/*
 * Wait form built on the splash form base, showing on top according to ShowOnTopMode and fading
 * out when closing. On load, it creates a show-mode strategy for itself and runs it. The strategy
 * is disposed on closing or on disposal, whichever comes first. SetCaption and SetDescription do
 * nothing here, so subclasses override them to display text.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraSplashForm;
using CYMENEX.XtraSplashScreen;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.XtraWaitForm {
    public class WaitForm : SplashFormBase {
        public WaitForm() {
            // Assigning the same value as the DefaultValue attribute keeps the designer from
            // serializing this property unchanged.
            ShowOnTopMode = ShowFormOnTopMode.Default;
        }
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // The strategy is created only after base loading, so it runs against a loaded form.
            ApplyShowStrategy();
        }

        /// <summary>
        /// Hidden from the designer and serialization; it still passes through to Form.TopMost.
        /// </summary>
        [Obsolete("Use ShowOnTopMode instead"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool TopMost {
            get { return base.TopMost; }
            set { base.TopMost = value; }
        }
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        [DescriptionAttribute("Gets or sets above which windows the current WaitForm is displayed."), DefaultValueAttribute(ShowFormOnTopMode.Default), CategoryAttribute("Window Style")]
        public ShowFormOnTopMode ShowOnTopMode { get; set; }
        protected override bool AllowActivateParentOnDelayedClosing {
            get {
                // The global SplashScreenManager switch can veto activating the parent; when it
                // allows it, the base rule decides.
                if(!SplashScreenManager.ActivateParentOnWaitFormClosing) return false;
                return base.AllowActivateParentOnDelayedClosing;
            }
        }

        protected override WindowCornerMode GetWindowCornerMode() {
            return WindowCornerMode.FadeOutOnClosing;
        }
        protected WaitFormShowModeSupportStrategyBase ShowModeHelper { get; private set; }
        protected override int FadeInterval { get { return 20; } }
        protected virtual void ApplyShowStrategy() {
            ShowModeHelper = WaitFormShowModeSupportStrategyBase.Create(this);
            ShowModeHelper.Run();
        }
        protected override void OnClosing(CancelEventArgs e) {
            // Disposing and nulling here means the Dispose override later finds nothing to
            // release, so the strategy is disposed once.
            if(ShowModeHelper != null) {
                ShowModeHelper.Dispose();
                ShowModeHelper = null;
            }
            base.OnClosing(e);
        }
        protected override void Dispose(bool disposing) {
            // Covers forms disposed without going through OnClosing; finalizer calls (disposing
            // false) leave the helper alone.
            if(disposing && ShowModeHelper != null) {
                ShowModeHelper.Dispose();
                ShowModeHelper = null;
            }
            base.Dispose(disposing);
        }
    }
}
