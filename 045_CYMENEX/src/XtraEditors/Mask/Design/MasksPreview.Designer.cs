namespace CYMENEX.XtraEditors.Mask.Design
{
    partial class MasksPreview
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.maskEditorsPanel = new CYMENEX.Utils.Layout.TablePanel();
            this.mvvmContext = new CYMENEX.Utils.MVVM.MVVMContext(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.maskEditorsPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).BeginInit();
            this.SuspendLayout();
            // 
            // maskEditorsPanel
            // 
            this.maskEditorsPanel.AutoSize = true;
            this.maskEditorsPanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F)});
            this.maskEditorsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maskEditorsPanel.Location = new System.Drawing.Point(10, 10);
            this.maskEditorsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.maskEditorsPanel.Name = "maskEditorsPanel";
            this.maskEditorsPanel.Size = new System.Drawing.Size(380, 580);
            this.maskEditorsPanel.TabIndex = 1;
            // 
            // mvvmContext
            // 
            this.mvvmContext.ContainerControl = this;
            this.mvvmContext.ViewModelType = typeof(CYMENEX.XtraEditors.Mask.Design.MasksPreviewViewModel);
            // 
            // MasksPreview
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.maskEditorsPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MasksPreview";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(400, 600);
            ((System.ComponentModel.ISupportInitialize)(this.maskEditorsPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).EndInit();
            this.ResumeLayout(false);

        }

        private CYMENEX.Utils.Layout.TablePanel maskEditorsPanel;
        private CYMENEX.Utils.MVVM.MVVMContext mvvmContext;

        #endregion Component Designer generated code
    }
}
