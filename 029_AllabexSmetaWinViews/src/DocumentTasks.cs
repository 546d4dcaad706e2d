/*
 * Supplies the handlers for named document, dictionary and macro tasks, each public method
 * carrying a Task attribute with its task name. The document-list tasks (change date, change
 * period, contract execution, posting or approval, record merging) share one pattern. They read
 * the links of the checked rows from the list model and question the user through dialogs. They
 * then pack the answers into a SerializableStringDictionary of @-named parameters and pass it,
 * with a mode string, to the presenter's ServiceModuleAsync. The macro tasks read X_-prefixed
 * arguments from a MacroSequence, adjust controls, grids or filters on the current view, and call
 * InvokeStepComplete so the sequence can go on; some failures call InvokeTaskComplete(true)
 * instead. The only instance state is the model depot, which the save tasks use.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Allabex.Core;
using Allabex.Core.Collections;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.BusinessPeriodModel;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.DomainModels.Utils;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.DomainObjects.Printing;
using Allabex.Core.DomainObjects.Printing.ExcelPrinter;
using Allabex.Core.DomainObjects.Printing.ExcelPrinting;
using Allabex.Core.Multithreading;
using Allabex.Core.Utils;
using Allabex.Core.Utils.ProcessingContext;
using Allabex.Core.Utils.SQLSchema;
using Allabex.Core.Utils.UE.Progress;
using Allabex.Core.Utils.WinControls;
using Allabex.Core.ViewBinder;
using Allabex.Core.Views;
using Allabex.Core.Views.Abstract.ViewContext;
using Allabex.Core.Views.Multithreading;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.DbAdmin.Views;
using Allabex.Mapi;
using Allabex.Smeta.DomainModels;
using Allabex.Smeta.DomainModels.Documents;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Smeta.Utils.Estimate;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.UI.DomainControllers;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.Utils;
using Allabex.TasksProvider.Attributes;
using Allabex.TasksProvider.Interfaces;
using Allabex.Utilities;
using Allabex.WorkScheduler.Menu;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Allabex.Smeta.WinViews
{
    #region DocumentTasks

    /// <summary>
    /// Формирования задачи
    /// </summary>
    public class DocumentTasks : IHaveTasks
	{
		#region Fields

		/// <summary>
		/// Хранилище моделей
		/// </summary>
		private readonly IModelDepot m_modelDepot;
		#endregion

		#region .ctor

		/// <summary>
		/// .Конструктор
		/// </summary>
		/// <param name="modelDepot">Хранилище моделей</param>
		public DocumentTasks(IModelDepot modelDepot)
		{
			// Kept for the instance tasks MenuTrebSave and MenuTrebSaveClose, which pass it to
			// MenuTrebSave.Execute; the static tasks do not use it.
			m_modelDepot = modelDepot;
		}
		#endregion

		#region Static methods

		#region Methods

		#region Document.ChangeDate

		/// <summary>
		/// Сменить дату
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="view">Вид</param>
		/// <param name="presenter">Презентер списка документов</param>
		[Task("Smeta.Document.ChangeDate")]
		public static async Task ChangeDateAsync(IDocumentListModel model, IDocumentView view, IDocumentListPresenter presenter)
		{
			// GetCheckedLinks turns the list's checked documents into their link strings; these
			// become ServiceModuleIdentifier.Links, so the server operation covers all checked
			// documents in one call.
			List<string> listLinks = DocumentLink.GetCheckedLinks(model.GetCheckedDocuments());
			// The task does nothing when no document is checked or the list has no object code,
			// because the service call needs both to address the documents.
			if (listLinks == null || listLinks.Count == 0 || string.IsNullOrEmpty(model.ObjectCode))
			{
				return;
			}
			// The dialog opens on the current business-period date and is disposed by the using
			// block once it closes.
			using (FormDateChange form = new FormDateChange(BusinessPeriod.CurrentDate)
			{
				StartPosition = FormStartPosition.CenterParent
			})
			{
				// The view is the dialog's owner only when it is a Form; otherwise the cast yields
				// null and the dialog is shown without an explicit owner.
				if (form.ShowDialog(view as Form) == DialogResult.OK)
				{
					// The date is sent only when the editor really holds a DateTime, so pressing
					// OK with a cleared editor changes nothing.
					if (form.dateEditor.EditValue is DateTime)
					{
						SerializableStringDictionary objectParameters = new SerializableStringDictionary();
						objectParameters.Add("@DATE", (DateTime)form.dateEditor.EditValue);
						// CHANGE_DATE is sent with Refresh true, while the two period changes
						// below pass false.
						await presenter.ServiceModuleAsync(model, view,
							new ServiceModuleIdentifier
							{
								ObjectCode = model.ObjectCode,
								Links = listLinks,
								Mode = "CHANGE_DATE",
								Refresh = true,
								ObjectParameters = objectParameters
							});
					}
				}
			}
		}
		#endregion

		#region Document.ChangePeriod

		/// <summary>
		/// Сменить расчетный период
		/// </summary>
		/// <param name="model">Модель документа</param>
		/// <param name="view">вид</param>
		/// <param name="presenter">Презентер списка документов</param>
		[Task("Smeta.Document.ChangePeriod")]
		public static async Task ChangePeriodAsync(IDocumentListModel model, IDocumentView view, IDocumentListPresenter presenter)
		{
			List<string> listLinks = DocumentLink.GetCheckedLinks(model.GetCheckedDocuments());
			if (listLinks == null || listLinks.Count == 0 || string.IsNullOrEmpty(model.ObjectCode))
			{
				return;
			}
			using (FormPeriodChange form = new FormPeriodChange(BusinessPeriod.CurrentDate)
			{
				StartPosition = FormStartPosition.CenterParent
			})
			{
				if (form.ShowDialog(view as Form) == DialogResult.OK)
				{
					SerializableStringDictionary objectParameters = new SerializableStringDictionary();
					// Year and month go as separate @YEAR and @MONTH parameters, taken from the
					// dialog's properties.
					objectParameters.Add("@YEAR", form.Year);
					objectParameters.Add("@MONTH", form.Month);
					await presenter.ServiceModuleAsync(model, view,
						new ServiceModuleIdentifier
						{
							ObjectCode = model.ObjectCode,
							Links = listLinks,
							Mode = "CHANGE_PERIOD",
							Refresh = false,
							ObjectParameters = objectParameters
						});
				}
			}
		}
		#endregion


		#region Document.ChangePeriod2

		/// <summary>
		/// Сменить расчетный период2
		/// </summary>
		/// <param name="model">Модель документа</param>
		/// <param name="view">вид</param>
		/// <param name="presenter">Презентер списка документов</param>
		[Task("Smeta.Document.ChangePeriod2")]
		public static async Task ChangePeriod2Async(IDocumentListModel model, IDocumentView view, IDocumentListPresenter presenter)
		{
			List<string> listLinks = DocumentLink.GetCheckedLinks(model.GetCheckedDocuments());
			if (listLinks == null || listLinks.Count == 0 || string.IsNullOrEmpty(model.ObjectCode))
			{
				return;
			}
			// This follows the same flow as ChangePeriodAsync, but the dialog yields two periods:
			// the second is sent as @YEAR2 and @MONTH2, and the mode is CHANGE_PERIOD2.
			using (FormPeriodChange2 form = new FormPeriodChange2(BusinessPeriod.CurrentDate)
			{
				StartPosition = FormStartPosition.CenterParent
			})
			{
				if (form.ShowDialog(view as Form) == DialogResult.OK)
				{
					SerializableStringDictionary objectParameters = new SerializableStringDictionary();
					objectParameters.Add("@YEAR", form.Year);
					objectParameters.Add("@MONTH", form.Month);
					objectParameters.Add("@YEAR2", form.Year2);
					objectParameters.Add("@MONTH2", form.Month2);
					await presenter.ServiceModuleAsync(model, view,
						new ServiceModuleIdentifier
						{
							ObjectCode = model.ObjectCode,
							Links = listLinks,
							Mode = "CHANGE_PERIOD2",
							Refresh = false,
							ObjectParameters = objectParameters
						});
				}
			}
		}
		#endregion

		#region Document.DateExecDogovor

		/// <summary>
		/// Поставить дату исполнения договора
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="view">Документ</param>
		/// <param name="presenter"></param>
		[Task("Smeta.Document.DateExecDogovor")]
		public static async Task DateExecDogovorAsync(IDocumentListModel model, IDocumentListView view, IDocumentListPresenter presenter)
		{
			// Unlike the date and period tasks, this one requires a list view and stops without
			// one.
			if (view == null)
			{
				return;
			}
			List<string> listLinks = DocumentLink.GetCheckedLinks(model.GetCheckedDocuments());
			if (listLinks == null || listLinks.Count == 0 || string.IsNullOrEmpty(model.ObjectCode))
			{
				return;
			}
			string confirmMessage;
			DateTime maxDate;
			// With a single checked contract, the confirmation names it and the upper date comes
			// from its own row. With several, the confirmation shows their count and the latest
			// end date among them is used.
			if (listLinks.Count == 1)
			{
				// The row is found by the close-code column equal to the link; for example, with
				// close code LINK and link 42 the filter is LINK=42.
				DataRow contractRow = model.Outcome.GetFirstRow("1", string.Format("{0}={1}", model.DocumentSettings.CloseCode, listLinks[0]));
				// A missing row, or a DATE_EXEC column that already holds a value, is reported as
				// an executed contract and ends the task.
				if (contractRow == null || (contractRow.Table.Columns.IndexOf("DATE_EXEC") > 0 && !contractRow["DATE_EXEC"].IsDBNull()))
				{
					ChooseBox.Show("Договор уже исполнен", "Внимание", ChooseBoxButtons.OK, ChooseIcons.Warning);
					return;
				}
				confirmMessage = string.Format("Поставить дату исполнения договора №{0} от {1}?",
					contractRow["NUMBER"], ((DateTime)contractRow["DATE"]).ToShortDateString());
				// An empty DATE_END falls back to today, so maxDate always has a value for the
				// settings form.
				maxDate = contractRow["DATE_END"].IsNullOrDBNullOrEmpty() ? DateTime.Today : (DateTime)contractRow["DATE_END"];
			}
			else
			{
				confirmMessage = string.Format("Поставить дату исполнения договора ({0})?", listLinks.Count);
				// The IN filter lists the links comma-separated, and Max takes the latest end
				// date, counting each empty one as today. With end dates D1 < D2 and one empty,
				// the result is whichever is later of D2 and today.
				maxDate = model.Outcome.GetRows("1", string.Format("{0} IN ({1})",
                    model.DocumentSettings.CloseCode, listLinks.ToString(',')))
                    .Max(r => r["DATE_END"].IsNullOrDBNullOrEmpty() ? DateTime.Today : (DateTime)r["DATE_END"]);
			}
			// Cancelling the confirmation leaves the data untouched.
			if (ChooseBox.Show(confirmMessage, "Внимание", ChooseBoxButtons.OKCancel, ChooseIcons.Question) != ChooseBoxDialogResult.OK)
			{
				return;
			}
			// The form's choices are copied out before the form is disposed; if the array is still
			// null afterwards, the user cancelled.
			object[] resultValues = null;
			using (FormDateExecSettings form = new FormDateExecSettings(BusinessPeriod.CurrentDate, maxDate)
			{
				StartPosition = FormStartPosition.CenterParent
			})
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					resultValues = new object[] { form.optionSet.CheckedIndex, form.dateEditor.EditValue };
				}
			}
			if (resultValues == null)
			{
				return;
			}
			// Option 0 takes the date typed in the form, option 1 the end date computed above, and
			// any other option today's date. The raw option index is also sent as @MODE.
			int mode = (int)resultValues[0];
			DateTime date;
			switch (mode)
			{
				case 0:
					date = (DateTime)resultValues[1];
					break;
				case 1:
					date = maxDate;
					break;
				default:
					date = DateTime.Today;
					break;
			}
			SerializableStringDictionary objectParameters = new SerializableStringDictionary();
			objectParameters.Add("@dDATE_EXEC", date);
			objectParameters.Add("@MODE", mode);
			// DOGOVOR_DATE_EXEC applies @dDATE_EXEC to every checked link and asks for a refresh.
			await presenter.ServiceModuleAsync(model, view,
				 new ServiceModuleIdentifier
				 {
					 ObjectCode = model.ObjectCode,
					 Links = listLinks,
					 Mode = "DOGOVOR_DATE_EXEC",
					 Refresh = true,
					 ObjectParameters = objectParameters
				 });
		}
		#endregion

		#region Document.Prov

		/// <summary>
		/// Провести / Утвердить
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="view">Документ</param>
		/// <param name="presenter"></param>
		/// <param name="macro">Макрос выполнения</param>
		[Task("Smeta.Document.Prov")]
		public static async Task ProvodDocumentAsync(IDocumentListModel model, IDocumentListView view, IDocumentPresenter presenter, MacroSequence macro)
		{
			if (view == null)
			{
				return;
			}
			// Each exit below calls macro.InvokeStepComplete, so the running macro sequence
			// continues even when nothing is posted.
			List<string> listLinks = DocumentLink.GetCheckedLinks(model.GetCheckedDocuments());
			if (listLinks == null || listLinks.Count == 0 || string.IsNullOrEmpty(model.ObjectCode))
			{
				macro.InvokeStepComplete();
				return;
			}
			string confirmMessage;
			DateTime maxDate;
			string alreadyProvMsg = "Документ уже проведен";
			string dateField = "DATE_PROV";
			string yesButtonText = "Провести";
			string dateFieldPritntName = "дату проводки";
			string dateFieldDisplayName = "Дата проводки";
			// The texts and the checked field default to posting (DATE_PROV). When the list's
			// first table has a DATE_APPROV column, the same flow becomes approval and checks
			// DATE_APPROV instead.
			if (model.Outcome.Data.Tables[0].Columns.IndexOf("DATE_APPROV") >= 0)
			{
				alreadyProvMsg = "Документ уже утвержден";
				dateField = "DATE_APPROV";
				yesButtonText = "Утвердить";
				dateFieldPritntName = "дату утверждения";
				dateFieldDisplayName = "Дата утверждения";
			}
			if (listLinks.Count == 1)
			{
				DataRow docRow = model.Outcome.GetFirstRow("1",
					string.Format("{0}={1}", model.DocumentSettings.CloseCode, listLinks[0]));
				// A missing row, or a date field that is already filled, counts as already posted
				// or approved.
				if (docRow == null || (docRow.Table.Columns.IndexOf(dateField) > 0 && !docRow[dateField].IsDBNull()))
				{
					ChooseBox.Show(alreadyProvMsg, "Внимание", ChooseBoxButtons.OK, ChooseIcons.Warning);
					macro.InvokeStepComplete();
					return;
				}
				confirmMessage = string.Format(yesButtonText + " документ №{0} от {1}?",
                    docRow["NUMBER"], ((DateTime)docRow["DATE"]).ToShortDateString());
				// For one document the default date is its own DATE; for several it is the latest
				// DATE among them, and each row's DATE must hold a date for the cast.
				maxDate = (DateTime)docRow["DATE"];
			}
			else
			{
				confirmMessage = string.Format(yesButtonText + " документы ({0})?", listLinks.Count);
				maxDate = model.Outcome.GetRows("1", string.Format("{0} IN ({1})",
                    model.DocumentSettings.CloseCode, listLinks.ToString(',')))
                    .Max(r => (DateTime)r["DATE"]);
			}
			if (ChooseBox.Show(confirmMessage, "Внимание", ChooseBoxButtons.OKCancel, ChooseIcons.Question) != ChooseBoxDialogResult.OK)
			{
				macro.InvokeStepComplete();
				return;
			}
			object[] resultValues = null;
			// The form receives the printable and display names of the date field, so its texts
			// match posting or approval.
			using (FormProvodSettings form = new FormProvodSettings(BusinessPeriod.CurrentDate, maxDate, dateFieldPritntName, dateFieldDisplayName)
			{
				StartPosition = FormStartPosition.CenterParent
			})
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					// Three values are captured: the checkbox state, the selected option index and
					// the typed date.
					resultValues = new object[] { form.checkEditor.Checked, form.optionSet.CheckedIndex, form.dateEditor.EditValue };
				}
			}
			if (resultValues == null)
			{
				// Closing the settings form with Cancel completes the macro step, like the earlier
				// exits.
				macro.InvokeStepComplete();
				return;
			}
			bool numeric = (bool)resultValues[0];
			int mode = (int)resultValues[1];
			DateTime date;
			// Options map to dates as in DateExecDogovorAsync: 0 is the typed date, 1 is maxDate,
			// and anything else is today.
			switch (mode)
			{
				case 0:
					date = (DateTime)resultValues[2];
					break;
				case 1:
					date = maxDate;
					break;
				default:
					date = DateTime.Today;
					break;
			}
			// @CHECKED carries the checkbox as 1 or 0, and @MODE is the option index plus one, so
			// index 0 is sent as 1 and index 2 as 3.
			SerializableStringDictionary objectParameters = new SerializableStringDictionary();
			objectParameters.Add("@DATE", date);
			objectParameters.Add("@CHECKED", numeric ? 1 : 0);
			objectParameters.Add("@MODE", mode + 1);
			// The macro is handed to ServiceModuleAsync, and on this path the method does not
			// complete the step itself.
			await presenter.ServiceModuleAsync(model, view,
				new ServiceModuleIdentifier
				{
					ObjectCode = model.ObjectCode,
					Links = listLinks,
					Mode = "COMMIT",
					Refresh = true,
					ObjectParameters = objectParameters
				}, macro);
		}
		#endregion

		#region Document.ActivateCell

		/// <summary>
		/// Активировать ячейку гриды
		/// </summary>
		/// <param name="macro">Макрос выполнения</param>
		[Task("Smeta.Document.ActivateCell")]
		public static void ActivateGridCell(MacroSequence macro)
		{
			// Five arguments are needed. Object code and link find the open edit form, X_DSNUM the
			// grid, X_LINKROW the record and X_COLUMN the cell; if any is empty, the step just
			// completes.
			string objectCode = macro.TryGetStringArgument("X_OBJCODE");
			string documentLink = macro.TryGetStringArgument("X_LINK");
			string dataSourceAlias = macro.TryGetStringArgument("X_DSNUM");
			string sourceRecordLink = macro.TryGetStringArgument("X_LINKROW");
			string column = macro.TryGetStringArgument("X_COLUMN");
			if (string.IsNullOrEmpty(objectCode)
				|| string.IsNullOrEmpty(documentLink)
				|| string.IsNullOrEmpty(dataSourceAlias)
				|| string.IsNullOrEmpty(sourceRecordLink)
				|| string.IsNullOrEmpty(column))
			{
				macro.InvokeStepComplete();
				return;
			}
			// The model key is searched among SmetaDocumentEditModel keys in EDIT mode whose
			// identifier matches both the object code and the document link.
			IModelKey modelKey = ModelSeeker.FindModelKey(typeof(SmetaDocumentEditModel),
				k => ((DocumentEditIdentifier)k.OutcomeID).ObjectCode == objectCode
				&& ((DocumentEditIdentifier)k.OutcomeID).Link == documentLink, "EDIT");
			if (modelKey != null)
			{
				IDocumentEditModel model = macro.ModelDepot.Get(modelKey) as IDocumentEditModel;
				if (model != null)
				{
					IDocumentEditView view = macro.GetView() as IDocumentEditView;
					if (view != null)
					{
						string gridCode = view.GetGridCodeByAlias(dataSourceAlias);
						if (!string.IsNullOrEmpty(gridCode))
						{
							KSCtrlGrid2 gridCtrl = view.GetControlByCode(gridCode) as KSCtrlGrid2;
							if (gridCtrl != null)
							{
								//всплыть форму
								macro.GetViewContext().BringToForeground();

								gridCtrl.SetFocus();

								string tableName = model.Outcome.GetTableName(dataSourceAlias);
								// The record is found by its link value in the data-source table,
								// and its position in that table is used as the grid's list index.
								// For example, the record at table index 3 activates the grid row
								// with ListIndex 3.
								DataRow[] sourceRow = model.Outcome.Data.Tables[tableName].Select("link=" + sourceRecordLink);
								if (sourceRow.Length != 0)
								{
									int rowIndex = sourceRow[0].Table.Rows.IndexOf(sourceRow[0]);
									// The index is used only when the grid has more rows than its
									// value, so index 3 needs at least four grid rows.
									if (rowIndex >= 0 && gridCtrl.UltraGrid.Rows.Count > rowIndex)
									{
										gridCtrl.UltraGrid.ActiveRow = gridCtrl.UltraGrid.Rows.GetRowWithListIndex(rowIndex);
										// The cell is chosen by column key, ignoring case; when no
										// key matches, FirstOrDefault sets ActiveCell to null.
										gridCtrl.UltraGrid.ActiveCell = gridCtrl.UltraGrid.ActiveRow.Cells.OfType<UltraGridCell>()
											.FirstOrDefault(c => c.Column.Key.Equals(column, StringComparison.OrdinalIgnoreCase));
									}
								}
							}
						}
					}
				}
			}
			// The step completes whether or not a cell was found.
			macro.InvokeStepComplete();
		}
		#endregion

		#region Document.SetGridMaxValue

		/// <summary>
		/// Установить списки для грида
		/// </summary>
		/// <param name="macro">Макрос выполнения</param>
		[Task("Smeta.Document.SetGridMaxValue")]
		public static void GridMaxValue(MacroSequence macro)
		{
			// X_CTRLIDS and X_MAXVALUES are parallel comma lists: the n-th editable column takes
			// its limit from the n-th column. With QTY,SUM and QTY_MAX,SUM_MAX, a row's QTY cell
			// is capped by the QTY_MAX value of that same row.
			string ctrlIDs = macro.TryGetStringArgument("X_CTRLIDS");
			string maxValues = macro.TryGetStringArgument("X_MAXVALUES");
			if (string.IsNullOrEmpty(ctrlIDs) || string.IsNullOrEmpty(maxValues))
			{
				macro.InvokeStepComplete();
				return;
			}
			// Lists of unequal length are skipped, since the columns could not be paired by
			// position.
			if (ctrlIDs.Split(',').Length != maxValues.Split(',').Length)
			{
				macro.InvokeStepComplete();
				return;
			}
			string[] ctrls = ctrlIDs.Split(',');
			string[] values = maxValues.Split(',');
			// An edit form locates its grid through X_DSNUM; any other view is tried as a
			// dictionary view with its own grid.
			IDocumentEditView docView = macro.GetView() as IDocumentEditView;
			if (docView != null)
			{
				string gridIdentifier = macro.TryGetStringArgument("X_DSNUM");
				if (string.IsNullOrEmpty(gridIdentifier))
                {
					macro.InvokeStepComplete();
					return;
				}
				string gridCode = docView.GetGridCodeByAlias(gridIdentifier);
				if (!string.IsNullOrEmpty(gridCode))
				{
					SetGrid(docView.GetControlByCode(gridCode) as KSCtrlGrid2, ctrls, values);
				}
			}
			else
			{
				DictionaryView dicView = macro.GetView() as DictionaryView;
				if (dicView != null)
				{
					SetGrid((dicView as BaseDictionaryView).KSCtrlGrid, ctrls, values);
				}
			}
			macro.InvokeStepComplete();
		}

		/// <summary>
		/// Установить списки для грида
		/// </summary>
		/// <param name="grid">Грид</param>
		/// <param name="ctrlIDs">Коды колонок</param>
		/// <param name="maxValues">Максимальные значения</param>
		private static void SetGrid(KSCtrlGrid2 grid, string[] ctrlIDs, string[] maxValues)
		{
			// Every named column, the limit columns included, must exist in the first band; a
			// single unknown name leaves the grid unchanged.
			if (grid != null && ctrlIDs.All(c => grid.UltraGrid.DisplayLayout.Bands[0].Columns.Exists(c))
                && maxValues.All(c => grid.UltraGrid.DisplayLayout.Bands[0].Columns.Exists(c)))
			{
				// Group-by rows are skipped, and only data rows receive editors, each row getting
				// its own.
				foreach (UltraGridRow row in grid.UltraGrid.Rows.GetAllNonGroupByRows())
				{
					if(row.IsDataRow)
					{
						int i = 0;
						foreach (string ctrlID in ctrlIDs)
						{
							// i steps through maxValues in step with ctrlIDs, pairing the two
							// lists by position.
							object maxValue = row.GetCellValue(maxValues[i++]);
							// A separate editor per cell lets each row carry its own maximum;
							// decimal columns get a decimal editor, all other types an integer
							// one.
							row.Cells[ctrlID].EditorComponent = SetControlToNumeric(maxValue,
								row.Cells[ctrlID].Column.DataType == typeof(decimal));
						}
					}
				}
			}
		}

		/// <summary>
		/// Установить контрол в НЧЕ
		/// </summary>
		/// <param name="maxValue">Максимальное значение поля</param>
		/// <returns>НЧЕ</returns>
		private static Component SetControlToNumeric(object maxValue, bool isDecimal)
		{
			// MaxValue is the raw value of the limit cell; PromptChar is a space, so empty
			// positions show as blanks.
			UltraNumericEditor editor = new UltraNumericEditor
			{
				MaxValue = maxValue
			};
			editor.NumericType = isDecimal ? NumericType.Decimal : NumericType.Integer;
			editor.PromptChar = ' ';
			return editor;
		}
		#endregion

		#region Dictionary.MergeRecords

		/// <summary>
		/// Объединение записей для извещения
		/// </summary>
		/// <param name="model">Модель списка документов</param>
		/// <param name="view">Представление списка документов</param>
		/// <param name="presenter">Презентер списка документов</param>
		[Task("Smeta.Dictionary.MergeRecords")]
		public static async Task MergeRecordsAsync(IDocumentListModel model, IDocumentView view, IDocumentListPresenter presenter)
		{
			// A null link list ends silently; fewer than two checked records gives a warning,
			// since a merge needs at least two.
			List<string> checkedLinks = DocumentLink.GetCheckedLinks(model.CheckedLinks);
			if (checkedLinks == null)
			{
				return;
			}
			if (checkedLinks.Count < 2)
			{
				ChooseBox.Show("Для слияния записей необходимо отметить не менее двух записей", "Внимание!", ChooseIcons.Warning);
				return;
			}
			string closeCode = model.CloseCode;
			DocumentListSchemaOutcome schema = model.DocumentSchema;
			string objectCode = model.ObjectCode;
			// The list data is copied, so the filter set for the merge dialog does not change the
			// list's own view.
			DataTable originalTable = model.Outcome.ToDataTable();
			DataTable table = originalTable.Copy();
			// The current filter is kept and the checked links are appended; with filter HIDDEN=0,
			// close code LINK and links 5 and 7, the result is HIDDEN=0 AND LINK IN (5,7).
			table.DefaultView.RowFilter = (string.IsNullOrEmpty(originalTable.DefaultView.RowFilter)
               ? string.Empty
                : originalTable.DefaultView.RowFilter + " AND ")
                + closeCode + " IN (" + checkedLinks.ToString(',') + ")";
			// If the outcome returns a different number of matching rows than the copied view
			// shows, those rows are imported into the copy so the dialog can list them.
			DataRow[] newRows = model.Outcome.GetRows(originalTable.TableName, table.DefaultView.RowFilter);
			if (newRows.Length != table.DefaultView.Count)
			{
				foreach (DataRow row in newRows)
				{
					table.ImportRow(row);
				}
			}
			// For DICT_GROUP_ACTIVE, the object code is taken from the first filtered row's
			// OBJ_CODE, and records with more than one distinct OBJ_CODE are refused.
			if (objectCode == "DICT_GROUP_ACTIVE" && table.Columns.Contains("OBJ_CODE"))
			{
				objectCode = table.DefaultView[0]["OBJ_CODE"].ToString();
				if (table.DefaultView.ToTable(true, new[] { "OBJ_CODE" }).Rows.Count > 1)
				{
					ChooseBox.Show("Слияние разнородных объектов невозможно", "Внимание", ChooseIcons.Information);
					return;
				}
			}
			// The user picks the record that survives; null means the dialog was cancelled.
			string mainLink = GetMainLink(table, closeCode, checkedLinks, schema.ControlSchemas.Values.ToList());
			if (mainLink == null)
			{
				return;
			}
			// subLinks holds the records to be merged into the main one; if nothing besides the
			// main record remains, nothing is sent.
			List<String> subLinks = checkedLinks.Except(new List<string> { mainLink }).ToList();
			if (!string.IsNullOrEmpty(mainLink) && subLinks.Count > 0)
			{
				SerializableStringDictionary objectParameters = new SerializableStringDictionary();
				// @MainLink is sent as an integer, so the close-code value must parse as one.
				objectParameters.Add("@MainLink", int.Parse(mainLink));
				// A tree model is switched to MERGE_REC group mode before the call.
				if (model is TreeModel)
				{
					((TreeModel)model).GroupMode = "MERGE_REC";
				}
				// This list variant sends all checked links, the main one included, under the
				// resolved object code, with Refresh false.
				await presenter.ServiceModuleAsync(model, view,
					new ServiceModuleIdentifier
					{
						ObjectCode = objectCode,
						Links = checkedLinks,
						Mode = "MERGE_REC",
						Refresh = false,
						ObjectParameters = objectParameters
					}, null,
					(CompleteState state, HtmlResult htmlResult) =>
					{
				// Only on success does the list update the checked links from the server, passing
				// mainLink along.
				if (state == CompleteState.OK)
						{
							presenter.UpdateListFromServer(checkedLinks, false, mainLink);
						}
					return Task.CompletedTask;
				 });
			}
		}
		#endregion

		#region Dictionary.Edit.MergeRecords

		/// <summary>
		/// Объединение записей для справочника
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="presenter">Презентер</param>
		[Task("Smeta.Dictionary.Edit.MergeRecords")]
		public static async Task MergeRecordsAsync(MacroSequence macro, IDocumentPresenter presenter)
		{
			// This variant works on the macro's document model, and each exit completes the step.
			IDocumentModel model = (IDocumentModel)macro.DocumentModel;
			List<string> checkedLinks = DocumentLink.GetCheckedLinks(model.CheckedLinks);
			if (checkedLinks == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			if (checkedLinks.Count < 2)
			{
				ChooseBox.Show("Для слияния записей необходимо отметить не менее двух записей", "Внимание!", ChooseIcons.Warning);
				macro.InvokeStepComplete();
				return;
			}
			// The optional X_PARAMNAMES and X_PARAMVALUES become object parameters, to which
			// @MainLink is added later.
			string argNames = macro.Arguments.ContainsKey("X_PARAMNAMES") ? (string)macro.Arguments["X_PARAMNAMES"] : null;
			KSAdapterClass argValues = macro.Arguments.ContainsKey("X_PARAMVALUES") ? ((KSAdapterClass)macro.Arguments["X_PARAMVALUES"]) : null;
			SerializableStringDictionary parameters = MacroUtils.GetObjectParameters(argNames, argValues);
			// The first checked link tells which table and close code the checked records belong
			// to.
			DocumentLink tableInfo = model.CheckedLinks[0];
			string closeCode = tableInfo.CloseCodeUnique;
			DocumentSchemaOutcome2 schema = model.DocumentSchema;
			DataTable originalTable = model.Outcome.Data.Tables[tableInfo.TableName];
			DataTable table = originalTable.Copy();
			table.DefaultView.RowFilter = (string.IsNullOrEmpty(originalTable.DefaultView.RowFilter)
               ? string.Empty
                : originalTable.DefaultView.RowFilter + " AND ")
                + closeCode + " IN (" + checkedLinks.ToString(',') + ")";
			DataRow[] newRows = model.Outcome.GetRows(originalTable.TableName, table.DefaultView.RowFilter);
			if (newRows.Length != table.DefaultView.Count)
			{
				foreach (DataRow row in newRows)
				{
					table.ImportRow(row);
				}
			}
			// Only column schemas of that table supply headings for the choice dialog.
			List<ControlSchema2> schemaList = schema.ControlSchemas.Values
			   .Where(s => tableInfo.TableName.Equals(s.TableName, StringComparison.OrdinalIgnoreCase)).ToList();
			string mainLink = GetMainLink(table, closeCode, checkedLinks, schemaList);
			if (mainLink == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			List<String> subLinks = checkedLinks.Except(new List<string> { mainLink }).ToList();
			if (!string.IsNullOrEmpty(mainLink) && subLinks.Count > 0)
			{
				parameters.Add("@MainLink", int.Parse(mainLink));
				// Here only subLinks are sent, and no object code is set in the identifier.
				await presenter.ServiceModuleAsync(model, macro.GetView() as IDocumentView,
					new ServiceModuleIdentifier
					{
						Links = subLinks,
						Mode = "MERGE_REC",
						Refresh = false,
						ObjectParameters = parameters
                    }, (CompleteState cs, HtmlResult htmlResult) =>
							{
						// On success, the merged-away rows are removed from the local table and
						// the changes accepted before the step completes; on failure,
						// InvokeTaskComplete(true) ends the whole task.
						if (cs == CompleteState.OK)
							{
							//Удаляем ненужные записи
							foreach (DataRow row in originalTable.Select(closeCode + " IN (" +
											subLinks.ToString(',') + ")"))
									{
										originalTable.Rows.Remove(row);
									}
									originalTable.AcceptChanges();
									macro.InvokeStepComplete();
								}
								else
								{
									macro.InvokeTaskComplete(true);
								}
						return Task.CompletedTask;
					 });
			}
		}

		/// <summary>
		/// Определить главную запись
		/// </summary>
		/// <param name="table">Таблица с записями</param>
		/// <param name="closeCode">Код документа закрытия</param>
		/// <param name="checkedLinks">Выбранные записи</param>
		/// <param name="controlSchemas">Схемы колонок</param>
		/// <returns>Линк записи или null</returns>
		public static string GetMainLink(DataTable table, string closeCode, List<string> checkedLinks, List<ControlSchema2> controlSchemas)
		{
			// The method works on a copy whose filter is again narrowed to the checked links; the
			// copy feeds the form, with the close-code column passed as an excepted column.
			DataTable originalTable = table.Copy();
			originalTable.DefaultView.RowFilter = (string.IsNullOrEmpty(table.DefaultView.RowFilter)
				? string.Empty
				: table.DefaultView.RowFilter + " AND ")
				+ closeCode + " IN (" + checkedLinks.ToString(',') + ")";
			DataTable gridTable = originalTable;
			Dictionary<string, string> keysFieldMap = new Dictionary<string, string>();
			List<string> exceptColumns = new List<string> { closeCode };
			using (FormSelect form = new FormSelect(gridTable, keysFieldMap, exceptColumns, false, "MERGE_REC"))
			{
				form.Label.Text = "Выберите запись, которая должна остаться";
				// DIS_MERGE is checked when the column exists, otherwise DIS_EDIT. A single
				// flagged record is preselected and named as the only allowed survivor; two or
				// more flagged records disable OK, so the merge cannot proceed.
				if (originalTable.Columns.Contains("DIS_MERGE"))
				{
					DataRow[] disMergeRows = originalTable.Select(originalTable.DefaultView.RowFilter + " AND DIS_MERGE=1");
					int rowCount = disMergeRows.Length;
					if (rowCount != 0)
					{
						if (rowCount == 1)
						{
							form.Label.Text = "Остаться может только запись, слияние которой запрещено (курсив)";
							form.ActiveDataRow = disMergeRows[0];
						}
						else
						{
							form.Label.Appearance.ForeColor = Color.Red;
							form.Label.Text = "Слияние невозможно (запрещено слияние записей, выделенных курсивом)";
							form.ButtonOK.Enabled = false;
						}
					}
				}
				else if (originalTable.Columns.Contains("DIS_EDIT"))
				{
					DataRow[] nEditRows = originalTable.Select(originalTable.DefaultView.RowFilter + " AND DIS_EDIT=1");
					int rowCount = nEditRows.Length;
					if (rowCount != 0)
					{
						if (rowCount == 1)
						{
							form.Label.Text = "Остаться может только запись, редактирование которой запрещено (курсив)";
							form.ActiveDataRow = nEditRows[0];
						}
						else
						{
							form.Label.Appearance.ForeColor = Color.Red;
							form.Label.Text = "Слияние невозможно (запрещено изменение записей, выделенных курсивом)";
							form.ButtonOK.Enabled = false;
						}
					}
				}
				form.AllowExit = true;
				ColumnsCollection cols = form.Grid.DisplayLayout.Bands[0].Columns;
				// All columns are first unhidden and offered in the column chooser; headings then
				// come from the schemas, the first title for each column name winning.
				foreach (UltraGridColumn col in cols)
				{
					col.Hidden = false;
					col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;
				}
				GridUtils.SetColumnProperties(form.Grid, false, true);
				Dictionary<string, string> colHeaders = new Dictionary<string, string>();
				foreach (ControlSchema2 sch in controlSchemas)
				{
					if (!colHeaders.ContainsKey(sch.ColumnName))
					{
						colHeaders.Add(sch.ColumnName, sch.Title);
					}
				}
				GridUtils2.ApplyVisualSchema(form.Grid.DisplayLayout, colHeaders);
				// The CHECKED column is hidden again and kept out of the column chooser.
				if (cols.Exists("CHECKED"))
				{
					cols["CHECKED"].Hidden = true;
					cols["CHECKED"].ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
				}
				form.Text = "Слияние записей справочника";
				if (form.ShowDialog() == DialogResult.OK)
				{
					// The survivor's close-code value is returned as text, taken from the first
					// selected row.
					return form.SelectedValues[0][closeCode].ToString();
				}
			}
			return null;
		}
		#endregion

		#region Document.MaxFieldLength

		/// <summary>
		/// Макрос установки максимальной длинны поля в форме
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">Модель</param>
		/// <param name="view">Представление</param>
		[Task("Smeta.Document.MaxFieldLength")]
		public static void MaxFieldLength(MacroSequence macro, IDocumentEditModel model, IBaseDocumentEditView view)
		{
			// X_CTRLVALUE is either a literal length such as 50 or a two-part reference such as
			// 1.LEN, read from the active row of that data source. X_CTRLNAME is the bound field
			// of the target text box.
			string ctrlValue = macro.TryGetStringArgument("X_CTRLVALUE");
			string ctrlName = macro.TryGetStringArgument("X_CTRLNAME");
			string condition = "";
			if (macro.Arguments.ContainsKey("X_CONDITION"))
			{
				condition = macro.Arguments["X_CONDITION"] is KSAdapterClass ? (macro.Arguments["X_CONDITION"] as KSAdapterClass).IncomingString : macro.TryGetStringArgument("X_CONDITION");
			}
			// The consumed arguments are cleared before any further work.
			macro.ClearMacroArguments("X_CTRLVALUE", "X_CTRLNAME", "X_CONDITION");
			int controlValue;
			if (ctrlValue.Split('.').Length != 2)
			{
				controlValue = int.Parse(ctrlValue);
			}
			else
			{
				string dsnum = ctrlValue.Split('.')[0];
				string tableName = model.Outcome.Data.Tables[MacroUtils.GetTableIndex(dsnum)].TableName;
				int rowNumber = view.GetDataRowIndex(tableName);
				controlValue = MacroUtils.GetIntValue(model.Outcome, rowNumber, ctrlValue);
			}
			//Проверка заданы ли входные параметры и условие пройдено успешно
			if (ctrlName.Split('.').Length != 2 || controlValue.IsDBNullOrEmpty())
			{
				macro.InvokeStepComplete();
				return;
			}
			// The code treats 1 as a true condition and -1 as an invalid one that is only logged;
			// an empty condition is forced to true.
			int conditionResult = LogicalAnalyzer.ParseCondition(condition, null);
			if (condition == "")
			{
				conditionResult = 1;
			}
			if (conditionResult == -1)
			{
				ErrorHelper.LogError("Ошибка макросе MaxFieldLength: неверно задано условие");
				macro.InvokeStepComplete();
				return;
			}
			if (conditionResult == 1)
			{
				IDocumentEditView dview = (macro.GetView()) as IDocumentEditView;
				if (dview != null)
				{
					string ctrlCode = dview.GetControlCodeByBindData(ctrlName);
					if (!string.IsNullOrEmpty(ctrlCode))
					{
						KSTextBox ctrl = dview.GetControlByCode(ctrlCode) as KSTextBox;
						if (ctrl != null)
						{
							// Text longer than the new limit is cut first, so with limit 5
							// abcdefgh becomes abcde; the schema and the editor then both carry
							// the limit.
							if (ctrl.Text.Length > controlValue)
							{
								ctrl.Text = ctrl.Text.Substring(0, controlValue);
							}
							ctrl.Schema.MaxFieldLength = controlValue;
							ctrl.Properties.MaxLength = controlValue;
						}
						else
						{
							// A bound control that is not a KSTextBox raises an exception instead
							// of completing the step.
							throw (new Exception("Проверить макрос"));
						}
					}
				}
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region Document.SetMaskInput

		/// <summary>
		/// Задать фильтр маски для поля формы
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("Smeta.Document.SetMaskInput")]
		public static void SetMaskInput(MacroSequence macro)
		{
			// X_CTRLVALUE must be present and be a KSAdapterClass; its string is the mask in the
			// macro's notation.
			string ctrlValue = ((KSAdapterClass)macro.Arguments["X_CTRLVALUE"]).IncomingString;
			string ctrlName = macro.TryGetStringArgument("X_CTRLNAME");
			macro.ClearMacroArguments("X_CTRLVALUE", "X_CTRLNAME");
			IDocumentEditView dview = (macro.GetView()) as IDocumentEditView;
			string ctrlCode = dview.GetControlCodeByBindData(ctrlName);
			KSMaskedEditor ctrl = dview.GetControlByCode(ctrlCode) as KSMaskedEditor;
			if (ctrl != null)
			{
				// The replacements run in this order so that the 9s produced from 0 are not turned
				// into # again; for example, 90Б becomes #9&.
				ctrlValue = ctrlValue.Replace("9", "#").Replace("0", "9").Replace("Б", "&").Replace("R", "&");
				// The mask is stored on both the editor and its schema.
				ctrl.InputMask = ctrl.Schema.InputMask = ctrlValue;
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region Document.DisableOptionSetItems

		/// <summary>
		/// Задать доступность элементов группы радиокнопок
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("Smeta.Document.DisableOptionSetItems")]
		public static void DisableOptionSetItems(MacroSequence macro)
		{
			string ctrlName = macro.TryGetStringArgument("X_CTRLNAME");
			string ctrlItems = macro.TryGetStringArgument("X_ITEMS");
			// Without X_ITEMS nothing changes, but the step still completes.
			if (!string.IsNullOrEmpty(ctrlItems))
			{
				string condition = string.Empty;
				if (macro.Arguments.ContainsKey("X_CONDITION"))
				{
					condition = macro.Arguments["X_CONDITION"] is KSAdapterClass ? (macro.Arguments["X_CONDITION"] as KSAdapterClass).IncomingString : macro.TryGetStringArgument("X_CONDITION");
				}
				// The condition is evaluated once for all items: empty or true greys them,
				// anything else resets their color.
				bool disable = string.IsNullOrEmpty(condition) || LogicalAnalyzer.ParseCondition(condition, null) == 1;
				foreach (string itemCode in ctrlItems.Split(','))
				{
					DisableOptionSetItem(disable, itemCode, ctrlName, macro);
				}
			}
			macro.ClearMacroArguments("X_CTRLVALUE", "X_CONDITION", "X_ITEMS");
			macro.InvokeStepComplete();
		}
		#endregion

		#region Document.DisableSingleOptionSetItem

		/// <summary>
		/// Сделать один из переключателей группы radio НЕдоступным для пользователя. Проверка условия не производится
		/// </summary>
		/// <param name="disable">true - сделать НЕдоступным</param>
		/// <param name="itemCode">Код Radio на форме</param>
		/// <param name="controlName">Имя колонки с данными на форме</param>
		/// <param name="macro">Макрос выполнения</param>
		[Task("Smeta.Document.DisableSingleOptionSetItem")]
		public static void DisableOptionSetItem(bool disable, string itemCode, string controlName, MacroSequence macro)
		{
			IDocumentEditView dview = macro.GetView() as IDocumentEditView;
			string ctrlCode = dview.GetControlCodeByBindData(controlName);
			KSOptionSet ctrl = dview.GetControlByCode(ctrlCode) as KSOptionSet;
			if (ctrl != null)
			{
				foreach (ValueListItem optionItem in ctrl.Items.OfType<ValueListItem>())
				{
					// Only string data values are compared, ignoring case and after trimming the
					// item code, so the code " a " matches the value A.
					if (optionItem.DataValue is string && optionItem.DataValue.ToString().Equals(itemCode.Trim(), StringComparison.OrdinalIgnoreCase))
					{
						// Only the item's fore color changes: grey when disabled, reset otherwise.
						if (disable)
						{
							optionItem.Appearance.ForeColor = Color.Gray;
						}
						else
						{
							optionItem.Appearance.ResetForeColor();
						}
					}
				}
			}
		}
		#endregion

		#region ChangeGridRowInputMask

		/// <summary>
		/// Сменить маску в гриде
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="controlSchema">Схема колонки</param>
		[Task("ChangeGridRowInputMask")]
		public static void ChangeGridRowInputMask(MacroSequence macro, ControlSchema2 controlSchema)
		{
			// Without a macro nothing runs; on a view that is not an edit view, the step completes
			// at once.
			if (macro == null)
			{
				return;
			}
			if (!(macro.GetView() is IDocumentEditView))
			{
				macro.InvokeStepComplete();
				return;
			}
			// The first macro argument carries the state of the control that fired the macro; its
			// RowIndex is the row the single-cell mode works on.
			DictionaryArguments da = ((DictionaryArguments)macro.Arguments[0]);
			IDocumentEditModel model = macro.DocumentModel as IDocumentEditModel;
			string cond = "";
			if (macro.Arguments.ContainsKey("X_CONDITION"))
			{
				cond = MacroUtils.KSSmartCast(macro.Arguments["X_CONDITION"]);
			}
			string removeExcess = "";
			if (macro.Arguments.ContainsKey("X_REMOVEEXCESS"))
			{
				removeExcess = MacroUtils.KSSmartCast(macro.Arguments["X_REMOVEEXCESS"]);
			}
			// X_REMOVEEXCESS and, below, X_ALLROWS count as on when present and not a false
			// string.
			bool remExcess = !string.IsNullOrEmpty(removeExcess) && !removeExcess.IsFalseString();
			string controlFor = macro.TryGetStringArgument("X_CTRLFORVALUE");
			string controlForMask = macro.TryGetStringArgument("X_CTRLFORMASK");
			// X_CTRLFORMASK must be dsnum.column: the first part picks the table and grid, the
			// second the column.
			if (string.IsNullOrEmpty(controlForMask) || controlForMask.Split('.').Length != 2)
			{
				macro.InvokeStepComplete();
				return;
			}
			string allRows = macro.TryGetStringArgument("X_ALLROWS");
			macro.ClearMacroArguments("X_CONDITION", "X_REMOVEEXCESS", "X_CTRLFORVALUE", "X_CTRLFORMASK", "X_ALLROWS");
			bool all = !string.IsNullOrEmpty(allRows) && !allRows.IsFalseString();
			// A null or blank condition counts as true in single-cell mode.
			int condRowInd = LogicalAnalyzer.ParseCondition(cond, null);
			if (cond == null || cond.Trim() == string.Empty)
			{
				condRowInd = 1;
			}
			string dscodeForMask = controlForMask.Split('.')[0];
			string tableName = model.Outcome.Data.Tables[MacroUtils.GetTableIndex(dscodeForMask)].TableName;
			KSGrid2 grid = (macro.GetView() as IDocumentEditView).GetGridControl(tableName) as KSGrid2;
			if (grid == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			// The mask text is read from row 0 of X_CTRLFORVALUE. X and x become &, and slashes
			// and dots are escaped, so XX.XX becomes &&\.&&.
			string inpm = MacroUtils.GetStringValue(model.Outcome, 0, controlFor);
			//маску надо применить в одной ячейке
			if (!all)
			{
				// In single-cell mode, a false condition completes the step with no changes.
				if (condRowInd != 1)
				{
					macro.InvokeStepComplete();
					return;
				}
				KSMaskedEditor msk = new KSMaskedEditor()
				{
					InputMask = inpm.Replace('X', '&').Replace('x', '&').Replace("/", "\\/").Replace(".", "\\."),
					PromptChar = ' '
				};
				//индекс текущей строки
				int rowIndex = da.ControlStateInfo.RowIndex;
				// RevertValue is set on the column the cell belongs to, not only on the cell.
				grid.UltraGrid.Rows.GetRowWithListIndex(rowIndex, false).Cells[controlForMask.Split('.')[1]].Column.InvalidValueBehavior =
					  Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
				//Добавляем маску
				grid.UltraGrid.Rows.GetRowWithListIndex(rowIndex, false).Cells[controlForMask.Split('.')[1]].EditorComponent = msk;
				//Обрезаем по маске (в случае смены маски для ввода денежной суммы на маску для ввода процентов)
				if (remExcess)
				{
					// The value is trimmed to the length of the raw mask text: with mask XX.XX
					// (five characters), the value 12345.67 becomes 12345.
					string rowValue = MacroUtils.GetStringValue(model.Outcome, rowIndex, controlForMask);
					if (rowValue.Length > inpm.Length)
					{
						MacroUtils.SetCellValue(model.Outcome.Data.Tables[tableName].Rows[rowIndex], controlForMask.Split('.')[1], rowValue.SubString(0, inpm.Length));
					}
				}
			}
			//Маску надо применить во всех пригодных для этого ячейках
			else
			{
				// In all-rows mode, the condition is evaluated for each grid row against that
				// row's list index, and every matching row gets its own editor; trimming is not
				// applied here.
				for (int i = 0; i < grid.UltraGrid.Rows.Count; ++i)
				{
					int rowListInd = grid.UltraGrid.Rows[i].ListIndex;
					int res = LogicalAnalyzer.ParseCondition(cond, macro.DocumentModel as IDocumentModel, macro.DataIndexes, macro.TableOrder, rowListInd);
					if (res == 1)
					{
						KSMaskedEditor msk = new KSMaskedEditor()
						{
							InputMask = inpm.Replace('X', '&').Replace('x', '&').Replace("/", "\\/").Replace(".", "\\."),
							PromptChar = ' '
						};
						grid.UltraGrid.Rows[i].Cells[controlForMask.Split('.')[1]].Column.InvalidValueBehavior =
						Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
						grid.UltraGrid.Rows[i].Cells[controlForMask.Split('.')[1]].EditorComponent = msk;
					}
				}
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region Document.DisableGridCells

		/// <summary>
		/// Дизэйблы ячеек грида на форме ввода операции
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("Smeta.Document.DisableGridCells")]
		public static void DisableGridCells(MacroSequence macro)
		{
			// X_FIELDS and X_ROWS are parallel semicolon lists. Field i is dsnum.column, and rows
			// entry i is a comma list of flags by grid row position. With 1.SUM and 0,1, row 0 of
			// that grid is greyed and disabled while row 1 stays editable.
			string[] fields = macro.TryGetStringArgument("X_FIELDS").Split(';');//имена полей
			string[] rows = macro.TryGetStringArgument("X_ROWS").Split(';');//номера строк
			// One shared appearance object is assigned to every disabled cell.
			Infragistics.Win.Appearance gray = new Infragistics.Win.Appearance();
			gray.BackColor = Color.Gainsboro;//цвет для серой ячейки
			for (int i = 0; i < fields.Length; ++i)
			{
				string alias = (macro.GetView() as IDocumentEditView).GetGridCodeByAlias(fields[i].Split('.')[0]);
				KSGrid2 grid = (KSGrid2)(macro.GetView() as IDocumentEditView).GetControlByCode(alias);
				string[] curRows = rows[i].Split(',');

				for (int j = 0; j < curRows.Length; ++j)
				{
					// Flags beyond the grid's row count are ignored.
					if (grid.UltraGrid.Rows.Count >= (j + 1))
					{
						if (curRows[j] == "0")
						{
							string fieldName = fields[i].Split('.')[1];
							grid.UltraGrid.Rows[j].Cells[fieldName].Appearance = gray;
							grid.SetCellActivation(grid.UltraGrid.Rows[j].Cells[fieldName], Infragistics.Win.UltraWinGrid.Activation.Disabled);
						}
						else
						{
							 // Enabling restores only the activation; a grey appearance set
							 // earlier stays on the cell.
							 grid.SetCellActivation(grid.UltraGrid.Rows[j].Cells[fields[i].Split('.')[1]],
                                Infragistics.Win.UltraWinGrid.Activation.AllowEdit);
                         }
					}
				}
			}
			macro.ClearMacroArguments("X_FIELDS", "X_ROWS");
			macro.InvokeStepComplete();
		}
		#endregion

		#region FinContractWithChanges

		/// <summary>
		/// установка фильтра для договоров с дополнительными соглашениями
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">Модель</param>
		/// <param name="view">Представление</param>
		[Task("FinContractWithChanges")]
		public static void FinContractWithChanges(MacroSequence macro, IDocumentModel model, IDocumentEditView view)
		{
			string toolCode = macro.TryGetStringArgument("X_TOOL_CODE");//код тулы
			string ds = macro.TryGetStringArgument("X_DSNUM");// код грида
			string handMode = macro.Arguments.ContainsKey("X_HANDMODE") ? macro.TryGetStringArgument("X_HANDMODE") : null;//режим ручной формы
			macro.ClearMacroArguments("X_DSNUM", "X_TOOL_CODE", "X_HANDMODE");

			string alias = view.GetGridCodeByAlias(ds);//получаем код грида на форме  для его последующего поиска
			KSGrid2 grid = (KSGrid2)(view.GetControlByCode(alias));//получаем грид

			StateButtonTool tool = null;
			// The toggle tool is found by the key grid code, underscore, tool code; if it is
			// missing, the mode counts as unchecked.
			string key = alias + "_" + toolCode;
			if (grid?.ToolbarsManager.Tools.Exists(key) == true)
			{
				tool = (StateButtonTool)grid.ToolbarsManager.Tools[key];
			}
			bool isChecked = tool?.Checked == true;

			DataView df = model.Outcome.Data.Tables[grid.Schema.TableName].DefaultView;
			//если пустая таблица или значение фильтра из выхода макроса не пустое и модель грязная
			if (model.Outcome.Data.Tables[grid.Schema.TableName].Rows.Count == 0)
			{
				if (tool != null)
				{
					tool.InitializeChecked(false);
				}
				macro.InvokeStepComplete();
				return;
			}
			// In hand mode, unsaved changes block the switch: the tool is flipped back and the
			// user is told to save first.
			if (!(handMode).IsNullOrDBNullOrEmpty() && (model as IDocumentEditModel).IsDataChanged)
			{
				ChooseBox.Show("Необходимо сохранить изменения", "Внимание", ChooseBoxButtons.OK, ChooseIcons.Information);
				if (tool != null)
				{
					tool.InitializeChecked(!isChecked);
				}
				macro.InvokeStepComplete();
				return;
			}

			// Checked mode shows only rows with CHANGE = 2; unchecked mode shows rows below 2 or
			// without a CHANGE value.
			df.RowFilter = isChecked ? "CHANGE = 2" : "CHANGE < 2 OR CHANGE IS NULL";

			// The grid is rebound to the filtered view; in checked mode, all shown rows become
			// read-only.
			grid.UltraGrid.ResetBindings();
			grid.UltraGrid.SetDataBinding(df, null);
			if (df.RowFilter == "CHANGE = 2")
			{
				foreach (UltraGridRow row in grid.UltraGrid.Rows)
				{
					row.Activation = Activation.Disabled;
				}
			}

			if (model.Outcome.Data.Tables[0].Columns.Contains("CHANGE"))
			{
				// The header row's CHANGE records the mode as 1 or 0.
				model.Outcome.Data.Tables[0].Rows[0]["CHANGE"] = isChecked ? 1 : 0;
			}
			if (model.Outcome.Data.Tables[0].Columns.Contains("SUMMA_H") & isChecked)
			{
				// In checked mode, the header's SUMMA_H becomes the sum of SUMMA_ALL and SUMMA_2
				// to SUMMA_5 over rows whose CHANGE is below 2 or null, counting nulls as 0. Two
				// rows totalling 150 and 50 give 200.
				DataRow[] rows = model.Outcome.Data.Tables[grid.Schema.TableName].Select("ISNULL(CHANGE,0) < 2");
				double itog = 0;
				//Это сумма всех значений в строках таблицы спецификации договора
				itog += rows.Sum(row =>
					Convert.ToDouble(row["SUMMA_ALL"] == DBNull.Value ? 0 : row["SUMMA_ALL"]) +
					Convert.ToDouble(row["SUMMA_2"] == DBNull.Value ? 0 : row["SUMMA_2"]) +
					Convert.ToDouble(row["SUMMA_3"] == DBNull.Value ? 0 : row["SUMMA_3"]) +
					Convert.ToDouble(row["SUMMA_4"] == DBNull.Value ? 0 : row["SUMMA_4"]) +
					Convert.ToDouble(row["SUMMA_5"] == DBNull.Value ? 0 : row["SUMMA_5"]));
				model.Outcome.Data.Tables[0].Rows[0]["SUMMA_H"] = itog;
			}
			// The header edits are accepted and the model is marked unchanged, so switching modes
			// does not count as a data change.
			model.Outcome.Data.Tables[0].Rows[0].AcceptChanges();
			(model as IDocumentEditModel).IsDataChanged = false;
			macro.ClearMacroArguments("X_DSNUM", "X_TOOL_CODE");
            macro.InvokeStepComplete();
		}
		#endregion

		#region [+]Os1BSetFields

		/// <summary>
		/// Установка полей документа строительно-монтажных работ
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("Os1BSetFields")]
        public static void Os1BSetFields(MacroSequence macro)
        {
            // All work is delegated to the Os1BSetFields class.
            Allabex.Smeta.WinViews.Os1BSetFields.Execute(macro);
        }
		#endregion

		#region [+]MenuTrebSave

		/// <summary>
		/// Сохранить
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("MenuTrebSave")]
		public void MenuTrebSave(MacroSequence macro)
		{
			// Saving delegates to MenuTrebSave.Execute, passing the depot held by this instance.
			Allabex.Smeta.WinViews.MenuTrebSave.Execute(macro, m_modelDepot);
		}
		#endregion

		#region [+]MenuTrebClose

		/// <summary>
		/// Сохранить и закрыть
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("MenuTrebClose")]
		public void MenuTrebSaveClose(MacroSequence macro)
		{
			IDocumentEditModel model = (IDocumentEditModel)macro.DocumentModel;
			ChooseBoxDialogResult result = ChooseBox.Show
               ("Документ [Форма ручного заполнения] был изменен.\r\nСохранить изменения?", "Внимание",
                ChooseBoxButtons.YesNoCancel,
                ChooseIcons.Question);
			// Cancel only completes the step and keeps the form open.
			if (result == ChooseBoxDialogResult.Cancel)
			{
				//Отмена
				macro.InvokeStepComplete();
				return;
			}
			// Saving runs only for an OK result; any other answer except Cancel skips it, yet the
			// model is still marked unchanged and the view is closed.
			if (result == ChooseBoxDialogResult.OK)
			{
				Allabex.Smeta.WinViews.MenuTrebSave.Execute(macro, m_modelDepot);
			}
			model.IsDataChanged = false;
			// The step completes before the close starts, and the close is not awaited.
			macro.InvokeStepComplete();
			macro.GetView().CloseViewAsync(default);
		}
		#endregion

		#region [+]Smeta.Dictionary.ShowDisabled

		/// <summary>
		/// Переключить отображение скрытых записей
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">Модель</param>
		/// <param name="view">Вид</param>
		/// <param name="toolchecked">Значение вышки родительского тулбара</param>
		[Task("Smeta.Dictionary.ShowDisabled")]
		public static void ShowDisabled(MacroSequence macro, IDocumentModel model, IView view, bool? toolchecked)
		{
			// A missing tool state counts as checked.
			if (toolchecked == null)
			{
				toolchecked = true;
			}
			DataTable table = model.Outcome.Data.Tables[0];
			if (table.Columns.IndexOf("HIDDEN") < 0)
			{
				if (macro != null)
				{
					macro.InvokeStepComplete();
				}
				return;
			}
			// Hidden records can be shown only by a direct call without a macro, and only when the
			// tool is unchecked: toolchecked false gives showHidden true. A call from a macro
			// always hides them.
			bool showHidden = macro == null ? !toolchecked.Value : false;
            DataView df = table.DefaultView;
            // For paged data, the grid filters the HIDDEN column itself (Equals 0 hides,
            // GreaterThanOrEqualTo 0 shows all), and the after-filter handler is invoked by hand.
            if (model.Outcome.IsInPagingFile && view is DocumentListView)
            {
                UltraGridBand band = ((DocumentListView)view).Grid.UltraGrid.DisplayLayout.Bands[0];
                band.ColumnFilters["HIDDEN"].ClearFilterConditions();
                band.ColumnFilters["HIDDEN"].FilterConditions.Add
                    (showHidden ? FilterComparisionOperator.GreaterThanOrEqualTo : FilterComparisionOperator.Equals, 0);
                GridUtils.UltraGrigAfterRowFilterChanged(((DocumentListView)view).Grid.UltraGrid,
                    new AfterRowFilterChangedEventArgs(band.Columns["HIDDEN"], band.ColumnFilters["HIDDEN"]));
                if (macro != null)
                {
                    macro.InvokeStepComplete();
                }
                return;
            }
			// A select model's filtered view takes precedence over the table's default view.
			IDocumentSelectModel documentSelectModel = model as IDocumentSelectModel;
			if (documentSelectModel != null && documentSelectModel.FilteredDataView != null)
			{
				df = documentSelectModel.FilteredDataView;
			}
			if (showHidden)
			{
				// The filter is edited as text. Showing turns HIDDEN=0 into HIDDEN IN (0,1), or
				// appends that clause; hiding does the reverse, so NAME LIKE 'A%' becomes NAME
				// LIKE 'A%' AND HIDDEN=0.
				if (df.RowFilter.Contains("HIDDEN=0"))
				{
					df.RowFilter = df.RowFilter.Replace("HIDDEN=0", "HIDDEN IN (0,1)");
				}
				else if (!string.IsNullOrEmpty(df.RowFilter))
				{
					df.RowFilter += " AND HIDDEN IN (0,1)";
				}
				else
				{
					df.RowFilter = "HIDDEN IN (0,1)";
				}
			}
			else
			{
				if (df.RowFilter.Contains("HIDDEN IN (0,1)"))
				{
					df.RowFilter = df.RowFilter.Replace("HIDDEN IN (0,1)", "HIDDEN=0");
				}
				////На всякий случай пишем
				else if (!string.IsNullOrEmpty(df.RowFilter) && !df.RowFilter.Contains("HIDDEN=0"))
				{
					df.RowFilter += " AND HIDDEN=0";
				}
				else if (string.IsNullOrEmpty(df.RowFilter))
				{
					df.RowFilter = "HIDDEN=0";
				}
			}
			if (showHidden)
			{
				// When hidden records are shown, the list view paints the rows with HIDDEN equal
				// to 1.
				IDocumentListView documentView = view as IDocumentListView;
				if (documentView != null)
				{
					documentView.PaintGrid(row => row != null && Convert.ToInt32(row["HIDDEN"]).Equals(1),
                    0x78FFFF00, false);
				}
			}
			// The status refresh goes to the most specific view kind: a smeta list first, then a
			// generic list, then a dictionary.
			ISmetaDocumentListView smetaListView = view as ISmetaDocumentListView;
			if (smetaListView != null)
			{
				smetaListView.SetFilterStatusBar();
			}
			else
			{
				IDocumentListView listView = view as IDocumentListView;
				if (listView != null)
				{
					listView.UpdateView();
				}
				else
				{
					IDictionaryView dictionaryView = view as IDictionaryView;
					if (dictionaryView != null)
					{
						dictionaryView.SetStatusBarByBindData();
					}
				}
			}
			if (macro != null)
			{
				macro.InvokeStepComplete();
			}
		}
		#endregion

		#region [+]DisableGridSortColumn

		/// <summary>
		/// Отключить сортировку колонок в гриде
		/// </summary>
		/// <param name="macro">Макрос</param>
		[Task("DisableGridSortColumn")]
        public static void DisableGridSortColumn(MacroSequence macro)
		{
			string gridCode = macro.TryGetStringArgument("X_GRIDCODE");
			IDocumentEditView docView = macro.GetView() as IDocumentEditView;
			KSCtrlGrid2 grid = (KSCtrlGrid2)(docView.GetControlByCode(gridCode) as KSGrid2);
			// Header clicks select instead of sorting, column moves and swaps stay within the
			// band, and grouping is switched off.
			grid.UltraGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
			grid.UltraGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.WithinBand;
			grid.UltraGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.WithinBand;
			grid.UltraGrid.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
			macro.ClearMacroArguments("X_GRIDCODE");
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]UploadUpdate

		/// <summary>
		/// Установщик обновлений
		/// </summary>
		[Task("UploadUpdate")]
		public static void UploadUpdate()
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = "Укажите каталог с обновлением";
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					// The updater's parameters are set for a silent, system-sourced update with
					// database access and admin rights, reading from the chosen folder; scripts
					// are disabled in the form before it is shown.
					Allabex.ApplicationUpdate.UpdateParams updateParams =
						((AppUpdater)WinApplicationContext.Current.AppUpdater).AppUpdate.GetUpdateParams();
					updateParams.DbEnabled = true;
					updateParams.IsAdmin = true;
					updateParams.Mode = Allabex.ApplicationUpdate.UpdateMode2.Silent;
					updateParams.UpdateSourceType = Allabex.ApplicationUpdate.UpdateSourceType.System;
					updateParams.DirectoryConnectionParams = new DirectoryInfo(dialog.SelectedPath);
					FormUpdateExtended2 formUpdate = new FormUpdateExtended2();
                    formUpdate.SetUpdateParams(updateParams);
					formUpdate.DisableScripts();
					formUpdate.ShowDialog();
				}
			}
		}
		#endregion

		#region MentRent

		#region [+]MssRentTabChange

		/// <summary>
		/// про событии смены вкладки "Спецификация" грида "Приведение"
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">модель</param>
		/// <param name="view">представление</param>
		[Task("MssRentTabChange")]
		public static void MssRentTabChange(MacroSequence macro, IDocumentEditModel model, ISmetaDocumentEditView view, IDocumentEditPresenter presenter)
		{
			// The limit and field name are read once and captured by the handler attached below,
			// which runs on later tab changes, after this step has completed.
			int rowCount = macro.TryGetIntArgument("X_ROWCOUNT");
			string lastCheckField = macro.TryGetStringArgument("X_LASTCHECKFIELD");
			KSTabControl tabControl = ((IDocumentEditView)view).GetControlByCode("TABCONTROL") as KSTabControl;
			if (tabControl != null)
			{
				tabControl.ActiveTabChanged += new ActiveTabChangedEventHandler
				   ((object sender, ActiveTabChangedEventArgs args) =>
				{
					// Only a switch to the MSS_RENT_DOG_ACCORDANCE page is handled.
					if (!((KSTabPageControl)args.Tab.TabPage).ObjectCode.Equals("MSS_RENT_DOG_ACCORDANCE"))
					{
						return;
					}
					// The checked OPERATION links, sorted ascending, form a comma string such as
					// 3,8,12.
					List<string> currentCheckList = model.Outcome.Data.Tables["OPERATION"].Select("CHECKED=1", "LINK ASC")
					   .Select(r => r["LINK"].ToString()).ToList();
					// A nonzero X_ROWCOUNT caps how many checked rows are handled; above it, the
					// handler does nothing.
					if (rowCount != 0 && currentCheckList.Count > rowCount)
					{
						return;
					}
					string lastCheckFieldValue = MacroUtils.GetStringValue(model.Outcome, 0, lastCheckField);
					string currentCheckFieldValue = currentCheckList.ToString(',');
					//заполняем
					if (lastCheckFieldValue.IsNullOrEmpty() || lastCheckFieldValue.Equals(currentCheckFieldValue))
					{
						MacroUtils.SetCellValue(model.Outcome.Data, lastCheckField, 0, currentCheckFieldValue);
						return;
					}
					//пересчет
					if (!macro.Arguments.ContainsKey("X_NOPROTOCOL"))
					{
						macro.Arguments.Add("X_NOPROTOCOL", true);
					}
					MacroUtils.SetCellValue(model.Outcome.Data, lastCheckField, 0, currentCheckFieldValue);
					LoadMssRentDogXml.CheckMssRent(model, presenter, macro, false);
				});
			}
			// The step completes right after subscribing, not after a tab change.
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]HideGridRows

		/// <summary>
		/// Скрыть строки грида по условию 
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">Модель</param>
		/// <param name="view">Представление</param>
		[Task("HideGridRows")]
		public static void HideGridRows(MacroSequence macro, IDocumentModel model, IDocumentEditView view)
		{
			string alias = macro.TryGetStringArgument("X_ALIAS");//псевдоним источника данных грида
			string cond = macro.TryGetStringArgument("X_CONDITION");//условие отбора строк таблицы для последующего скрытия
			macro.ClearMacroArguments("X_ALIAS", "X_CONDITION");

			string gridCode = view.GetGridCodeByAlias(alias);
			KSGrid2 grid = (KSGrid2)view.GetControlByCode(gridCode);//грид

			DataView df = model.Outcome.Data.Tables[grid.Schema.TableName].DefaultView;

			// The condition replaces the view's whole row filter, and the grid is then rebound to
			// that view.
			df.RowFilter = cond;

			grid.UltraGrid.ResetBindings();
			grid.UltraGrid.SetDataBinding(df, null);
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]ChangeSelectedTab

		/// <summary>
		/// Изменить выделенную вкладку
		/// </summary>
		/// <param name="view">Вид</param>
		/// <param name="macro">Макрос</param>
		[Task("ChangeSelectedTab")]
        public static void ChangeSelectedTab(IDocumentEditView view, MacroSequence macro)
		{
			string controlCode = macro.TryGetStringArgument("X_CODE");
			macro.ClearMacroArguments("X_CODE");
			if (string.IsNullOrEmpty(controlCode))
			{
				macro.InvokeStepComplete();
				return;
			}
			if (view != null)
			{
				// The target is selected by focusing the control found by X_CODE.
				view.GetControlByCode(controlCode).SetFocus();
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]SetUpdAlliasFirstRest

		/// <summary>
		/// Устонавливает последний измененный датасурс
		/// </summary>
		/// <param name="view">Вид формы</param>
		/// <param name="macro">Макрос</param>
		[Task("SetUpdAlliasFirstRest")]
		public static void SetUpdAlliasFirstRest(ISmetaDocumentEditView view, MacroSequence macro)
        {
            if (view == null)
            {
                macro.InvokeStepComplete();
                return;
            }
            view.SetUpdTableFirstRest();
            macro.InvokeStepComplete();
        }
		#endregion

		#region [+]DblGridSetting

		/// <summary>
		/// Настройка основной таблицы документа ДВЕДИ-ГРИД
		/// </summary>
		/// <param name="view"></param>
		/// <param name="macro"></param>
		[Task("DblGridSetting")]
		public static void DblGridSetting(ISmetaDocumentEditView view, MacroSequence macro)
		{
			if (view == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			string department = MacroUtils.KSSmartCast(macro.Arguments["X_DEP"]);//подразделение
			string dateEnd = MacroUtils.KSSmartCast(macro.Arguments["X_DATE"]);//дата окончания
			string account = MacroUtils.KSSmartCast(macro.Arguments["X_ACCOUNT"]);//договор
			string jot = MacroUtils.KSSmartCast(macro.Arguments["X_LINK"]);//ссылка строки по подразделению
			macro.ClearMacroArguments("X_ACCOUNT", "X_DEP", "X_DATE", "X_LINK");
			// jot is parsed before the checks, so it must be numeric. The settings apply only with
			// an account other than 0, an end date, a department and a link of 0 or less.
			int link = int.Parse(jot);
			//договор должен быть обязательно, подразделение, главная ссылка 0 и дата окончания
			if (account == "0" || account.IsNullOrDBNullOrEmpty() || dateEnd.IsNullOrDBNullOrEmpty() || department.IsNullOrDBNullOrEmpty() || link > 0)
			{
				macro.InvokeStepComplete();
				return;
			}
			view.DblGridSettings(int.Parse(department), DateTime.Parse(dateEnd), int.Parse(account));
			macro.InvokeStepComplete();
		}
		#endregion

		#region FireLoadReestrRest

		/// <summary>
		///обновление списка остатков и JOTS
		/// </summary>
		/// <param name="model">модель</param>
		/// <param name="view">вид</param>
		/// <param name="macro">макрос</param>
		[Task("FireLoadReestrRest")]
		public static void FireLoadReestrRest(IDocumentListModel model, ISmetaDocListControlsView view, MacroSequence macro)
		{
			if (view == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			// Only REESTR_REST and REESTR_TASK_PROV lists trigger a reload; any other list just
			// completes the step.
			switch (model.ObjectCode)
			{
				case "REESTR_REST":
					view.FireLoadListRest();
					break;
				case "REESTR_TASK_PROV":
					view.FireLoadListProvByJo();
					break;
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]GroupingGrid

		/// <summary>
		///устаналивает группировку в гриде
		/// </summary>
		/// <param name="view">вид</param>
		/// <param name="macro">Макрос</param>
		[Task("GroupingGrid")]
		public static void GroupingGrid(ISmetaDocumentEditView view, MacroSequence macro)
		{
			// The arguments are read before the view check and passed through unchanged.
			string grouping = MacroUtils.KSSmartCast(macro.Arguments["X_GROUPING"]);
			string colAlias = MacroUtils.KSSmartCast(macro.Arguments["X_CALLIAS"]);
			string tabCode = MacroUtils.KSSmartCast(macro.Arguments["X_TABCODE"]);
			string gridCode = MacroUtils.KSSmartCast(macro.Arguments["X_GRIDCODE"]);
			if (view == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			view.SetGroupingGrid(grouping, colAlias, tabCode, gridCode);
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]RecalcRest

		/// <summary>
		/// Пересчитывает остатки и прочерк
		/// </summary>
		/// <param name="model">модель</param>
		/// <param name="view">вид</param>
		/// <param name="macro">макрос</param>
		[Task("RecalcRest")]
		public static async Task RecalcRest(ISmetaDocumentEditModel model, ISmetaDocumentEditView view, MacroSequence macro)
		{
			if (view == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			try
			{
				// The recalculation runs in the view context with a progress text. An exception is
				// shown and logged and ends the whole task, while success completes only the step.
				await TaskBuilder.FromAsync(
					async ct =>
					{
						await model.RecalcRestAsync(ct);
					}).RunInViewContext(view.ViewContext, "Выполняется пересчет...");
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowAndLogError("Ошибка при пересчете остатков", ex);
				macro.InvokeTaskComplete(true);
				return;
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]StartSqlProcess

		/// <summary>
		/// старт хранимой процедуры сравнения строк в гриде
		/// </summary>
		/// <param name="macro">Макрос</param>
		/// <param name="model">Модель</param>
		/// <param name="view">Вид</param>
		[Task("StartSqlProcess")]
		public static async Task StartSqlProcess(MacroSequence macro, ISmetaDocumentEditModel model, ISmetaDocumentEditView view)
		{
			if (view == null)
			{
				macro.InvokeStepComplete();
				return;
			}
			string argNames = macro.Arguments.ContainsKey("X_PARAMNAMES") ? (string)macro.Arguments["X_PARAMNAMES"] : null;
			KSAdapterClass argValues = macro.Arguments.ContainsKey("X_PARAMVALUES") ? ((KSAdapterClass)macro.Arguments["X_PARAMVALUES"]) : null;
			macro.ClearMacroArguments("X_PARAMNAMES", "X_PARAMVALUES");
			((SmetaDocumentEditIdentifier)model.OutcomeIdentifier).FilterData.ObjectParameters = MacroUtils.GetObjectParameters(argNames, argValues);
			try
			{
				await TaskBuilder.FromAsync<HtmlResult>(
					async ct =>
					{
						// The returned HtmlResult is not inspected; only an exception changes the
						// outcome.
						return await model.StartSqlProcess(ct);
					}).RunInViewContext(view.ViewContext, "Выполняется проверка...");
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowAndLogError("Ошибка при проверке", ex);
				macro.InvokeTaskComplete(true);
				return;
			}
			macro.InvokeStepComplete();
		}
		#endregion

		#region [+]Smeta.Document.Close

		/// <summary>
		/// Закрыть представление документа
		/// </summary>
		/// <param name="view">Представление</param>
		/// <param name="macro">Макрос</param>
		[Task("Smeta.Document.Close")]
        public static void SmetaDocumentClose(IView view, MacroSequence macro)
		{
			// The step completes before the view closes, and the close is not awaited.
			macro.InvokeStepComplete();
			view.CloseViewAsync(default);
		}
		#endregion

		#region [+]Smeta.Document.UpGridRow

		/// <summary>
		/// Поднять строку в гриде
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="view">Представление</param>
		/// <param name="controlSchema">Схема колонки</param>
		[Task("Smeta.Document.UpGridRow")]
        public static void UpGridRow(IDocumentEditModel model, IDocumentEditView view, ControlSchema2 controlSchema)
		{
			// The table comes from the schema when one is given, otherwise from the view's current
			// data source.
			string dataSource = (controlSchema == null) ? view.GetDataSourceName() : controlSchema.TableName;
			if (string.IsNullOrEmpty(dataSource))
			{
				return;
			}
			if (view.ViewContext.IsDisposed)
			{
				return;
			}
			int rowIndex = view.GetActiveRowIndex();
			if (!model.Outcome.Data.Tables.Contains(dataSource))
			{
				return;
			}
			DataTable table = model.Outcome.Data.Tables[dataSource];
			// Index 0 cannot move up, and -1 means there is no active row.
			if (rowIndex == 0 || rowIndex == -1)
			{
				return;
			}
			// The move copies the values into a new row, removes the old row and inserts the copy
			// one place higher, so active row 3 becomes row 2 and stays active. The copy enters
			// the table as a newly added row.
			DataRow row = table.NewRow();
			row.ItemArray = table.Rows[rowIndex].ItemArray;
			table.Rows.RemoveAt(rowIndex);
			table.Rows.InsertAt(row, rowIndex - 1);
			view.SetActiveRow(dataSource, rowIndex - 1, false);
		}
		#endregion

		#region [+]Smeta.Document.DownGridRow

		/// <summary>
		/// Опустить строку в гриде
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="view">Представление</param>
		/// <param name="controlSchema">Схема колонки</param>
		[Task("Smeta.Document.DownGridRow")]
        public static void DownGridRow(IDocumentEditModel model, IDocumentEditView view, ControlSchema2 controlSchema)
		{
			string dataSource = (controlSchema == null) ? view.GetDataSourceName() : controlSchema.TableName;
			if (string.IsNullOrEmpty(dataSource))
			{
				return;
			}
			if (view.ViewContext.IsDisposed)
			{
				return;
			}
			int rowIndex = view.GetActiveRowIndex();
			if (!model.Outcome.Data.Tables.Contains(dataSource))
			{
				return;
			}
			DataTable table = model.Outcome.Data.Tables[dataSource];
			// The last row cannot move down, and -1 means no active row; otherwise the copy is
			// inserted at rowIndex + 1 and made active.
			if (rowIndex == -1 || rowIndex == table.Rows.Count - 1)
			{
				return;
			}
			DataRow row = table.NewRow();
			row.ItemArray = table.Rows[rowIndex].ItemArray;
			table.Rows.RemoveAt(rowIndex);
			table.Rows.InsertAt(row, rowIndex + 1);
			view.SetActiveRow(dataSource, rowIndex + 1, false);
		}
		#endregion
		#endregion
		#endregion
		#endregion
	}
	#endregion
}
