/*
 * Builds the options panel for a 3D step-area series from the step-line panel and the 3D area
 * panel, with a transparent borderless spacer between them. Initialize has to run before the user
 * edits anything. It passes the one view to both child panels, which then change it directly.
 */
using System.Drawing;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls {
    internal class StepArea3DGeneralOptionsControl : ChartUserControl {
        private System.ComponentModel.IContainer components;
        private StepLineGeneralOptionsControl stepLineOptionsControl;
        private ChartPanelControl sepSeparator;
        private Area3DGeneralOptionsControl area3DGeneralOptionsControl;

        public StepArea3DGeneralOptionsControl() {
            InitializeComponent();
        }
        public void Initialize(StepArea3DSeriesView view) {
            stepLineOptionsControl.Initialize(view);
            area3DGeneralOptionsControl.Initialize(view);
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(StepArea3DGeneralOptionsControl));
            this.stepLineOptionsControl = new StepLineGeneralOptionsControl();
            this.sepSeparator = new ChartPanelControl();
            this.area3DGeneralOptionsControl = new Area3DGeneralOptionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.stepLineOptionsControl, "stepLineOptionsControl");
            this.stepLineOptionsControl.Name = "stepLineOptionsControl";
            this.sepSeparator.BackColor = Color.Transparent;
            this.sepSeparator.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.sepSeparator, "sepSeparator");
            this.sepSeparator.Name = "sepSeparator";
            resources.ApplyResources(this.area3DGeneralOptionsControl, "area3DGeneralOptionsControl");
            this.area3DGeneralOptionsControl.Name = "area3DGeneralOptionsControl";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.area3DGeneralOptionsControl);
            this.Controls.Add(this.sepSeparator);
            this.Controls.Add(this.stepLineOptionsControl);
            this.Name = "StepArea3DGeneralOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.sepSeparator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
