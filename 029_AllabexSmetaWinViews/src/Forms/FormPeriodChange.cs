/*
 * A dialog for picking a year and a month, optionally starting from a given date; the choice is
 * exposed through Year and Month after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Allabex.Core.WinViews.Utils;
using System.ComponentModel;

namespace Allabex.Smeta.WinViews.Forms
{
    /// <summary>
    /// Диалоговое окно выбора периода из таблицы ОС.
    /// </summary>
    public class FormPeriodChange : Form
    {
        /// <summary>
        /// Holds the date passed to the constructor and serves only as the fallback for Year; with
        /// the parameterless constructor it stays at its default.
        /// </summary>
        private DateTime m_date;
        private IContainer components;
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraButton SaveButton;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraNumericEditor1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditor1;
        private Core.WinViews.Controls.KSPanel ksPanel1;

        /// <summary>
        /// Gets the year.
        /// </summary>
        /// <value>The year.</value>
        public int Year
        {
            get
            {
                // If the editor's value is not a boxed int, for example when it is empty, the year
                // of m_date is returned instead.
                return ultraNumericEditor1.Value is int ? (int)ultraNumericEditor1.Value : m_date.Year;
            }
        }

        /// <summary>
        /// Gets the month.
        /// </summary>
        /// <value>The month.</value>
        public int Month
        {
            get
            {
                // Items are added in order for months 1 to 12, so index 0 gives 1; with nothing
                // selected the index is -1 and this returns 0.
                return ultraComboEditor1.SelectedIndex + 1;
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="FormPeriodChange"/> class.
        /// </summary>
        public FormPeriodChange()
        {
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();

            for (int i = 1; i <= 12; i++)
            {
                // MonthNames has a thirteenth entry, so only indexes 0 to 11 are read; each item's
                // value is the month number.
                ultraComboEditor1.Items.Add(i, CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[i - 1]);
            }

            ultraNumericEditor1.MinValue = 1900;
            ultraNumericEditor1.MaxValue = 2900;

            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);
        }

        public FormPeriodChange(DateTime date)
            : this()
        {
            m_date = date;
            ultraNumericEditor1.Value = date.Year;
            // Months 1 to 12 map to indexes 0 to 11, the inverse of the Month property.
            ultraComboEditor1.SelectedIndex = date.Month - 1;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.SaveButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraButton2
            // 
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(146, 41);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(76, 23);
            this.ultraButton2.TabIndex = 5;
            this.ultraButton2.Text = "Отменить";
            // 
            // SaveButton
            // 
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(64, 41);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(76, 23);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "Выбрать";
            // 
            // ultraNumericEditor1
            // 
            this.ultraNumericEditor1.Location = new System.Drawing.Point(12, 12);
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(77, 21);
            this.ultraNumericEditor1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor1.TabIndex = 6;
            // 
            // ultraComboEditor1
            // 
            this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditor1.Location = new System.Drawing.Point(98, 12);
            this.ultraComboEditor1.Name = "ultraComboEditor1";
            this.ultraComboEditor1.Size = new System.Drawing.Size(124, 21);
            this.ultraComboEditor1.TabIndex = 7;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraNumericEditor1);
            this.ksPanel1.Controls.Add(this.ultraComboEditor1);
            this.ksPanel1.Controls.Add(this.SaveButton);
            this.ksPanel1.Controls.Add(this.ultraButton2);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(234, 74);
            this.ksPanel1.TabIndex = 8;
            // 
            // FormPeriodChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 74);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormPeriodChange";
            this.Text = "Выберите период";
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
