namespace Allabex.Smeta.WinViews.Forms
{
    partial class FormDocumentInfo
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
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ksGrid21 = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ksPanel2 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.winHostContainer1 = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            this.ksPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ksGrid21);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ultraTextEditor1);
            this.splitContainer1.Panel2.Controls.Add(this.ksPanel2);
            this.splitContainer1.Size = new System.Drawing.Size(565, 432);
            this.splitContainer1.SplitterDistance = 326;
            this.splitContainer1.TabIndex = 0;
            // 
            // ksGrid21
            // 
            this.ksGrid21.AddRowPluginName = null;
            this.ksGrid21.AllowEmpty = false;
            this.ksGrid21.AltVisible = false;
            this.ksGrid21.BindingPropertyName = null;
            this.ksGrid21.DictionaryEnabled = false;
            this.ksGrid21.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ksGrid21.EnableAddRowOnEnter = true;
            this.ksGrid21.EnabledGroup = false;
            this.ksGrid21.GridSchema = null;
            this.ksGrid21.KSControls = null;
            this.ksGrid21.LabelControl = null;
            this.ksGrid21.LeftRigthAsTab = false;
            this.ksGrid21.Location = new System.Drawing.Point(0, 0);
            this.ksGrid21.MultiBand = false;
            this.ksGrid21.Name = "ksGrid21";
            this.ksGrid21.ProfileKey = null;
            this.ksGrid21.Schema = null;
            this.ksGrid21.SetActiveRowAfterFilter = false;
            this.ksGrid21.Size = new System.Drawing.Size(565, 326);
            this.ksGrid21.SyncFilterWithGroup = true;
            this.ksGrid21.TabIndex = 1;
            this.ksGrid21.UseDetails = false;
            // 
            // ultraTextEditor1
            // 
            this.ultraTextEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTextEditor1.Location = new System.Drawing.Point(0, 0);
            this.ultraTextEditor1.Multiline = true;
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.Size = new System.Drawing.Size(565, 68);
            this.ultraTextEditor1.TabIndex = 2;
            // 
            // ksPanel2
            // 
            this.ksPanel2.AutoScroll = false;
            this.ksPanel2.Controls.Add(this.ultraButton1);
            this.ksPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ksPanel2.Location = new System.Drawing.Point(0, 68);
            this.ksPanel2.Name = "ksPanel2";
            this.ksPanel2.Size = new System.Drawing.Size(565, 34);
            this.ksPanel2.TabIndex = 0;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButton1.Location = new System.Drawing.Point(480, 6);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(80, 23);
            this.ultraButton1.TabIndex = 3;
            this.ultraButton1.Text = "Отправить";
            // 
            // winHostContainer1
            // 
            appearance1.AlphaLevel = ((short)(80));
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            appearance1.ForegroundAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Centered;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.winHostContainer1.Appearance = appearance1;
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Microsoft Sans Serif";
            appearance2.FontData.SizeInPoints = 8.25F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            appearance2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.winHostContainer1.ButtonAppearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance3.BorderColor = System.Drawing.SystemColors.Desktop;
            appearance3.FontData.BoldAsString = "False";
            appearance3.FontData.ItalicAsString = "False";
            appearance3.FontData.Name = "Microsoft Sans Serif";
            appearance3.FontData.SizeInPoints = 8.25F;
            appearance3.FontData.StrikeoutAsString = "False";
            appearance3.FontData.UnderlineAsString = "False";
            appearance3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.winHostContainer1.ButtonHotTrackAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            appearance4.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance4.BorderColor = System.Drawing.SystemColors.Desktop;
            appearance4.FontData.BoldAsString = "False";
            appearance4.FontData.ItalicAsString = "False";
            appearance4.FontData.Name = "Microsoft Sans Serif";
            appearance4.FontData.SizeInPoints = 8.25F;
            appearance4.FontData.StrikeoutAsString = "False";
            appearance4.FontData.UnderlineAsString = "False";
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.winHostContainer1.ButtonPressedAppearance = appearance4;
            this.winHostContainer1.CaptionVisible = false;
            this.winHostContainer1.ControlBoxBackgroundGradientMode = Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox.GroupBoxGradientMode.HorizontalBoth;
            this.winHostContainer1.ControlBoxDropShadowVisible = false;
            this.winHostContainer1.DefaultText = "Загрузка...";
            this.winHostContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.winHostContainer1.FogAlphaLevel = ((short)(80));
            this.winHostContainer1.FogAlphaLevelStep = ((short)(5));
            this.winHostContainer1.ImageAutoSize = false;
            this.winHostContainer1.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.Center;
            this.winHostContainer1.ImageSize = new System.Drawing.Size(32, 32);
            this.winHostContainer1.IsFogAnimationEnabled = true;
            this.winHostContainer1.Location = new System.Drawing.Point(0, 0);
            this.winHostContainer1.Name = "winHostContainer1";
            this.winHostContainer1.ParentContainer = null;
            this.winHostContainer1.Size = new System.Drawing.Size(565, 432);
            this.winHostContainer1.SyncWithDefaultText = false;
            this.winHostContainer1.TabIndex = 1;
            this.winHostContainer1.TextColor = System.Drawing.Color.Gray;
            this.winHostContainer1.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            // 
            // FormDocumentInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 432);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.winHostContainer1);
            this.Name = "FormDocumentInfo";
            this.Text = "Сообщения";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            this.ksPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private Allabex.Core.WinViews.KSControls.KSGrid2 ksGrid21;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
        private Allabex.Core.WinViews.Controls.KSPanel ksPanel2;
        public Infragistics.Win.Misc.UltraButton ultraButton1;
        private Core.WinViews.Abstract.WinHostContainer.WinHostContainer winHostContainer1;
    }
}
