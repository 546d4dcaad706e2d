/*
 * Dialog for picking a period as a start year and month and an end year and month, read back
 * through Year, Month, Year2 and Month2 after it closes. The date-taking constructor seeds both
 * rows from one date. It then links the two year editors so the start year's maximum follows the
 * end year and the end year's minimum follows the start year. Months are not linked that way;
 * instead, closing is cancelled when both years match and the start month comes after the end
 * month.
 */
namespace Allabex.Smeta.WinViews.Forms
{
	using System;
	using System.Globalization;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinEditors;
	using Allabex.Core.WinViews.Controls;
	using Allabex.Core.WinViews.Utils;
	using Allabex.Smeta.WinViews.Utils;

	/// <summary>
	/// Форма назначения периода.
	/// </summary>
	public class FormPeriodChange2 : Form
	{
		/// <summary>
		/// Date passed to the seeding constructor; its year is the fallback for Year and Year2 when
		/// an editor holds no int. With the parameterless constructor it stays default(DateTime),
		/// whose year is 1.
		/// </summary>
		private readonly DateTime m_date;
		private System.ComponentModel.IContainer components;
		private UltraButton ultraButton2;
		private UltraButton SaveButton;
		private UltraNumericEditor ultraNumericEditor1;
		private UltraComboEditor ultraComboEditor1;
		private KSPanel ksPanel1;
		private UltraLabel ultraLabel1;
		private UltraNumericEditor ultraNumericEditor2;
		private UltraComboEditor ultraComboEditor2;
		private UltraLabel ultraLabel2;

		/// <summary>
		/// Возвращает выбранный год.
		/// </summary>
		public int Year
		{
			get
			{
				// A cleared or non-integer editor value falls back to the seed year rather than
				// failing on the cast below.
				if (!(this.ultraNumericEditor1.Value is int))
				{
					return this.m_date.Year;
				}

				return (int)this.ultraNumericEditor1.Value;
			}
		}

