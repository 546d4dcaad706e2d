/*
 * Lets the user choose whether a radar line series view is drawn closed. A single check box takes
 * its state from the view's Closed flag when Initialize runs, and each toggle after that writes
 * the new state straight back to the view.
 */
using System;
using System.Text;
using CYMENEX.Charts.Native;
using CYMENEX.Utils.Localization;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls {
    internal class RadarLineGeneralOptionsControl : ChartUserControl {
        private RadarLineSeriesView view;
        private System.ComponentModel.IContainer components;
        private CYMENEX.XtraEditors.CheckEdit chClosed;

        public RadarLineGeneralOptionsControl() {
            InitializeComponent();
        }
        #region Initialize
        /// <summary>
        /// The view is stored before Checked is set. Setting Checked can raise CheckedChanged, and
        /// that handler writes to view.
        /// </summary>
        public void Initialize(RadarLineSeriesView view) {
            this.view = view;
            chClosed.Checked = view.Closed;
        }
        #endregion

        private void chClosed_CheckedChanged(object sender, EventArgs e) {
            view.Closed = chClosed.Checked;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(RadarLineGeneralOptionsControl));
            this.chClosed = new CYMENEX.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chClosed.Properties)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.chClosed, "chClosed");
            this.chClosed.Name = "chClosed";
            this.chClosed.Properties.Caption = resources.GetString("chClosed.Properties.Caption");
            this.chClosed.CheckedChanged += new System.EventHandler(this.chClosed_CheckedChanged);
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chClosed);
            this.Name = "RadarLineGeneralOptionsControl";
            ((System.ComponentModel.ISupportInitialize)(this.chClosed.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
