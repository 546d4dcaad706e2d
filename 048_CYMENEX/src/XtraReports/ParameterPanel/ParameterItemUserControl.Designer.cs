using CYMENEX.Utils;
using CYMENEX.Utils.Layout;
using CYMENEX.XtraEditors;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraReports.ParameterPanel
{
    partial class ParameterItemUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                LookAndFeel.StyleChanged -= OnStyleChanged;
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tablePanel1 = new TablePanel();
            this.editorHost = new PanelControl();
            this.labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).BeginInit();
            this.tablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editorHost)).BeginInit();
            this.SuspendLayout();
            // 
            // tablePanel1
            // 
            this.tablePanel1.Columns.AddRange(new TablePanelColumn[] {
            new TablePanelColumn(TablePanelEntityStyle.Absolute, 80F, true, "labelColumn"),
            new TablePanelColumn(TablePanelEntityStyle.Relative, 55F)});
            this.tablePanel1.Controls.Add(this.editorHost);
            this.tablePanel1.Controls.Add(this.labelControl1);
            this.tablePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePanel1.Location = new System.Drawing.Point(0, 0);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.Rows.AddRange(new TablePanelRow[] {
            new TablePanelRow(TablePanelEntityStyle.Relative, 26F)});
            this.tablePanel1.Size = new System.Drawing.Size(376, 57);
            this.tablePanel1.TabIndex = 0;
            // 
            // editorHost
            // 
            this.editorHost.BorderStyle = BorderStyles.NoBorder;
            this.tablePanel1.SetColumn(this.editorHost, 1);
            this.editorHost.Dock = DockStyle.Fill;
            this.editorHost.Location = new System.Drawing.Point(80, 0);
            this.editorHost.Margin = new Padding(0);
            this.editorHost.Name = "editorHost";
            this.tablePanel1.SetRow(this.editorHost, 0);
            this.editorHost.Size = new System.Drawing.Size(296, 57);
            this.editorHost.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
            this.labelControl1.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.labelControl1.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.tablePanel1.SetColumn(this.labelControl1, 0);
            this.labelControl1.Location = new System.Drawing.Point(0, 0);
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.tablePanel1.SetRow(this.labelControl1, 0);
            this.labelControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.labelControl1.Size = new System.Drawing.Size(80, 54);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Description";
            // 
            // ParameterItemUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel1);
            this.Name = "ParameterItemUserControl";
            this.Size = new System.Drawing.Size(376, 57);
            ((System.ComponentModel.ISupportInitialize)(this.tablePanel1)).EndInit();
            this.tablePanel1.ResumeLayout(false);
            this.tablePanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editorHost)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TablePanel tablePanel1;
        private PanelControl editorHost;
        private LabelControl labelControl1;
    }
}
