/*
 * Shared base for the step progress bar appearance classes. It keeps the owner, builds
 * content-block appearances whose Changed events it forwards, and routes each change to the
 * owner's OnChanged. Dispose(true) only clears the owner, so derived classes release their own
 * children first and then call the base.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public abstract class StepProgressBarAppearanceBase {
        IStepProgressBarAppearanceOwner owner;

        public StepProgressBarAppearanceBase(IStepProgressBarAppearanceOwner owner) : base() {
            this.owner = owner;
        }

        /// <summary>
        /// Subscribing here means an edit inside the block reaches the owner through
        /// OnAppearanceChanged.
        /// </summary>
        protected StepProgressBarContentBlockAppearance CreateContentBlockAppearance() {
            StepProgressBarContentBlockAppearance app = new StepProgressBarContentBlockAppearance();
            app.Changed += OnAppearanceChanged;
            return app;
        }
        protected void DestroyContentBlockAppearance(StepProgressBarContentBlockAppearance app) {
            app.Changed -= OnAppearanceChanged;
            app.Dispose();
        }

        protected void OnAppearanceChanged(object sender, EventArgs e) {
            OnChanged();
        }

        protected void OnChanged() {
            owner.OnChanged();
        }
        public void Dispose() {
            this.Dispose(true);
        }
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                this.owner = null;
            }
        }
        /// <summary>
        /// With ExpandableObjectConverter, this text is what the property grid shows on the
        /// collapsed row.
        /// </summary>
        public override string ToString() {
            return "Appearance";
        }
        protected IStepProgressBarAppearanceOwner Owner { get { return owner; } }
    }
}
