namespace Allabex.Smeta.WinViews.Forms
{
    public partial class FormDateChange
    {
                private System.ComponentModel.IContainer components = null;
        
                                                public Allabex.Core.WinViews.KSControls.KSDateTimeEditor2 dateEditor;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton SaveButton;
        private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;
        
                                protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
                                                    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.dateEditor = new Allabex.Core.WinViews.KSControls.KSDateTimeEditor2();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.SaveButton = new Infragistics.Win.Misc.UltraButton();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditor)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
                                    this.dateEditor.AllowEmpty = false;
                        this.dateEditor.AltVisible = false;
            appearance1.ForeColor = System.Drawing.Color.DarkBlue;
                        this.dateEditor.DictionaryEnabled = false;
                        this.dateEditor.KSControls = null;
                        this.dateEditor.LabelControl = null;
            this.dateEditor.Location = new System.Drawing.Point(12, 12);
            this.dateEditor.Name = "dateEditor";
                        this.dateEditor.ProfileEnabled = false;
                        this.dateEditor.ProfileKey = null;
                        this.dateEditor.Schema = null;
            this.dateEditor.Size = new System.Drawing.Size(158, 21);
            this.dateEditor.TabIndex = 1;
                                    this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(94, 39);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(76, 23);
            this.ultraButton2.TabIndex = 3;
            this.ultraButton2.Text = "Отменить";
                                    this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(12, 39);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(76, 23);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Выбрать";
                                                this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.dateEditor);
            this.ksPanel1.Controls.Add(this.ultraButton2);
            this.ksPanel1.Controls.Add(this.SaveButton);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(183, 76);
            this.ksPanel1.TabIndex = 4;
            this.ksPanel1.UseBeginInvokeOnSizeChanged = false;
                                                                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(183, 76);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDateChange";
            this.ShowIcon = false;
            this.Text = "Введите дату";
            ((System.ComponentModel.ISupportInitialize)(this.dateEditor)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
