/*
 * Builds the options panel for a 3D step-line series from the step-line panel and the 3D line
 * panel, with a borderless transparent spacer between them. Initialize passes the same view to
 * both child panels. From then on, each panel writes its own settings onto that view.
 */
using System.Drawing;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls {
    internal class StepLine3DGeneralOptionsControl : ChartUserControl {
        private System.ComponentModel.IContainer components;
        private StepLineGeneralOptionsControl stepLineOptionsControl;
        private ChartPanelControl sepSeparator;
        private Line3DGeneralOptionsControl line3DOptionsControl;

        public StepLine3DGeneralOptionsControl() {
            InitializeComponent();
        }
        public void Initialize(StepLine3DSeriesView view) {
            stepLineOptionsControl.Initialize(view);
            line3DOptionsControl.Initialize(view);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(StepLine3DGeneralOptionsControl));
            this.stepLineOptionsControl = new StepLineGeneralOptionsControl();
            this.sepSeparator = new ChartPanelControl();
            this.line3DOptionsControl = new Line3DGeneralOptionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.stepLineOptionsControl, "stepLineOptionsControl");
            this.stepLineOptionsControl.Name = "stepLineOptionsControl";
            this.sepSeparator.BackColor = Color.Transparent;
            this.sepSeparator.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.sepSeparator, "sepSeparator");
            this.sepSeparator.Name = "sepSeparator";
            resources.ApplyResources(this.line3DOptionsControl, "line3DOptionsControl");
            this.line3DOptionsControl.Name = "line3DOptionsControl";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.line3DOptionsControl);
            this.Controls.Add(this.sepSeparator);
            this.Controls.Add(this.stepLineOptionsControl);
            this.Name = "StepLine3DGeneralOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
