/*
 * A modal dialog that asks for a count and hands it back through the public numeric editor; OK and
 * Cancel close it through their DialogResult values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;


namespace Allabex.Smeta.WinViews.Forms
{
    /// <summary>
    /// Копирование акализации.
    /// </summary>
    public class FormOsCountCopy : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormOsCountCopy"/> class.
        /// </summary>
        public FormOsCountCopy()
        {
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
            // Scaling and the platform font are applied after InitializeComponent, so they act on
            // the finished controls.
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.OkButton = new Infragistics.Win.Misc.UltraButton();
            this.CanselButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ksNumericOsCount = new Allabex.Core.WinViews.KSControls.KSNumericEditor2();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ksNumericOsCount)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(76, 65);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "ОК";
            // 
            // CanselButton
            // 
            this.CanselButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanselButton.Location = new System.Drawing.Point(164, 65);
            this.CanselButton.Name = "CanselButton";
            this.CanselButton.Size = new System.Drawing.Size(75, 23);
            this.CanselButton.TabIndex = 0;
            this.CanselButton.Text = "Отмена";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(18, 17);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel1.TabIndex = 2;
            this.ultraLabel1.Text = "Количество:";
            // 
            // ksNumericOsCount
            // 
            this.ksNumericOsCount.AllowEmpty = false;
            this.ksNumericOsCount.AllowZero = false;
            this.ksNumericOsCount.AltVisible = false;
            this.ksNumericOsCount.Anchor = ((Allabex.Core.Views.Controls.KSAnchorStyles)((Allabex.Core.Views.Controls.KSAnchorStyles.Top | Allabex.Core.Views.Controls.KSAnchorStyles.Left)));
            this.ksNumericOsCount.AutoSize = false;
            this.ksNumericOsCount.BindingPropertyName = "Value";
            this.ksNumericOsCount.DictionaryEnabled = false;
            this.ksNumericOsCount.Dock = Allabex.Core.Views.Controls.KSDockStyle.None;
            this.ksNumericOsCount.KSControls = null;
            this.ksNumericOsCount.LabelControl = null;
            this.ksNumericOsCount.Location = new System.Drawing.Point(124, 14);
            this.ksNumericOsCount.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.ksNumericOsCount.MaskInput = "nnnnnnnnn";
            this.ksNumericOsCount.MaxValue = ((object)(new decimal(new int[] {
            5000,
            0,
            0,
            0})));
            this.ksNumericOsCount.MinValue = ((object)(new decimal(new int[] {
            0,
            0,
            0,
            0})));
            this.ksNumericOsCount.Name = "ksNumericOsCount";
            this.ksNumericOsCount.Nullable = true;
            this.ksNumericOsCount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Decimal;
            this.ksNumericOsCount.OldValue = null;
            this.ksNumericOsCount.ProfileKey = null;
            this.ksNumericOsCount.PromptChar = ' ';
            this.ksNumericOsCount.Schema = null;
            this.ksNumericOsCount.Size = new System.Drawing.Size(115, 22);
            this.ksNumericOsCount.TabIndex = 3;
            this.ksNumericOsCount.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraLabel1);
            this.ksPanel1.Controls.Add(this.ksNumericOsCount);
            this.ksPanel1.Controls.Add(this.OkButton);
            this.ksPanel1.Controls.Add(this.CanselButton);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(290, 107);
            this.ksPanel1.TabIndex = 4;
            // 
            // FormOsCountCopy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 107);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormOsCountCopy";
            this.ShowIcon = false;
            this.Text = "Копирование";
            ((System.ComponentModel.ISupportInitialize)(this.ksNumericOsCount)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private UltraButton OkButton;
        private UltraButton CanselButton;
        private UltraLabel ultraLabel1;
        /// <summary>
        /// This editor is public so the caller can read the entered value after OK. It is set to a
        /// range of 0 to 5000, is nullable, and disallows zero and empty input.
        /// </summary>
        public KSNumericEditor2 ksNumericOsCount;
        private Core.WinViews.Controls.KSPanel ksPanel1;
    }
}
