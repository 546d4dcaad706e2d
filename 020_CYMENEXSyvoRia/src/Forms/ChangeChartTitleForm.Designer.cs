namespace CYMENEX.SyvoRia.Forms {
	partial class ChangeChartTitleForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(ChangeChartTitleForm));
			((System.ComponentModel.ISupportInitialize)(this.edtText.Properties)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.edtText, "edtText");
			resources.ApplyResources(this.lblText, "lblText");
			resources.ApplyResources(this.btnOk, "btnOk");
			resources.ApplyResources(this.btnCancel, "btnCancel");
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ChangeChartTitleForm";
			((System.ComponentModel.ISupportInitialize)(this.edtText.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
