/*
 * Dialog for choosing an execution date: an option set chooses between an explicit date and a
 * period-end option, and the date editor is enabled only while the first option is checked. The
 * constructor clamps the initial date to documentDate, which is also the editor minimum. It wires
 * two handlers that are detached again when the form closes. Callers read the public optionSet and
 * dateEditor after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Utilities;
using CYMENEX.XtraEditors;

namespace Allabex.Smeta.WinViews.Forms
{
    public class FormDateExecSettings : Form
    {
        /// <summary>
        /// Holds documentDate rather than the initial date, as the fallback restored when the
        /// editor is cleared.
        /// </summary>
        readonly DateTime m_date;
        private IContainer components = null;
        private UltraGroupBox ultraGroupBox1;
        public UltraOptionSet optionSet;
        public KSDateTimeEditor2 dateEditor;
        private UltraButton ultraButton2;
        private UltraButton SaveButton;
        private KSPanel ksPanel1;

        public FormDateExecSettings(DateTime date, DateTime documentDate)
        {
            ShowInTaskbar = false;
            m_date = documentDate;
            AutoScaleMode = AutoScaleMode.None;
            InitializeComponent();
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);

            // An earlier initial date is raised to the minimum: date 1 March with document date 5
            // March shows 5 March.
            dateEditor.Properties.MinValue = documentDate;
            dateEditor.EditValue = date >= documentDate ? date : documentDate;

            // Attached after EditValue is seeded, so the initial assignment does not run the reset
            // handler.
            optionSet.ValueChanged += optionSet_ValueChanged;
            dateEditor.EditValueChanged += dateEditor_ValueChanged;

        }

        /// <summary>
        /// Keeps the editor non-empty by replacing a null or DBNull value with the document date.
        /// </summary>
        private void dateEditor_ValueChanged(object sender, EventArgs e)
        {
            if (dateEditor.EditValue == null || dateEditor.EditValue is DBNull)
            {
                // Detaching around the assignment stops the reset from re-entering this handler.
                dateEditor.EditValueChanged -= dateEditor_ValueChanged;
                dateEditor.EditValue = m_date;
                dateEditor.EditValueChanged += dateEditor_ValueChanged;
            }
        }

        private void optionSet_ValueChanged(object sender, EventArgs e)
        {
            // Index 0 is the explicit-date option; choosing the other option greys out the editor
            // but keeps its value.
            dateEditor.Enabled = optionSet.CheckedIndex == 0;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Undoes the subscriptions made in the constructor.
            dateEditor.EditValueChanged -= dateEditor_ValueChanged;
            optionSet.ValueChanged -= optionSet_ValueChanged;
            base.OnFormClosed(e);
        }

        
        private void optionSet_ValueChanged_1(object sender, EventArgs e)
        {

        }

        private void ksPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

                                        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

                                                        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.dateEditor = new Allabex.Core.WinViews.KSControls.KSDateTimeEditor2();
            this.optionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.SaveButton = new Infragistics.Win.Misc.UltraButton();
            this.ksPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionSet)).BeginInit();
            this.SuspendLayout();
            // ksPanel1
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraGroupBox1);
            this.ksPanel1.Controls.Add(this.ultraButton2);
            this.ksPanel1.Controls.Add(this.SaveButton);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(299, 106);
            this.ksPanel1.TabIndex = 4;
            this.ksPanel1.UseBeginInvokeOnSizeChanged = false;
            this.ksPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.ksPanel1_Paint);
            // ultraGroupBox1
            this.ultraGroupBox1.Controls.Add(this.dateEditor);
            this.ultraGroupBox1.Controls.Add(this.optionSet);
            this.ultraGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(293, 62);
            this.ultraGroupBox1.TabIndex = 0;
            // dateEditor
            this.dateEditor.AllowEmpty = false;
            this.dateEditor.AltVisible = false;
            appearance1.ForeColor = System.Drawing.Color.DarkBlue;
            this.dateEditor.DictionaryEnabled = false;
            this.dateEditor.KSControls = null;
            this.dateEditor.LabelControl = null;
            this.dateEditor.Location = new System.Drawing.Point(81, 7);
            this.dateEditor.Name = "dateEditor";
            this.dateEditor.ProfileEnabled = false;
            this.dateEditor.ProfileKey = null;
            this.dateEditor.Schema = null;
            this.dateEditor.Size = new System.Drawing.Size(123, 21);
            this.dateEditor.TabIndex = 1;
            // optionSet
            this.optionSet.BackColor = System.Drawing.Color.Transparent;
            this.optionSet.BackColorInternal = System.Drawing.Color.Transparent;
            this.optionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optionSet.CheckedIndex = 0;
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Дата";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Дата исполнения = Дата окончания периода";
            this.optionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.optionSet.ItemSpacingVertical = 10;
            this.optionSet.Location = new System.Drawing.Point(6, 7);
            this.optionSet.Name = "optionSet";
            this.optionSet.Size = new System.Drawing.Size(281, 49);
            this.optionSet.TabIndex = 0;
            this.optionSet.Text = "Дата";
            this.optionSet.ValueChanged += new System.EventHandler(this.optionSet_ValueChanged_1);
            // ultraButton2
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton2.Location = new System.Drawing.Point(211, 71);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(76, 23);
            this.ultraButton2.TabIndex = 3;
            this.ultraButton2.Text = "Отменить";
            // SaveButton
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(129, 71);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(76, 23);
            this.SaveButton.TabIndex = 2;
            this.SaveButton.Text = "Выбрать";
            // FormDateExecSettings
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 106);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDateExecSettings";
            this.ShowIcon = false;
            this.Text = "Введите дату исполнения договора";
            this.ksPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionSet)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
