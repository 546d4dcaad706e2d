/*
 * Lets the user choose whether a drill-down uses a series template, through a two-item checked
 * list in Radio mode. The constructor checks the first item when a template is given and the
 * second when it is null. Template reads that check state.
 */
namespace CYMENEX.XtraCharts.Design {
    using System.ComponentModel;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraCharts;
    using CYMENEX.XtraLayout;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    [ToolboxItem(false)]
    public class DrillDownTemplateControl : System.Windows.Forms.UserControl {
        private SeriesTemplate template;
        private System.ComponentModel.IContainer components;
        private CYMENEX.XtraEditors.CheckedListBoxControl lbTemplate;
        public SeriesTemplate Template {
            get {
                // When the first item is checked, this returns the given template, or a new one
                // created on first read and kept. Otherwise it returns null, even if a template
                // was passed in.
                if (lbTemplate.Items[0].CheckState == CheckState.Checked) {
                    if (template == null) {
                        template = new SeriesTemplate();
                    }
                    return template;
                }
                return null;
            }
        }

        public DrillDownTemplateControl(SeriesTemplate template) {
            InitializeComponent();
            if (template != null) {
                this.template = template;
                lbTemplate.Items[0].CheckState = CheckState.Checked;
                return;
            }
            lbTemplate.Items[1].CheckState = CheckState.Checked;
        }

        private DrillDownTemplateControl() : this(null) {
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(DrillDownTemplateControl));
            this.lbTemplate = new CYMENEX.XtraEditors.CheckedListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.lbTemplate)).BeginInit();
            this.SuspendLayout();
            this.lbTemplate.CheckMode = CYMENEX.XtraEditors.CheckMode.Radio;
            this.lbTemplate.CheckOnClick = true;
            this.lbTemplate.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
            resources.ApplyResources(this.lbTemplate, "lbTemplate");
            this.lbTemplate.ItemAutoHeight = true;
            this.lbTemplate.Items.AddRange(new CYMENEX.XtraEditors.Controls.CheckedListBoxItem[] {
            new CYMENEX.XtraEditors.Controls.CheckedListBoxItem(((System.Resources.ResourceManager)(resources)).GetString("lbTemplate.Items")),
            new CYMENEX.XtraEditors.Controls.CheckedListBoxItem(((System.Resources.ResourceManager)(resources)).GetString("lbTemplate.Items1"))});
            this.lbTemplate.Name = "lbTemplate";
            this.lbTemplate.SelectionMode = System.Windows.Forms.SelectionMode.None;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbTemplate);
            this.Name = "DrillDownTemplateControl";
            ((System.ComponentModel.ISupportInitialize)(this.lbTemplate)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
