/*
 * Dialog for choosing how posting dates are set. It offers a date editor bounded below by the
 * document date, a three-way option (explicit date, posting date equals document date, update
 * document numbers only) and a checkbox to fill the document number. The caller reads the choice
 * from the public dateEditor, optionSet and checkEditor fields. Handlers stop the date editor from
 * staying empty and enable it only while the first option is selected.
 */
namespace Allabex.Smeta.WinViews.Forms
{
	using System.Windows.Forms;
	using Allabex.Core.WinViews.Utils;
	using CYMENEX.XtraEditors;
	using System;
	using Allabex.Core.WinViews.KSControls;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;
	using Allabex.Core.WinViews.Controls;

	public class FormProvodSettings : Form
	{
		/// <summary>
		/// Контейнер для элементов на форме.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Document date; the editor's lower bound and the value restored when the editor is
		/// cleared.
		/// </summary>
		private readonly DateTime m_date;
		private UltraGroupBox ultraGroupBox1;
		public KSDateTimeEditor2 dateEditor;
		public UltraOptionSet optionSet;
		public UltraCheckEditor checkEditor;
		private UltraButton ultraButton2;
		private UltraButton SaveButton;
		private KSPanel ksPanel1;

		public FormProvodSettings(DateTime date, DateTime documentDate, string formDateName, string optionSetDateName)
		{
			this.ShowInTaskbar = false;
			this.m_date = documentDate;
			this.AutoScaleMode = AutoScaleMode.None;
			// formDateName and optionSetDateName set the window title and the second option's
			// text; an empty string switches each to a built-in wording.
			this.InitializeComponent(formDateName, optionSetDateName);
			FormUtils.ScaleForm(this);
			FormUtils.SetPlatformSpecificFont(this);

			this.dateEditor.Properties.MinValue = documentDate;
			// The start value is the later of date and documentDate, so it never begins below the
			// editor's minimum.
			this.dateEditor.EditValue = date >= documentDate ? date : documentDate;
			this.optionSet.ValueChanged += this.optionSet_ValueChanged;
			this.dateEditor.EditValueChanged += this.dateEditor_ValueChanged;

		}

		private void dateEditor_ValueChanged(object sender, EventArgs e)
		{
			if (this.dateEditor.EditValue is null ||
				this.dateEditor.EditValue is DBNull)
			{
				// The handler is detached while the fallback value is written, so that assignment
				// does not re-enter it.
				this.dateEditor.EditValueChanged -= this.dateEditor_ValueChanged;
				this.dateEditor.EditValue = this.m_date;
				this.dateEditor.EditValueChanged += this.dateEditor_ValueChanged;
			}
		}

		private void optionSet_ValueChanged(object sender, EventArgs e)
		{
			// Index 0 is the explicit-date option and is checked at start, so the editor begins
			// enabled; picking either other option disables it.
			this.dateEditor.Enabled = this.optionSet.CheckedIndex == 0;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			this.dateEditor.EditValueChanged -= this.dateEditor_ValueChanged;
			this.optionSet.ValueChanged -= this.optionSet_ValueChanged;
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent(string formDateName, string optionSetDateName)
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.dateEditor = new Allabex.Core.WinViews.KSControls.KSDateTimeEditor2();
			this.optionSet = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.checkEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.SaveButton = new Infragistics.Win.Misc.UltraButton();
			this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optionSet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditor)).BeginInit();
			this.ksPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.dateEditor);
			this.ultraGroupBox1.Controls.Add(this.optionSet);
			this.ultraGroupBox1.Location = new System.Drawing.Point(3, 3);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(260, 82);
			this.ultraGroupBox1.TabIndex = 0;
			// 
			// dateEditor
			// 
			this.dateEditor.AllowEmpty = false;
			this.dateEditor.AltVisible = false;
			appearance2.ForeColor = System.Drawing.Color.DarkBlue;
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
			// 
			// optionSet
			// 
			this.optionSet.BackColor = System.Drawing.Color.Transparent;
			this.optionSet.BackColorInternal = System.Drawing.Color.Transparent;
			this.optionSet.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.optionSet.CheckedIndex = 0;
			valueListItem1.DataValue = "Default Item";
			valueListItem1.DisplayText = "Дата";
			valueListItem2.DataValue = "ValueListItem1";
			valueListItem2.DisplayText = (optionSetDateName == "" ? "Дата проводки" : optionSetDateName) + " = Дата документа";
			valueListItem3.DataValue = "ValueListItem2";
			valueListItem3.DisplayText = "Обновить только номера документов";
			this.optionSet.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.optionSet.ItemSpacingVertical = 10;
			this.optionSet.Location = new System.Drawing.Point(6, 7);
			this.optionSet.Name = "optionSet";
			this.optionSet.Size = new System.Drawing.Size(248, 69);
			this.optionSet.TabIndex = 0;
			this.optionSet.Text = "Дата";
			// 
			// checkEditor
			// 
			this.checkEditor.AutoSize = true;
			this.checkEditor.Location = new System.Drawing.Point(9, 91);
			this.checkEditor.Name = "checkEditor";
			this.checkEditor.Size = new System.Drawing.Size(173, 17);
			this.checkEditor.TabIndex = 1;
			this.checkEditor.Text = "Заполнить номер документа";
			// 
			// ultraButton2
			// 
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton2.Location = new System.Drawing.Point(182, 119);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(76, 23);
			this.ultraButton2.TabIndex = 3;
			this.ultraButton2.Text = "Отменить";
			// 
			// SaveButton
			// 
			this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.SaveButton.Location = new System.Drawing.Point(100, 119);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(76, 23);
			this.SaveButton.TabIndex = 2;
			this.SaveButton.Text = "Выбрать";
			// 
			// ksPanel1
			// 
			this.ksPanel1.AutoScroll = false;
			this.ksPanel1.Controls.Add(this.ultraGroupBox1);
			this.ksPanel1.Controls.Add(this.ultraButton2);
			this.ksPanel1.Controls.Add(this.checkEditor);
			this.ksPanel1.Controls.Add(this.SaveButton);
			this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ksPanel1.Location = new System.Drawing.Point(0, 0);
			this.ksPanel1.Name = "ksPanel1";
			this.ksPanel1.Size = new System.Drawing.Size(270, 151);
			this.ksPanel1.TabIndex = 4;
			// 
			// FormProvodSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(270, 151);
			this.Controls.Add(this.ksPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormProvodSettings";
			this.ShowIcon = false;
			this.Text = "Введите " + (formDateName == "" ? "дату проводки" : formDateName);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateEditor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optionSet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditor)).EndInit();
			this.ksPanel1.ResumeLayout(false);
			this.ksPanel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
