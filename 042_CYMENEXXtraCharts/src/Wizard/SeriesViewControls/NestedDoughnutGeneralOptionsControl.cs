/*
 * Lays out a nested-doughnut options panel and a general doughnut options panel, separated by a
 * transparent borderless panel. Initialize hands the series view to both and registers the general
 * panel with the update behavior.
 */
using System.CodeDom;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Charts.Core;
using CYMENEX.XtraCharts;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;

namespace CYMENEX.XtraCharts.Wizard.SeriesViewControls
{
    internal class NestedDoughnutGeneralOptionsControl : ChartUserControl
    {
        private System.ComponentModel.IContainer components = null;

        public NestedDoughnutGeneralOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Call after construction; the child panels it configures are created in
        /// InitializeComponent.
        /// </summary>
        public void Initialize(NestedDoughnutSeriesView view, SeriesBase series, NestedDoughnutPositionUpdateBehavior updateBehavior)
        {
            nestedDoughnutOptionsControl.Initialize(view, series, updateBehavior);
            doughnutOptionsControl.Initialize(view);
            // The nested panel receives the behavior directly, while the doughnut panel only takes
            // the view, so registration links it here.
            updateBehavior.RegisterUpdatableElement(doughnutOptionsControl);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager( typeof( NestedDoughnutGeneralOptionsControl ) );
            this.nestedDoughnutOptionsControl = new CYMENEX.XtraCharts.Wizard.SeriesViewControls.NestedDoughnutOptionsControl();
            this.sepDoughnutOptions = new CYMENEX.XtraEditors.ChartPanelControl();
            this.doughnutOptionsControl = new CYMENEX.XtraCharts.Wizard.SeriesViewControls.DoughnutGeneralOptionsControl();
            this.SuspendLayout();
            // 
            // nestedDoughnutOptionsControl
            // 
            resources.ApplyResources( this.nestedDoughnutOptionsControl, "nestedDoughnutOptionsControl" );
            this.nestedDoughnutOptionsControl.Name = "nestedDoughnutOptionsControl";
            // 
            // sepDoughnutOptions
            // 
            this.sepDoughnutOptions.BackColor = System.Drawing.Color.Transparent;
            this.sepDoughnutOptions.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources( this.sepDoughnutOptions, "sepDoughnutOptions" );
            this.sepDoughnutOptions.Name = "sepDoughnutOptions";
            // 
            // doughnutOptionsControl
            // 
            resources.ApplyResources( this.doughnutOptionsControl, "doughnutOptionsControl" );
            this.doughnutOptionsControl.Name = "doughnutOptionsControl";
            // 
            // NestedDoughnutGeneralOptionsControl
            // 
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.doughnutOptionsControl );
            this.Controls.Add( this.sepDoughnutOptions );
            this.Controls.Add( this.nestedDoughnutOptionsControl );
            this.Name = "NestedDoughnutGeneralOptionsControl";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private NestedDoughnutOptionsControl nestedDoughnutOptionsControl;
        private ChartPanelControl sepDoughnutOptions;
        private DoughnutGeneralOptionsControl doughnutOptionsControl;
    }
}