		/// <summary>
		/// Возвращает выбранный месяц.
		/// </summary>
		public int Month
		{
			get
			{
				// Combo items are added in calendar order, so index 0 maps to month 1 and index 11
				// to month 12; with no selection (index -1) this returns 0.
				return this.ultraComboEditor1.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// Возвращает выбранный год.
		/// </summary>
		public int Year2
		{
			get
			{
				if (!(this.ultraNumericEditor2.Value is int))
				{
					return this.m_date.Year;
				}

				return (int)this.ultraNumericEditor2.Value;
			}
		}

		/// <summary>
		/// Возвращает выбранный месяц.
		/// </summary>
		public int Month2
		{
			get
			{
				return this.ultraComboEditor2.SelectedIndex + 1;
			}
		}

		/// <summary>
		/// Создает экземпляр класса FormPeriodChange.
		/// </summary>
		public FormPeriodChange2()
		{
			this.ShowInTaskbar = false;
			this.AutoScaleMode = AutoScaleMode.None;
			this.InitializeComponent();

			// MonthNames is zero-based and has 13 entries, so only the first twelve are taken;
			// each item stores the month number as its value and the localized name as its text.
			for (int i = 1; i <= 12; i++)
			{
				var value = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[i - 1];
				this.ultraComboEditor1.Items.Add(i, value);
				this.ultraComboEditor2.Items.Add(i, value);
			}

			// Both year editors get the same wide range here; the seeding constructor then narrows
			// it so neither year can cross the other.
			this.ultraNumericEditor1.MinValue = this.ultraNumericEditor2.MinValue = 1970;
			this.ultraNumericEditor1.MaxValue = this.ultraNumericEditor2.MaxValue = 2900;
			FormUtils.ScaleForm(this);
			FormUtils.SetPlatformSpecificFont(this);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only the same-year case is checked because the linked year limits keep the start
			// year at or below the end year; object.Equals compares the boxed ints by value.
			// Example: equal years, start month index 5 and end index 2 gives 5 > 2, so the error
			// is shown at the start month combo and the close is cancelled. The check does not
			// look at DialogResult.
			if (object.Equals(this.ultraNumericEditor1.Value, this.ultraNumericEditor2.Value) &&
				this.ultraComboEditor1.SelectedIndex > this.ultraComboEditor2.SelectedIndex)
			{
				ControlUtils.ShowError(this.ultraComboEditor1,
									   "Дата начала не может быть больше даты окончания");
				e.Cancel = true;
			}

			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Detaches the year-linking handlers; after the parameterless constructor they were
			// never attached, and removing them is then a no-op.
			this.ultraNumericEditor1.ValueChanged -= this.ultraNumericEditor1_ValueChanged;
			this.ultraNumericEditor2.ValueChanged -= this.ultraNumericEditor2_ValueChanged;
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Создает экземпляр класса FormPeriodChange со значениями по умолчанию.
		/// </summary>
		/// <param name="date">Значение по умолчанию.</param>
		public FormPeriodChange2(DateTime date) : this()
		{
			this.m_date = date;
			var year = date.Year;
			var month = date.Month;
			// Both years begin at the seed year, and the next line makes that year the start
			// maximum and the end minimum, so the start cannot go later and the end cannot go
			// earlier until the other editor moves.
			this.ultraNumericEditor1.Value = this.ultraNumericEditor2.Value = year;
			this.ultraNumericEditor1.MaxValue = this.ultraNumericEditor2.MinValue = year;
			this.ultraComboEditor1.SelectedIndex = this.ultraComboEditor2.SelectedIndex = month - 1;
			// Handlers are attached only after the initial values are set, so the seeding above
			// does not run the limit updates.
			this.ultraNumericEditor1.ValueChanged += this.ultraNumericEditor1_ValueChanged;
			this.ultraNumericEditor2.ValueChanged += ultraNumericEditor2_ValueChanged;
		}

		private void ultraNumericEditor2_ValueChanged(object sender, EventArgs e)
		{
			// Each new end year becomes the start year's maximum; a non-int value leaves the
			// previous limit in place.
			if (this.ultraNumericEditor2.Value is int)
			{
				this.ultraNumericEditor1.MaxValue = this.ultraNumericEditor2.Value;
			}
		}

		private void ultraNumericEditor1_ValueChanged(object sender, EventArgs e)
		{
			// Each new start year becomes the end year's minimum; a non-int value leaves the
			// previous limit in place.
			if (this.ultraNumericEditor1.Value is int)
			{
				this.ultraNumericEditor2.MinValue = this.ultraNumericEditor1.Value;
			}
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
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
			this.SaveButton = new Infragistics.Win.Misc.UltraButton();
			this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraComboEditor1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
			this.ultraNumericEditor2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraComboEditor2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).BeginInit();
			this.ksPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraButton2
			// 
			this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButton2.Location = new System.Drawing.Point(180, 66);
			this.ultraButton2.Name = "ultraButton2";
			this.ultraButton2.Size = new System.Drawing.Size(76, 23);
			this.ultraButton2.TabIndex = 5;
			this.ultraButton2.Text = "Отменить";
			// 
			// SaveButton
			// 
			this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.SaveButton.Location = new System.Drawing.Point(98, 66);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(76, 23);
			this.SaveButton.TabIndex = 4;
			this.SaveButton.Text = "Выбрать";
			// 
			// ultraNumericEditor1
			// 
			this.ultraNumericEditor1.Location = new System.Drawing.Point(49, 12);
			this.ultraNumericEditor1.Name = "ultraNumericEditor1";
			this.ultraNumericEditor1.PromptChar = ' ';
			this.ultraNumericEditor1.Size = new System.Drawing.Size(77, 21);
			this.ultraNumericEditor1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.ultraNumericEditor1.TabIndex = 6;
			// 
			// ultraComboEditor1
			// 
			this.ultraComboEditor1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.ultraComboEditor1.Location = new System.Drawing.Point(132, 12);
			this.ultraComboEditor1.Name = "ultraComboEditor1";
			this.ultraComboEditor1.Size = new System.Drawing.Size(124, 21);
			this.ultraComboEditor1.TabIndex = 7;
			// 
			// ksPanel1
			// 
			this.ksPanel1.AutoScroll = false;
			this.ksPanel1.Controls.Add(this.ultraLabel2);
			this.ksPanel1.Controls.Add(this.ultraLabel1);
			this.ksPanel1.Controls.Add(this.ultraNumericEditor2);
			this.ksPanel1.Controls.Add(this.ultraComboEditor2);
			this.ksPanel1.Controls.Add(this.ultraNumericEditor1);
			this.ksPanel1.Controls.Add(this.ultraComboEditor1);
			this.ksPanel1.Controls.Add(this.SaveButton);
			this.ksPanel1.Controls.Add(this.ultraButton2);
			this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ksPanel1.Location = new System.Drawing.Point(0, 0);
			this.ksPanel1.Name = "ksPanel1";
			this.ksPanel1.Size = new System.Drawing.Size(272, 105);
			this.ksPanel1.TabIndex = 8;
			// 
			// ultraNumericEditor2
			// 
			this.ultraNumericEditor2.Location = new System.Drawing.Point(49, 39);
			this.ultraNumericEditor2.Name = "ultraNumericEditor2";
			this.ultraNumericEditor2.PromptChar = ' ';
			this.ultraNumericEditor2.Size = new System.Drawing.Size(77, 21);
			this.ultraNumericEditor2.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
			this.ultraNumericEditor2.TabIndex = 8;
			// 
			// ultraComboEditor2
			// 
			this.ultraComboEditor2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.ultraComboEditor2.Location = new System.Drawing.Point(132, 39);
			this.ultraComboEditor2.Name = "ultraComboEditor2";
			this.ultraComboEditor2.Size = new System.Drawing.Size(124, 21);
			this.ultraComboEditor2.TabIndex = 9;
			// 
			// ultraLabel1
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel1.Appearance = appearance3;
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Location = new System.Drawing.Point(12, 16);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(10, 14);
			this.ultraLabel1.TabIndex = 10;
			this.ultraLabel1.Text = "с";
			// 
			// ultraLabel2
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			this.ultraLabel2.Appearance = appearance4;
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(12, 43);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(17, 14);
			this.ultraLabel2.TabIndex = 11;
			this.ultraLabel2.Text = "по";
			// 
			// FormPeriodChange2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(272, 105);
			this.Controls.Add(this.ksPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormPeriodChange2";
			this.Text = "Выберите период";
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor1)).EndInit();
			this.ksPanel1.ResumeLayout(false);
			this.ksPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraComboEditor2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
