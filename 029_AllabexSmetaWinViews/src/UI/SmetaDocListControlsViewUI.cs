/*
 * Adds a panel above the document grid with a date editor and a selection combo, and turns their
 * values into object parameters before raising LoadList. BeforeDraw builds the panel from the
 * tables of the model's relational outcome. REESTR_REST gets a date label and editor when there
 * are more than two tables. Either code gets a combo, filled from table "2", when there are more
 * than one. Combo changes, and date changes through close-up, leave or Enter, rerun the load for
 * the current object code. The date handlers share m_lastDate so an unchanged date does not
 * reload, and all handlers are detached when the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.Collections;
using Allabex.Core.Configuration;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Utils;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Events;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities;

namespace Allabex.Smeta.WinViews.UI
{
	/// <summary>
	/// Реализация реестра документов для обработки управляющих элементов на форме (свзяка с контроллер формы)
	/// </summary>
	public class SmetaDocListControlsViewUI : Core.WinViews.UI.DocumentListView, ISmetaDocListControlsView
	{
		/// <summary>
		/// Filled from outcome table "2": each item's DataValue is the row's link and its text is
		/// txt. It stays null unless BeforeDraw finds more than one table.
		/// </summary>
		private UltraComboEditor m_ultraCombo;

		/// <summary>
		/// Created only for REESTR_REST when the outcome has more than two tables; FireLoadListRest
		/// returns early while it is null.
		/// </summary>
		private KSDateTimeEditor2 m_dateTimeEditor;

		/// <summary>
		/// The date last loaded or seeded; the close-up and leave handlers compare against it so
		/// they fire only on a real change.
		/// </summary>
		private DateTime m_lastDate;

		/// <summary>
		/// Добавление над гридом панели с датой остатков и списком выбора
		/// </summary>
		protected override void BeforeDraw()
		{
			base.BeforeDraw();

			// Контрол грида
			Control l_gridControl = Grid.Parent;

			var l_panel = new KSControlPanel2
			{
				Dock = KSDockStyle.Top,
				Height = 40
			};

			// Docking to the top of the grid's parent places the panel above the grid.
			l_gridControl.Controls.Add(l_panel);

			var l_startHorizontalPoint = 10;

			if (ObjectCode == "REESTR_TASK_PROV")
			{
				l_startHorizontalPoint = 10;
			}

			var l_outcomeSet = ((RelationalOutcome) Model.Outcome).Data;

			if (ObjectCode == "REESTR_REST")
			{
				// Leaves room for the label at x=10 and the 110-wide editor at x=140, which ends
				// at 250, so the combo starts 20 pixels to its right.
				l_startHorizontalPoint = 270;

				if (l_outcomeSet.Tables.Count > 2)
				{

					var l_label = new KSLabel2
					{
						Height = 20,
						Location = new Point(10, 10),
						Text    = "Остатки на дату",
						AutoSize = true

					};

					// дата остатков
					var l_dateRows = ((RelationalOutcome) Model.Outcome).GetRows("3","");

					// Defaults to now when table "3" has no rows; if parsing fails, TryParse
					// leaves DateTime.MinValue, which FireLoadListRest later rejects as earlier
					// than 1800.
					DateTime l_date = DateTime.Now;

					if (l_dateRows.Length > 0)
						DateTime.TryParse(l_dateRows[0]["Date"].ToString(), out l_date);

					// Seeding the last date means a close-up or leave without a change does not
					// start a load.
					m_lastDate = l_date;

					m_dateTimeEditor = new KSDateTimeEditor2
					{
						Width = 110,
						Height = 20,
						Location = new Point(140, 10),
						EditValue = l_date,
						Format = "d"
					};

					l_panel.Controls.Add(l_label);
					l_panel.Controls.Add(m_dateTimeEditor);

					m_dateTimeEditor.Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font;

					m_dateTimeEditor.CloseUp += OnAfterCloseUp;
					m_dateTimeEditor.Leave += OnLeave;
					m_dateTimeEditor.KeyPress += OnKeyPress;

					l_label.Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font;
				}
			}

			if (l_outcomeSet.Tables.Count > 1)
			{
				var l_rows = ((RelationalOutcome) Model.Outcome).GetRows("2", "");
				// CopyToDataTable throws on an empty sequence, so an empty table is used instead
				// and the combo gets no items.
				var l_table = l_rows.Length > 0 ? l_rows.CopyToDataTable() : new DataTable();

				m_ultraCombo = new UltraComboEditor
				{
					Width = 450,
					Height = 20,
					Location = new Point(l_startHorizontalPoint, 10),
					DisplayMember = "TXT",
					DropDownStyle = DropDownStyle.DropDown
				};

				foreach (DataRow l_row in l_table.Rows.Cast<DataRow>())
				{
					// The link value is later cast to int in both Fire methods, so this column
					// must hold integers.
					m_ultraCombo.Items.Add(l_row["link"], l_row["txt"].ToString());
				}

				// Selecting the first item here comes before the ValueChanged handler is attached,
				// so it does not start a load. If the second table has no rows, nothing is selected.
				if (m_ultraCombo.Items.Count > 0)
					m_ultraCombo.SelectedIndex = 0;

				m_ultraCombo.ValueChanged += ultraCombo_ValueChanged;

				l_panel.Controls.Add(m_ultraCombo);

				m_ultraCombo.Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font;
			}

			// Runs after the panel and its controls are added, so they are scaled and given the
			// platform font too.
			FormUtils.ScaleForm(this);
			FormUtils.SetPlatformSpecificFont(this);
		}

		/// <summary>
		/// Метод вызова открытия документа. Переопределяемый.
		/// </summary>
		/// <param name="a_grid">Грид документов</param>
		protected override void OpenDocument(UltraGrid a_grid)
		{
			// For REESTR_TASK_PROV, nothing opens when there is no active row or the active row is
			// not a data row.
			if (ObjectCode == "REESTR_TASK_PROV")
			{
				var l_activeRow = a_grid.ActiveRow;

				if (l_activeRow == null || !l_activeRow.IsDataRow)
					return;
			}

			// The base call receives Grid.UltraGrid, not the a_grid argument.
			base.OpenDocument(Grid.UltraGrid);
		}

		public void FireLoadListRest()
		{
			if (m_ultraCombo == null || m_dateTimeEditor == null)
				return;

			var l_curDate = Convert.ToDateTime(@"01.01.1800");

			if (m_dateTimeEditor.EditValue.ConvertToDateTime() < l_curDate)
				return;

			ValueListItem l_item = m_ultraCombo.SelectedItem;

			if (l_item == null)
				return;

			var l_jo = (int)l_item.DataValue;

			DateTime l_date;

			// The date is parsed again from the editor text; on failure l_date is
			// DateTime.MinValue and the next check stops the load.
			DateTime.TryParse(m_dateTimeEditor.EditValue.ToString(), out l_date);

			if (l_date < l_curDate)
				return;

			var l_stringLabel = l_date.ToString("yyyy.MM.dd");

			var l_tag = l_stringLabel + "," +  l_jo;

			var l_arValues = new string [] { l_stringLabel, l_jo.ToString() };

			var l_ksAdapterClass = new KSAdapterClass(l_tag, l_arValues);

			SerializableStringDictionary l_param = MacroUtils.GetObjectParameters("@dDate,@iJO", l_ksAdapterClass);

			// The parameters are stored on the outcome identifier before LoadList is raised.
			Identifier.ObjectParameters = l_param;

			// The event args carry the current time, not the chosen date; the chosen date travels
			// only in the object parameters.
			ViewEventUtils.Fire(LoadList, this, new LoadListRestEventArgs(DateTime.Now, l_jo));
		}

		public void FireLoadListProvByJo()
		{
			ValueListItem l_item = m_ultraCombo.SelectedItem;

			if (l_item == null)
				return;

			var l_jo = (int)l_item.DataValue;

			var l_model = (IDocumentEditModel)Model;

			// Stays 0 unless there is a third table with a DOC_LINK column and table "3" has a
			// row, whose first DOC_LINK is parsed as int.
			var l_docLink = 0;

			// таблица настроек отчёта
			if (((RelationalOutcome) l_model.Outcome).Data.Tables.Count > 2 &&
			    ((RelationalOutcome) l_model.Outcome).Data.Tables[2].Columns.Contains("DOC_LINK"))
			{
				var l_selectedRows = ((RelationalOutcome) l_model.Outcome).GetRows("3", null);

				if (l_selectedRows.Length != 0)
					l_docLink = int.Parse(l_selectedRows[0]["DOC_LINK"].ToString());
			}

			var l_tag = l_jo + "," + l_docLink;

			var l_arValues = new string [] { l_jo.ToString(), l_docLink.ToString() };

			var l_ksAdapterClass = new KSAdapterClass(l_tag, l_arValues);

			SerializableStringDictionary l_param = MacroUtils.GetObjectParameters("@intLINK_PAR,@DOC_LINK", l_ksAdapterClass);

			Identifier.ObjectParameters = l_param;

			ViewEventUtils.Fire(LoadList, this, new LoadListRestEventArgs(DateTime.Now, l_jo));
		}

		/// <summary>
		/// Событие закрытия редактированния времени.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAfterCloseUp(object sender, EventArgs e)
		{
			// m_lastDate is updated before loading, so a following Leave with the same value does
			// nothing.
			if (m_lastDate != ((KSDateTimeEditor2)sender).EditValue.ConvertToDateTime())
			{
				m_lastDate = ((KSDateTimeEditor2)sender).EditValue.ConvertToDateTime();

				FireLoadListRest();
			}
		}

		/// <summary>
		/// Событие закрытия редактированния времени.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLeave(object sender, EventArgs e)
		{
			// Shares the change check with close-up, so only whichever event first sees a new date
			// reloads.
			if (m_lastDate != ((KSDateTimeEditor2)sender).EditValue.ConvertToDateTime())
			{
				m_lastDate = ((KSDateTimeEditor2)sender).EditValue.ConvertToDateTime();

				FireLoadListRest();
			}
		}

		/// <summary>
		/// Событие закрытия редактирования по ентеру.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// '\r' is the character Enter produces; other keys are ignored.
			if (e.KeyChar != '\r')
				return;

			// Enter goes to the private leave handler, so the date check runs from here as well.
			OnLeave(sender, e);
		}

		private void ultraCombo_ValueChanged(object sender, EventArgs e)
		{
			// REESTR_REST loads by date and combo value; REESTR_TASK_PROV loads by combo value;
			// any other code ignores the change.
			if (ObjectCode == "REESTR_REST")
			{
				FireLoadListRest();
				return;
			}

			if (ObjectCode == "REESTR_TASK_PROV")
			{
				FireLoadListProvByJo();
			}
		}

		protected override void OnFormViewClosed(FormClosedEventArgs e)
		{
			// The date editor's handlers exist only for REESTR_REST, and the editor is null when
			// it was not created.
			if (ObjectCode == "REESTR_REST" &&
			    m_dateTimeEditor != null)
			{
				m_dateTimeEditor.CloseUp -= OnAfterCloseUp;
				m_dateTimeEditor.Leave -= OnLeave;
				m_dateTimeEditor.KeyPress -= OnKeyPress;
			}

			if (m_ultraCombo != null)
			{
				m_ultraCombo.ValueChanged -= ultraCombo_ValueChanged;
			}

			base.OnFormViewClosed(e);
		}

		/// <summary>
		/// Конструктор представления реестра документов
		/// </summary>
		public SmetaDocListControlsViewUI()
		{
		}

		private IContainer components;

		/// <summary>
		/// Освобождение неуправляемых ресурсов.
		/// </summary>
		/// <param name="disposing">true если необходимо освобождение управляемых ресурсов; иначе, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Компонентный дизайнер

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			//
			// SmetaDocListControlsViewUI
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "SmetaDocListControlsViewUI";
			

		}

		#endregion

		/// <summary>
		/// The new modifier hides the base LoadList, so only handlers attached through this type
		/// receive events raised here.
		/// </summary>
		public new event ViewEventHandler<ISmetaDocListControlsView, LoadListRestEventArgs> LoadList;

		/// <summary>
		/// The outcome identifier carries both the object parameters set before a load and the
		/// ObjectCode that selects each branch above.
		/// </summary>
		private DocumentListIdentifier Identifier => Model.OutcomeIdentifier;

		private string ObjectCode => Identifier.ObjectCode;
	}
}
