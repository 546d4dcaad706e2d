using Allabex.Core.WinViews.Utils;

namespace Allabex.Smeta.WinViews.Forms {
    partial class FormBuilderScript {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && ( components != null )) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGrid21 = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGrid22 = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGrid23 = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ksGrid24 = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.ksPanel1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.ultraTabControl1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ultraTextEditor1 ) ).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ksGrid21);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 24);
            this.ultraTabPageControl1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(535, 442);
            // 
            // ksGrid21
            // 
            this.ksGrid21.AddRowPluginName = null;
            this.ksGrid21.AllowEmpty = false;
            this.ksGrid21.AltEnterMode = false;
            this.ksGrid21.AltVisible = false;
            this.ksGrid21.Anchor = ( (Allabex.Core.Views.Controls.KSAnchorStyles)( ( Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left)));
            this.ksGrid21.BindingPropertyName = null;
            this.ksGrid21.DictionaryEnabled = false;
            this.ksGrid21.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGrid21.DragDropOrderColumn = "orders";
            this.ksGrid21.EnableAddRowOnEnter = true;
            this.ksGrid21.EnabledGroup = false;
            this.ksGrid21.GridSchema = null;
            this.ksGrid21.KeyColumn = null;
            this.ksGrid21.KSControls = null;
            this.ksGrid21.LabelControl = null;
            this.ksGrid21.LeftRigthAsTab = false;
            this.ksGrid21.Location = new System.Drawing.Point(0, 0);
            this.ksGrid21.Margin = new System.Windows.Forms.Padding(5);
            this.ksGrid21.MultiBand = false;
            this.ksGrid21.MultiBand_UseMainHeader = false;
            this.ksGrid21.Name = "ksGrid21";
            this.ksGrid21.NeedDictionaryCall = false;
            this.ksGrid21.PaintReadOnlyCells = true;
            this.ksGrid21.ProfileKey = null;
            this.ksGrid21.Schema = null;
            this.ksGrid21.SetActiveRowAfterFilter = false;
            this.ksGrid21.Size = new System.Drawing.Size(535, 442);
            this.ksGrid21.SyncFilterWithGroup = true;
            this.ksGrid21.TabIndex = 0;
            this.ksGrid21.UseDetails = false;
            this.ksGrid21.UseMiniToolbar = true;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ksGrid22);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-13333, -12308);
            this.ultraTabPageControl2.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(535, 442);
            // 
            // ksGrid22
            // 
            this.ksGrid22.AddRowPluginName = null;
            this.ksGrid22.AllowEmpty = false;
            this.ksGrid22.AltEnterMode = false;
            this.ksGrid22.AltVisible = false;
            this.ksGrid22.Anchor = ( (Allabex.Core.Views.Controls.KSAnchorStyles)( ( Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left)));
            this.ksGrid22.BindingPropertyName = null;
            this.ksGrid22.DictionaryEnabled = false;
            this.ksGrid22.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGrid22.DragDropOrderColumn = "orders";
            this.ksGrid22.EnableAddRowOnEnter = true;
            this.ksGrid22.EnabledGroup = false;
            this.ksGrid22.GridSchema = null;
            this.ksGrid22.KeyColumn = null;
            this.ksGrid22.KSControls = null;
            this.ksGrid22.LabelControl = null;
            this.ksGrid22.LeftRigthAsTab = false;
            this.ksGrid22.Location = new System.Drawing.Point(0, 0);
            this.ksGrid22.Margin = new System.Windows.Forms.Padding(5);
            this.ksGrid22.MultiBand = false;
            this.ksGrid22.MultiBand_UseMainHeader = false;
            this.ksGrid22.Name = "ksGrid22";
            this.ksGrid22.NeedDictionaryCall = false;
            this.ksGrid22.PaintReadOnlyCells = true;
            this.ksGrid22.ProfileKey = null;
            this.ksGrid22.Schema = null;
            this.ksGrid22.SetActiveRowAfterFilter = false;
            this.ksGrid22.Size = new System.Drawing.Size(535, 442);
            this.ksGrid22.SyncFilterWithGroup = true;
            this.ksGrid22.TabIndex = 1;
            this.ksGrid22.UseDetails = false;
            this.ksGrid22.UseMiniToolbar = true;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ksGrid23);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-13333, -12308);
            this.ultraTabPageControl3.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(535, 442);
            // 
            // ksGrid23
            // 
            this.ksGrid23.AddRowPluginName = null;
            this.ksGrid23.AllowEmpty = false;
            this.ksGrid23.AltEnterMode = false;
            this.ksGrid23.AltVisible = false;
            this.ksGrid23.Anchor = ( (Allabex.Core.Views.Controls.KSAnchorStyles)( ( Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left)));
            this.ksGrid23.BindingPropertyName = null;
            this.ksGrid23.DictionaryEnabled = false;
            this.ksGrid23.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGrid23.DragDropOrderColumn = "orders";
            this.ksGrid23.EnableAddRowOnEnter = true;
            this.ksGrid23.EnabledGroup = false;
            this.ksGrid23.GridSchema = null;
            this.ksGrid23.KeyColumn = null;
            this.ksGrid23.KSControls = null;
            this.ksGrid23.LabelControl = null;
            this.ksGrid23.LeftRigthAsTab = false;
            this.ksGrid23.Location = new System.Drawing.Point(0, 0);
            this.ksGrid23.Margin = new System.Windows.Forms.Padding(5);
            this.ksGrid23.MultiBand = false;
            this.ksGrid23.MultiBand_UseMainHeader = false;
            this.ksGrid23.Name = "ksGrid23";
            this.ksGrid23.NeedDictionaryCall = false;
            this.ksGrid23.PaintReadOnlyCells = true;
            this.ksGrid23.ProfileKey = null;
            this.ksGrid23.Schema = null;
            this.ksGrid23.SetActiveRowAfterFilter = false;
            this.ksGrid23.Size = new System.Drawing.Size(535, 442);
            this.ksGrid23.SyncFilterWithGroup = true;
            this.ksGrid23.TabIndex = 1;
            this.ksGrid23.UseDetails = false;
            this.ksGrid23.UseMiniToolbar = true;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.ksGrid24);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-13333, -12308);
            this.ultraTabPageControl4.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(535, 442);
            // 
            // ksGrid24
            // 
            this.ksGrid24.AddRowPluginName = null;
            this.ksGrid24.AllowEmpty = false;
            this.ksGrid24.AltEnterMode = false;
            this.ksGrid24.AltVisible = false;
            this.ksGrid24.Anchor = ( (Allabex.Core.Views.Controls.KSAnchorStyles)( ( Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left)));
            this.ksGrid24.BindingPropertyName = null;
            this.ksGrid24.DictionaryEnabled = false;
            this.ksGrid24.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGrid24.DragDropOrderColumn = "orders";
            this.ksGrid24.EnableAddRowOnEnter = true;
            this.ksGrid24.EnabledGroup = false;
            this.ksGrid24.GridSchema = null;
            this.ksGrid24.KeyColumn = null;
            this.ksGrid24.KSControls = null;
            this.ksGrid24.LabelControl = null;
            this.ksGrid24.LeftRigthAsTab = false;
            this.ksGrid24.Location = new System.Drawing.Point(0, 0);
            this.ksGrid24.Margin = new System.Windows.Forms.Padding(5);
            this.ksGrid24.MultiBand = false;
            this.ksGrid24.MultiBand_UseMainHeader = false;
            this.ksGrid24.Name = "ksGrid24";
            this.ksGrid24.NeedDictionaryCall = false;
            this.ksGrid24.PaintReadOnlyCells = true;
            this.ksGrid24.ProfileKey = null;
            this.ksGrid24.Schema = null;
            this.ksGrid24.SetActiveRowAfterFilter = false;
            this.ksGrid24.Size = new System.Drawing.Size(535, 442);
            this.ksGrid24.SyncFilterWithGroup = true;
            this.ksGrid24.TabIndex = 1;
            this.ksGrid24.UseDetails = false;
            this.ksGrid24.UseMiniToolbar = true;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraTabControl1);
            this.ksPanel1.Controls.Add(this.ButtonCancel);
            this.ksPanel1.Controls.Add(this.ButtonOK);
            this.ksPanel1.Controls.Add(this.ultraTextEditor1);
            this.ksPanel1.Controls.Add(this.ultraLabel1);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(571, 562);
            this.ksPanel1.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Location = new System.Drawing.Point(16, 43);
            this.ultraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(539, 469);
            this.ultraTabControl1.TabIndex = 16;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Stored Procedures";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Functions";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            ultraTab3.Text = "Views";
            ultraTab4.TabPage = this.ultraTabPageControl4;
            ultraTab4.Text = "Triggers";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-13333, -12308);
            this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(535, 442);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.Location = new System.Drawing.Point(455, 519);
            this.ButtonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.ShowFocusRect = false;
            this.ButtonCancel.Size = new System.Drawing.Size(100, 28);
            this.ButtonCancel.TabIndex = 15;
            this.ButtonCancel.Text = "Отмена";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(347, 519);
            this.ButtonOK.Margin = new System.Windows.Forms.Padding(4);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.ShowFocusRect = false;
            this.ButtonOK.Size = new System.Drawing.Size(100, 28);
            this.ButtonOK.TabIndex = 14;
            this.ButtonOK.Text = "OK";
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTextEditor1.Location = new System.Drawing.Point(99, 10);
            this.ultraTextEditor1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(456, 24);
            this.ultraTextEditor1.TabIndex = 13;
            // 
            // ultraLabel1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BackColor2 = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 15);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(88, 21);
            this.ultraLabel1.TabIndex = 12;
            this.ultraLabel1.Text = "Название";
            // 
            // FormBuilderScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 562);
            this.Controls.Add(this.ksPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormBuilderScript";
            this.Text = "Скриптование объектов";
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.ultraTabControl1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.ultraTextEditor1 ) ).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Core.WinViews.Controls.KSPanel ksPanel1;
        private Infragistics.Win.Misc.UltraButton ButtonCancel;
        public Infragistics.Win.Misc.UltraButton ButtonOK;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
        private Core.WinViews.KSControls.KSGrid2 ksGrid21;
        private Core.WinViews.KSControls.KSGrid2 ksGrid22;
        private Core.WinViews.KSControls.KSGrid2 ksGrid23;
        private Core.WinViews.KSControls.KSGrid2 ksGrid24;
    }
}
