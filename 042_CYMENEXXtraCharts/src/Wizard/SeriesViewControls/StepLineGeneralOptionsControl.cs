/*
 * Edits the inverted-step flag of any view that implements IStepSeriesView, which is why the 3D
 * step-line and step-area panels can both reuse it. A check box inside a group box is loaded from
 * InvertedStep when Initialize runs, and each toggle writes back to the view.
 */
using System;
using System.Text;
using CYMENEX.Charts.Native;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls {
    internal class StepLineGeneralOptionsControl : ChartUserControl {
        IStepSeriesView view;
        private System.ComponentModel.IContainer components;
        private CYMENEX.XtraEditors.CheckEdit chInvertedStep;
        private CYMENEX.XtraEditors.GroupControl grpStepLineOptions;

        public StepLineGeneralOptionsControl() {
            InitializeComponent();
        }
        /// <summary>
        /// The view is assigned before Checked is set. Setting Checked can raise CheckedChanged,
        /// and that handler writes to view.
        /// </summary>
        public void Initialize(IStepSeriesView view) {
            this.view = view;
            chInvertedStep.Checked = view.InvertedStep;
        }
        /// <summary>
        /// The handler depends on Initialize having stored the view, since it writes to view
        /// directly.
        /// </summary>
        private void chInvertedStep_CheckedChanged(object sender, EventArgs e) {
            view.InvertedStep = chInvertedStep.Checked;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(StepLineGeneralOptionsControl));
            this.chInvertedStep = new CYMENEX.XtraEditors.CheckEdit();
            this.grpStepLineOptions = new CYMENEX.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.chInvertedStep.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStepLineOptions)).BeginInit();
            this.grpStepLineOptions.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.chInvertedStep, "chInvertedStep");
            this.chInvertedStep.Name = "chInvertedStep";
            this.chInvertedStep.Properties.Caption = resources.GetString("chInvertedStep.Properties.Caption");
            this.chInvertedStep.CheckedChanged += new System.EventHandler(this.chInvertedStep_CheckedChanged);
            resources.ApplyResources(this.grpStepLineOptions, "grpStepLineOptions");
            this.grpStepLineOptions.Controls.Add(this.chInvertedStep);
            this.grpStepLineOptions.Name = "grpStepLineOptions";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpStepLineOptions);
            this.Name = "StepLineGeneralOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.chInvertedStep.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStepLineOptions)).EndInit();
            this.grpStepLineOptions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
