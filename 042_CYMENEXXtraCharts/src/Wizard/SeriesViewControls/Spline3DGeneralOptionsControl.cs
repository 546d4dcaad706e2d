/*
 * Builds the options panel for a 3D spline series from two existing panels, with a transparent
 * borderless panel between them as a spacer. Initialize gives the same view to the spline panel
 * and to the 3D line panel. Each of those panels edits its own settings on that view.
 */
using System.Drawing;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls {
    internal class Spline3DGeneralOptionsControl : ChartUserControl {
        private System.ComponentModel.IContainer components;
        private SplineGeneralOptionsControl splineOptionsControl;
        private ChartPanelControl sepSeparator;
        private Line3DGeneralOptionsControl line3DOptionsControl;

        public Spline3DGeneralOptionsControl() {
            InitializeComponent();
        }
        public void Initialize(Spline3DSeriesView view) {
            splineOptionsControl.Initialize(view);
            line3DOptionsControl.Initialize(view);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(Spline3DGeneralOptionsControl));
            this.splineOptionsControl = new SplineGeneralOptionsControl();
            this.sepSeparator = new ChartPanelControl();
            this.line3DOptionsControl = new Line3DGeneralOptionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.splineOptionsControl, "splineOptionsControl");
            this.splineOptionsControl.Name = "splineOptionsControl";
            this.sepSeparator.BackColor = Color.Transparent;
            this.sepSeparator.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.sepSeparator, "sepSeparator");
            this.sepSeparator.Name = "sepSeparator";
            resources.ApplyResources(this.line3DOptionsControl, "line3DOptionsControl");
            this.line3DOptionsControl.Name = "line3DOptionsControl";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.line3DOptionsControl);
            this.Controls.Add(this.sepSeparator);
            this.Controls.Add(this.splineOptionsControl);
            this.Name = "Spline3DGeneralOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
