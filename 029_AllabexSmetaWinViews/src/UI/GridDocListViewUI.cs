/*
 * Shows a list of documents from the model's relational outcome in an upper grid and, below it,
 * either the postings of the active document with their analytics or, for inventory cards,
 * editable history rows. Draw stores the view state and runs Configure, which seeds the load
 * caches, builds both toolbars and binds the grids. Afterwards, activating a document row goes
 * through LoadData, which either refilters tables already loaded or raises LoadProv or
 * LoadHistoryDetails. All grids read one shared DataSet, and changes to cDOCUMENTS and
 * cHISTORY_DETAILS mark rows with UPD and raise DocumentChanged. In inventory-card mode, Enter
 * presses, double clicks, clicks on the dictionary image and leaving edit mode can reach
 * DictionarySelect, which fills the shared m_schemaSelect and calls DictionaryCallEventHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.ViewStates;
using Allabex.Utilities;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Smeta.DomainObjects.ObjectParameters;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using RowExt = Allabex.Core.Utils.RowExt;

namespace Allabex.Smeta.WinViews.UI
{
	using Utils = Allabex.Utilities.Utils;

	/// <summary>
	/// Implements IGridDocListView, so outside code works with it through the events below and
	/// through public methods such as BindingGrids, BindingGridsHist and FinishUpdateOperState.
	/// </summary>
	public class GridDocListViewUI : Core.WinViews.UI.BaseDocumentEditView, IGridDocListView
	{

		#region Private objects

		/// <summary>
		/// Панель инструментов
		/// </summary>
		private UltraToolbarsManager m_toolbar;

		/// <summary>
		/// Toolbar for the history grid, created lazily by ToolbarGridHis; Dispose unhooks it only
		/// if it was created.
		/// </summary>
		private UltraToolbarsManager m_toolbarHis;

		//состояние экрана
		private IViewState m_viewState;

		//Описание метода для вызова редактирования документа
		private Core.DomainObjects.ControlSchema2 m_schemaEdit;

		/// <summary>
		/// Коллекция связей документов, для которых уже произведена загрузка
		/// </summary>
		private List<Int32>  m_loadedDocs;

		/// <summary>
		/// Document links whose history rows are already in cHISTORY_DETAILS; LoadData checks it to
		/// choose between BindingGridsHist and firing LoadHistoryDetails. Reached through
		/// LoadedHist, which creates it on first use.
		/// </summary>
		private List<Int32> m_loadedHist;

		//настроен грид со сведениями о проводках
		private bool m_gridConfig;

		//настроен грид со сведениями о истории документа
		private bool m_gridConfigHist;

		//Описание метода для вызова справочника при редактировании ячейки грида
		private Core.DomainObjects.ControlSchema2 m_schemaSelect;

		/// <summary>
		/// Text of the LINK of the last activated document row with a non-empty link; AddNewRowHis
		/// copies it into LINK_UP so a new history row belongs to that document.
		/// </summary>
		private string m_LinkDoc;
		#endregion

		#region Constructor

		public GridDocListViewUI()
		{
			InitializeComponent();
		}

		#endregion

		#region Public objects and events

		/// <summary>
		/// Every grid binds to tables of this DataSet: cDOCUMENTS, cPROV, cANALITIC and
		/// cHISTORY_DETAILS. The cast requires Model.Outcome to be a RelationalOutcome and throws
		/// for any other outcome type.
		/// </summary>
		private DataSet Data
		{
			get { return ((Core.Data.RelationalOutcome) Model.Outcome).Data; }
		}

		/// <summary>
		/// Raised by FireLoadOperations for a document link not yet in LoadedDocs, carrying the
		/// link, Identifier.ApCode and the analytic link chosen in LoadData.
		/// </summary>
		public event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadProv;

		/// <summary>
		/// Raised by FireLoadHistoryDetails for an inventory-card row whose link is not yet in
		/// LoadedHist.
		/// </summary>
		public event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadHistoryDetails;

		public event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> PrintList;

		/// <summary>
		/// Raised by the REFRESH tool only for REESTR_REST_DETAILS and INVENTORY_CARD, with the
		/// identifier's object parameters.
		/// </summary>
		public event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> UpdateOperRests;
		/// <summary>
		/// Raised through SetEditState when the table handlers see an added, deleted or committed
		/// row, or a change in a column other than CHECKED and UPD.
		/// </summary>
		public event ViewEventHandler<IGridDocListView, EventArgs> DocumentChanged;
		/// <summary>
		/// Raised only from LoadHistoryDetailsField, with the hoz code carried in ApCode.
		/// </summary>
		public event ViewEventHandler<IGridDocListView, GridDocListViewEventArgs> LoadHistoryDetailsFields;

		#endregion

		#region Properties

		/// <summary>
		/// ObjectCode of this identifier chooses the toolbar buttons, the editing behaviour and the
		/// detail mode throughout the class.
		/// </summary>
		private GridDocListIdentifier Identifier
		{
			get { return (GridDocListIdentifier) Model.OutcomeIdentifier; }
		}

		private DomainModels.Documents.ISmetaDocumentEditModel SmetaDocumentEditModel
		{
			get { return (DomainModels.Documents.ISmetaDocumentEditModel) Model; }
		}

		/// <summary>
		/// Set by ToggleOperationList just before RowActivated; while it is true,
		/// gridDoc_AfterRowActivate ignores row activations.
		/// </summary>
		private bool OpeningInfo { get; set; }

		/// <summary>
		/// Document links whose postings are already in cPROV; created on first access and reset by
		/// RefreshViewAsync and FinishUpdateOperState.
		/// </summary>
		public List<int> LoadedDocs
		{
			get
			{
				return m_loadedDocs ?? (m_loadedDocs = new List<int>());
			}
		}

		public List<int> LoadedHist
		{
			get { return m_loadedHist ?? (m_loadedHist = new List<int>()); }
		}

		/// <summary>
		/// Created on first access, docked in ksPanelData and kept hidden until ToolbarConfigure
		/// fills it and shows it.
		/// </summary>
		public UltraToolbarsManager ToolbarGrid
		{
			get
			{
				if (m_toolbar == null)
				{
					m_toolbar = ToolbarUtils.CreateToolbarsManager(ksPanelData, true);
					m_toolbar.Visible = false;
				}
					
				return m_toolbar;
			}
		}

		/// <summary>
		/// Created on first access in the panel that holds the postings and history grids;
		/// ToolbarConfigureHis and LoadData keep it hidden.
		/// </summary>
		public UltraToolbarsManager ToolbarGridHis
		{
			get
			{
				if (m_toolbarHis == null)
				{
					m_toolbarHis = ToolbarUtils.CreateToolbarsManager(splitContainerSecond.Panel1, true);
					m_toolbarHis.Visible = false;

				}
					

				return m_toolbarHis;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Начальная настройка гридов и разделителей панелей
		/// </summary>
		public void Initialize()
		{
			// Called from Configure before any grid is bound.
			gridDocuments.AdditionalTune();
			gridProv.AdditionalTune();
			gridAnalytics.AdditionalTune();
			SplitContainerUtils.Configure(splitContainerMain);
			SplitContainerUtils.Configure(splitContainerSecond);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The button set depends on the object code: NEW, DELETE and COPY exist only for
		/// INVENTORY_CARD, REFRESH only for REESTR_REST_DETAILS and INVENTORY_CARD, and INFO only
		/// when the view state sets ButtonShowProv. Each key created here is a case in
		/// ToolbarToolClick; keys with no case of their own go to BaseSmetaViewUI.ToolClickGrid.
		/// </summary>
		private void ToolbarConfigure()
		{
			ToolbarUtils.Configure(ToolbarGrid, "Панель управления!", false);
			ToolbarGrid.Visible = true;

			if (Identifier.ObjectCode == "INVENTORY_CARD")
			{
				var toolTemp = ToolbarUtils.CreateButtonTool(ToolbarGrid, "NEW", "Добавить строку", "NEW", true); //новая строка
				ToolbarUtils.SetShortcut(toolTemp, Shortcut.CtrlIns);
			}

			var toolTemp1 = ToolbarUtils.CreateButtonTool(ToolbarGrid, "EDIT", "Редактировать", "edit", true); //редактировать
			ToolbarUtils.SetShortcut(toolTemp1, Shortcut.CtrlE);
			if (Identifier.ObjectCode == "INVENTORY_CARD")
			{
				var toolTemp2 = ToolbarUtils.CreateButtonTool(ToolbarGrid, "DELETE", "Удалить строку", "DELETE", true); //удалить строку
				ToolbarUtils.SetShortcut(toolTemp2, Shortcut.CtrlDel);
				ToolbarUtils.CreateCopyEntityTool(ToolbarGrid, true, "строку"); //скопировать строку
			}
			ToolbarUtils.CreateButtonTool(ToolbarGrid, "PRINT_LIST", "Печать списка", "print", true); //печать списка
			
			if (Identifier.ObjectCode == "REESTR_REST_DETAILS" || Identifier.ObjectCode == "INVENTORY_CARD")
			{
				ToolbarUtils.CreateRefreshTool(ToolbarGrid, true); //обновить сведения
			}

			ToolbarUtils.CreateButtonTool(ToolbarGrid, "FILTER", "Автофильтр", "filter", true); //автофильтр

			// INFO is a state button bound to F8; ToolbarToolClick maps it to ToggleOperationList,
			// which opens or collapses the lower panel.
			var state = m_viewState as GridDocListViewState;
			if (state != null && state.ButtonShowProv)
			{
				var infoButton = ToolbarUtils.CreateStateButtonTool(ToolbarGrid, "INFO", "Дополнительная информация", true);
				ToolbarUtils.SetShortcut(infoButton, Shortcut.F8);
				ToolbarUtils.SetImage(infoButton, "info");
			}

			// A new subscription is added on every call, so Configure must run only once per view
			// or each click would be handled more than once.
			ToolbarGrid.ToolClick += ToolbarToolClick;
		}

		/// <summary>
		/// Only PRINT_LIST is created here; the DELETE, COPY and NEW cases in ToolbarToolClickHis
		/// are reached only if tools with those keys exist on this toolbar.
		/// </summary>
		private void ToolbarConfigureHis()
		{
			ToolbarUtils.Configure(ToolbarGridHis, "Панель управления!", false);
			ToolbarGridHis.Visible = false;

			ToolbarUtils.CreateButtonTool(ToolbarGridHis, "PRINT_LIST", "Печать списка", "print", true); //печать списка

			ToolbarGridHis.ToolClick += ToolbarToolClickHis;
		}

		/// <summary>
		/// Binds cDOCUMENTS, applies the view state's column schema, styles the CHECKED column and
		/// the number masks, and for INVENTORY_CARD wires the editing handlers and change tracking.
		/// It has to run after m_viewState is set, because VisibleFields, ButtonShowProv and
		/// ShowMode come from it.
		/// </summary>
		private void GridsConfigure()
		{
			//метод для вызова выбора аналитического признака при редактировании ячейки грида
			m_schemaSelect = new Core.DomainObjects.ControlSchema2
			{
				DictionaryCode = string.Empty,
				ControlDictionaryMethod = new Core.DomainObjects.Functions {Items =
					new[]
					{
						new Core.DomainObjects.FunctionsFunction
						{
							// DictionarySelect writes Param[0], [1], [2], [4] and [5] by index, so
							// inserting or reordering entries here would change which value each
							// parameter receives.
							Name = "getDictSV",
							Param = new Core.DomainObjects.FunctionsFunctionParam[]
								{
								new Core.DomainObjects.FunctionsFunctionParam{Name = "DictObject", Type = "string", Value = string.Empty	},
								new Core.DomainObjects.FunctionsFunctionParam{Name = "DictFields", Type = "string", Value = string.Empty	},
								new Core.DomainObjects.FunctionsFunctionParam{Name = "DocFields", Type = "string", Value = string.Empty	},
								new Core.DomainObjects.FunctionsFunctionParam{Name = "Mode", Type = "string", Value = "0" },
								new Core.DomainObjects.FunctionsFunctionParam{Name = "ParamNames", Type = "string", Value = "@cWhere" },
								new Core.DomainObjects.FunctionsFunctionParam{Name = "ParamValues", Type = "string", Value = string.Empty },
                                new Core.DomainObjects.FunctionsFunctionParam{Name = "DisableAddNew", Type = "string", Value = "1" },
							}
						}
					}
				},

				ControlLostFocusMethod = new Core.DomainObjects.Functions
				{
					Items = new[]
						{
							new Core.DomainObjects.FunctionsFunction
							{
								Name = "Valid"
							}
						}
				}
			};

			// For INVENTORY_CARD the row initializer colours and locks rows by CALCULATE, and the
			// second argument of SetColumnProperties becomes false.
			var  doc = true;
		   
			if (Identifier.ObjectCode == "INVENTORY_CARD")
			{
				gridDocuments.UltraGrid.InitializeRow += gridDoc_InitializeRow;
				doc = false;
			}

			// The history grid shares a panel with gridProv; it starts hidden and LoadData
			// switches between the two.
			gridHistory.Visible = false;	


			// The data source is set first because the band's columns, such as CHECKED and
			// SUMMA_AP, exist only once the grid is bound.
			gridDocuments.UltraGrid.DataSource = Data.Tables["cDOCUMENTS"];
			gridDocuments.UltraGrid.SetColumnProperties(false, doc  );
			gridDocuments.UltraGrid.SetAppearance(0); //ничего не добавлять

			//привязка к схеме отображения, указанной при регистрации, и сохранённой в состоянии

			var viewState = m_viewState as GridDocListViewState;
			if (viewState != null)
			{
				// The view state's visible fields are copied into a key-to-text dictionary, the
				// same shape as the fixed schemas passed for the postings, analytics and history
				// grids.
				var @visibleFields = viewState.VisibleFields.ToDictionary(field => field.Key, field => field.Value);
				gridDocuments.UltraGrid.DisplayLayout.ApplyVisualSchema(@visibleFields, SortAndGroupApplyType.Simple);
			}
		
			gridDocuments.UltraGrid.DisplayLayout.Bands[0].AutoSizeColumnsByTextLength();

			// Postings and analytics are configured now only if both tables already exist;
			// otherwise BindingGrids configures them later, while m_gridConfig is still false.
			if (Data.Tables.Contains("cANALITIC") && Data.Tables.Contains("cPROV"))
			{
				ConfigureGridProvAnalytic();
			}


			// CHECKED is the row selection that the DELETE tools read through
			// GridUtils.GetCheckedLinks; it becomes an editable checkbox with a locked width, no
			// row filter and no entry in the column chooser.
			var checkedColumn = gridDocuments.UltraGrid.DisplayLayout.Bands[0].Columns["CHECKED"];
			checkedColumn.Style = ColumnStyle.CheckBox;
			checkedColumn.CellClickAction = CellClickAction.Edit;
			checkedColumn.CellActivation = Activation.AllowEdit;
			checkedColumn.Width = 30;
			checkedColumn.AllowRowFiltering = DefaultableBoolean.False;
			checkedColumn.LockedWidth = true;
			checkedColumn.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
			checkedColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;

			if (Identifier.ObjectCode == "INVENTORY_CARD")
			{
				GridUtils.SetMaskInput(gridDocuments.UltraGrid.DisplayLayout.Bands[0].Columns["SUMMA_AP"], "0.00");



				// These handlers drive keyboard entry and dictionary calls in the documents grid;
				// Dispose removes them again.
				gridDocuments.UltraGrid.KeyPress += grid_KeyPress;
				gridDocuments.UltraGrid.AfterCellActivate += grid_AfterCellActivate;
				gridDocuments.UltraGrid.CellChange += grid_CellChange;
				gridDocuments.UltraGrid.AfterExitEditMode += grid_AfterExitEditMode;
				gridDocuments.UltraGrid.AfterEnterEditMode += grid_AfterEnterEditMode;

				// Change tracking is attached here only for inventory cards; RefreshViewAsync
				// attaches it for any object code.
				SubscribeToDataChanging(Data.Tables["cDOCUMENTS"]);
				SubscribeToDataChanging(Data.Tables["cHISTORY_DETAILS"]);
			}
		
			
			// Masks are chosen by a substring of the upper-cased key: a key containing SUM gets
			// two decimals and one containing QTY gets four. A key containing both, such as
			// SUM_QTY, ends with the four-decimal mask because that check runs second.
			foreach (var column in gridDocuments.UltraGrid.DisplayLayout.Bands[0].Columns)
			{
			 
				if (column.Key.ToUpper().Contains("SUM"))
				{
					                        //маска ввода для грида
					GridUtils.SetMaskInput(column, "0.00");
				}
				if (column.Key.ToUpper().Contains("QTY"))
				{
					//маска ввода для грида
					GridUtils.SetMaskInput(column, "0.0000");
				}
			}

			//Показать информацию о проводках документа при активации элемента грида
			gridDocuments.UltraGrid.AfterRowActivate += gridDoc_AfterRowActivate;
			// A double click on a document opens either the dictionary or the document editor; a
			// double click on a posting opens the document that the posting belongs to.
			gridDocuments.UltraGrid.DoubleClickCell += gridDoc_DoubleClickCell;
			gridProv.UltraGrid.AfterRowActivate += gridProv_AfterRowActivate;
			gridProv.UltraGrid.DoubleClickCell += gridProvod_DoubleClickCell;

			gridDocuments.Configure((GridSettingsMask)128);

			foreach (var gridColumn in this.gridAnalytics.UltraGrid.DisplayLayout.Bands[0].Columns)
				gridColumn.SortIndicator = SortIndicator.Disabled;

			// ButtonShowProv starts with the lower panel collapsed, so the INFO button opens it.
			// In ShowMode prov the postings grid is hidden and its activation handler removed;
			// analytics then follow the documents grid through GridAnalyticActivate in
			// BindingGrids.
			if (viewState != null)
			{
				if (viewState.ButtonShowProv)
				{
					splitContainerMain.Panel2Collapsed = true;
				}
				if (viewState.ShowMode == "prov")
				{
					this.gridProv.UltraGrid.AfterRowActivate -= this.gridProv_AfterRowActivate;
					splitContainerSecond.Panel1Collapsed = true;
					gridProv.Visible = false;
				}
			}

		}

		/// <summary>
		/// Binds and captions the postings and analytics grids, then sets m_gridConfig so
		/// BindingGrids does not run it again and attach the InitializeRow handler a second time.
		/// </summary>
		private void ConfigureGridProvAnalytic()
		{
			this.gridAnalytics.UltraGrid.InitializeRow += gridAnalytic_InitializeRow;

			this.gridAnalytics.UltraGrid.DataSource = this.Data.Tables["cANALITIC"];
 		   
			this.gridProv.UltraGrid.DataSource = this.Data.Tables["cPROV"];

		   this.gridProv.UltraGrid.SetColumnProperties(false, true);
			this.gridProv.UltraGrid.SetAppearance(0); //ничего не добавлять

			this.gridAnalytics.UltraGrid.SetColumnProperties(false, true);
			this.gridAnalytics.UltraGrid.SetAppearance(0); //ничего не добавлять

			var dictionaryProv = new Dictionary<string, string>
										 {
											{"DT", "Дебет"},
											{"KT", "Кредит"},
											{"SUMMA", "Сумма"},
                                            {"QUANTITY", "Количество"},
											{"JO_CODE", "ЖО"},
											{"COMMENT", "Комментарий"}
										 };

			// DB_KR gets an empty header; its value also sets each analytics row's colour in
			// gridAnalytic_InitializeRow.
			var dictionaryAnalytics = new Dictionary<string, string>
										 {
											{"DB_KR", string.Empty},
											{"NAME_AP", "Аналитика"},
											{"CODE_AP", "Код признака"},
											{"INFO_AP", "Расшифровка"}
										 };

			this.gridProv.UltraGrid.DisplayLayout.ApplyVisualSchema(dictionaryProv, SortAndGroupApplyType.Simple);
			this.gridAnalytics.UltraGrid.DisplayLayout.ApplyVisualSchema(dictionaryAnalytics, SortAndGroupApplyType.Simple);

			this.gridProv.UltraGrid.DisplayLayout.Bands[0].AutoSizeColumnsByTextLength();
			this.gridAnalytics.UltraGrid.DisplayLayout.Bands[0].AutoSizeColumnsByTextLength();

			this.m_gridConfig = true;
		}
		/// <summary>
		/// Called lazily from BindingGridsHist the first time history is shown; m_gridConfigHist
		/// keeps the handlers below from being attached twice. BeginUpdate and EndUpdate hold back
		/// painting while the grid is rebound and styled.
		/// </summary>
		private void ConfigureGridHistory()
		{
			gridHistory.UltraGrid.BeginUpdate();
			this.gridHistory.UltraGrid.DataSource = this.Data.Tables["cHISTORY_DETAILS"];
			this.gridHistory.UltraGrid.SetColumnProperties(false, false);
			this.gridHistory.UltraGrid.SetAppearance(0); //ничего не добавлять

			var dictionaryHist = new Dictionary<string, string>
										 {
											{"CHECKED", "M"},
											{"NAME_ACT", "Наименование"},
											{"" +
											 "VALUE", "Значение"}
										 };

			
			gridHistory.UltraGrid.DisplayLayout.ApplyVisualSchema(dictionaryHist, SortAndGroupApplyType.Simple);
			gridHistory.UltraGrid.DisplayLayout.Bands[0].AutoSizeColumnsByTextLength();
			gridHistory.UltraGrid.KeyPress += grid_KeyPressHis;
			gridHistory.UltraGrid.AfterCellActivate += grid_AfterCellActivateHis;
			gridHistory.UltraGrid.CellChange += grid_CellChangeHis;
			gridHistory.UltraGrid.AfterExitEditMode += grid_AfterExitEditModeHis;
			gridHistory.UltraGrid.AfterEnterEditMode += grid_AfterEnterEditModeHis;
		   
			// The history grid's editing handlers mirror those of the documents grid but act on
			// gridHistory; a double click asks for the NAME_ACT dictionary.
			gridHistory.UltraGrid.DoubleClickCell += gridDoc_DoubleClickCellHis;

			var checkedColumn = gridHistory.UltraGrid.DisplayLayout.Bands[0].Columns["CHECKED"];
			checkedColumn.Style = ColumnStyle.CheckBox;
			checkedColumn.CellClickAction = CellClickAction.Edit;
			checkedColumn.CellActivation = Activation.AllowEdit;
			checkedColumn.Width = 30;
			checkedColumn.AllowRowFiltering = DefaultableBoolean.False;
			checkedColumn.LockedWidth = true;
			checkedColumn.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
			checkedColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
			gridHistory.UltraGrid.EndUpdate();

			this.m_gridConfigHist = true;
		}

		/// <summary>
		/// Hides the base Configure. Seeds one load cache with Identifier.LinkDoc according to
		/// FirstLoad, so when that document row is activated, LoadData binds it directly instead of
		/// raising a load event. It then builds the toolbars, the grids and the shared edit schema.
		/// </summary>
		new private void Configure()
		{
			Initialize();
			if (Identifier.FirstLoad == "DOC")
			{
				LoadedDocs.Add(Identifier.LinkDoc);
			}
			else
			{
				LoadedHist.Add(Identifier.LinkDoc);
			}
			ToolbarConfigure();
			ToolbarConfigureHis();
			GridsConfigure();

			//метод для вызова окна редактирования документа, при вызове скрипта
			this.m_schemaEdit = new Core.DomainObjects.ControlSchema2
			{
				DictionaryCode = string.Empty,
				ControlDictionaryMethod = new Core.DomainObjects.Functions
				{
					Items = new[]
						{
							new Core.DomainObjects.FunctionsFunction
							{
								// Param[0] (ObjCode) is overwritten with the document's object
								// code before each edit call, in both DocEditCalling and
								// gridProvod_DoubleClickCell.
								Name = "EditDocSVSmeta",
								Param = new Core.DomainObjects.FunctionsFunctionParam[]
									{
										new Core.DomainObjects.FunctionsFunctionParam{Name = "ObjCode", Type = "string", Value = string.Empty},
										new Core.DomainObjects.FunctionsFunctionParam{Name = "EditMode", Type = "string", Value = "edit"},
									}
							}
						}
				}
			};
		}

		/// <summary>
		/// m_viewState must be stored before Configure, because the toolbar and grid setup read
		/// ButtonShowProv, VisibleFields and ShowMode from it; the base Draw runs last.
		/// </summary>
		public override void Draw(IViewState viewState)
		{
			m_viewState = viewState;
			((Form)this).ScaleForm(); //выполнить масштабирование формы
			((Control)this).SetPlatformSpecificFont(); //выполнить установку шрифта
			this.Configure(); //выполнить конфигурирование формы
			base.Draw(viewState);
		}

		//при двойном щелчке на элементе сетки с информацией о проводках
		//окрывается окно документа, связанного с проводкой

		private void gridProvod_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
		{
			//Если текущая запись не найдена выходим
			var grid = ((UltraGrid)sender);
			// Double clicks without an active data row do nothing.
			var activeRow = grid.ActiveRow;
			if (activeRow == null || !activeRow.IsDataRow)
				return;

			//получить линк связанного документа
			var linkDoc = (int)activeRow.GetCellValue("DOC_LINK");

			//выяснить код типа связанного документа
			var objectCode = Data.Tables["cDOCUMENTS"].AsEnumerable().First(r => RowExt.FieldInt(r, "LINK") == linkDoc)["OBJECT_CODE"].ToString();

			// objectCode was found in cDOCUMENTS by matching LINK to the posting's DOC_LINK; First
			// throws InvalidOperationException when no document has that link.
			m_schemaEdit.ControlDictionaryMethod.Items[0].Param[0].Value = objectCode;

			((Core.DomainModels.Documents.IDocumentEditModel)SmetaDocumentEditModel).Outcome.Link = linkDoc.ToString(CultureInfo.InvariantCulture);
			// LINK_OPER and LINK_PROV of the posting are cast to int, so both cells must hold
			// non-null Int32 values.
			SmetaDocumentEditModel.OperationLink = (int)activeRow.GetCellValue("LINK_OPER");
			SmetaDocumentEditModel.ProvodLink = (int)activeRow.GetCellValue("LINK_PROV");

			//выполнить вызов скрипта редактирования документа
			var args = new DictionaryArguments
			{
				ControlSchema = m_schemaEdit,
				ControlStateInfo = new ControlStateInfo { State = ControlState.Edit },
				
			};
			// The sender is null; the call passes through the base view's dictionary mechanism
			// with the edit schema in Edit state.
			DictionaryCallEventHandler(null, args);
		}

		//при двойном щелчке на элементе сетки со сведениями о документах
		//окрывается окно редактирования документа
		private void gridDoc_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
		{
			// A row whose CALCULATE is 0 is edited in place, so a double click asks for the cell's
			// dictionary in Select state. Other rows, and grids without CALCULATE, open the
			// document editor. For inventory cards, DictionarySelect makes no call when the column
			// is not HOZ_CODE or NAME_ACT.
			if (e.Cell.Band.Columns.Exists("CALCULATE") && e.Cell.Row.GetCellValue("CALCULATE").ToString() == "0")
			{
					gridDocuments.NeedDictionaryCall = true;
					DictionarySelect(gridDocuments, e.Cell, ControlState.Select);


			}
			else
				DocEditCalling((UltraGrid) sender);
		}

		private void gridDoc_DoubleClickCellHis(object sender, DoubleClickCellEventArgs e)
		{
			// For inventory cards, DictionarySelect itself rejects columns other than HOZ_CODE and
			// NAME_ACT.
			if (e.Cell.Band.Columns.Exists("NAME_ACT"))
			{
				gridHistory.NeedDictionaryCall = true;
				DictionarySelect(gridHistory, e.Cell, ControlState.Select);
			}
		}

		/// <summary>
		/// Every tracked data change ends here; the event carries no arguments.
		/// </summary>
		private void SetEditState()
		{
			ViewEventUtils.Fire<IGridDocListView, EventArgs>(DocumentChanged, this, null);
		}

		/// <summary>
		/// RowDeleted shares table_RowChanged. Each call adds another set of handlers, and
		/// UnsubscribeFromDataChanging removes one set.
		/// </summary>
		public void SubscribeToDataChanging(DataTable table)
		{
			table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
			table.RowDeleted += new DataRowChangeEventHandler(table_RowChanged);
			table.ColumnChanged += new DataColumnChangeEventHandler(table_ColumnChanged);
		}

		public void UnsubscribeFromDataChanging(DataTable table)
		{
			table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
			table.RowDeleted -= new DataRowChangeEventHandler(table_RowChanged);
			table.ColumnChanged -= new DataColumnChangeEventHandler(table_ColumnChanged);
		}

		void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// Plain value changes are handled in table_ColumnChanged, so only actions such as Add,
			// Delete and Commit continue here. AcceptChanges after adding or copying a row raises
			// Commit for that row, which also reaches SetEditState.
			if (e.Action == DataRowAction.Change 
				|| e.Action == DataRowAction.ChangeOriginal 
				|| e.Action == DataRowAction.ChangeCurrentAndOriginal)
			{
				return;
			}

			// A change in history also sets UPD = 1 on the active document row, flagging the
			// parent document as modified.
			if (e.Row.Table.TableName == "cHISTORY_DETAILS" && gridDocuments.UltraGrid.ActiveRow.IsDataRow)
			{
				gridDocuments.UltraGrid.ActiveRow.GetDataRow()["UPD" ] = 1;
			}
			SetEditState();
		}

		void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// CHECKED changes are selection only and raise nothing. UPD changes are skipped
			// because this handler writes UPD itself; without this check the write below would run
			// the handler again.
			if (e.Row.Table.Columns.Contains("CHECKED") && e.Column.ColumnName.Equals("CHECKED", StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			if (e.Row.Table.Columns.Contains("UPD") && e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
			{
				return;
			}

			SetEditState();
			// Example: editing SUMMA_AP in cDOCUMENTS raises DocumentChanged, then sets that row's
			// UPD to "1", which re-enters this method and stops at the UPD check.
			if (e.Row.Table.Columns.Contains("UPD") && !e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
			{
				e.Row["UPD"] = "1";
			}

			
			// Same parent marking as in table_RowChanged.
			if (e.Row.Table.TableName == "cHISTORY_DETAILS" && gridDocuments.UltraGrid.ActiveRow.IsDataRow)
			{
				gridDocuments.UltraGrid.ActiveRow.GetDataRow()["UPD"] = 1; 
			}
		}

		/// <summary>
		/// Opens the editor for the active document row; a row whose LINK is 0 is ignored, and the
		/// cast requires LINK to be a non-null Int32.
		/// </summary>
		private void DocEditCalling(UltraGrid grid)
		{
			var activeRow = grid.ActiveRow;
			if (activeRow == null || !activeRow.IsDataRow)
				return;

			//получить первичный ключ документа
			var linkCellValue = (int)activeRow.GetCellValue("LINK");
			if (linkCellValue == 0) return;

			//Вычислить тип текущего документа 
			string objectCode = activeRow.GetCellValue("OBJECT_CODE").ToString();

			m_schemaEdit.ControlDictionaryMethod.Items[0].Param[0].Value = objectCode;

			((Core.DomainModels.Documents.IDocumentEditModel)SmetaDocumentEditModel).Outcome.Link = linkCellValue.ToString(CultureInfo.InvariantCulture);

			var viewState = m_viewState as GridDocListViewState;
			if (viewState != null)
			{
				// In ShowMode prov, the operation and posting links are read from OPER_LINK and
				// LINK_PROV of the row; otherwise both are reset to 0, so values from an earlier
				// call do not stay in the model.
				SmetaDocumentEditModel.OperationLink = viewState.ShowMode == "prov" ?(int)activeRow.GetCellValue("OPER_LINK") : 0;
				SmetaDocumentEditModel.ProvodLink = viewState.ShowMode == "prov" ? (int)activeRow.GetCellValue("LINK_PROV") : 0;
			}

			//выполнить вызов редактирования документа
			var args = new DictionaryArguments
						 {
							 ControlSchema = m_schemaEdit,
							 ControlStateInfo = new ControlStateInfo { State = ControlState.Edit }
						 };
			DictionaryCallEventHandler(null, args);
		}

		//при активации записи обновляется сведения о проводках

		private void gridDoc_AfterRowActivate(object sender, EventArgs e)
		{
			// Details load only while the lower panel is open; when it is collapsed,
			// ToggleOperationList loads them as it opens the panel.
			if (splitContainerMain.Panel2Collapsed || OpeningInfo)
				return;

			UltraGridRow row = ((UltraGrid)sender).ActiveRow;
			if (row == null || !row.IsDataRow)
				return;

			object link = row.GetCellValue("LINK");

			// A non-empty LINK is remembered for AddNewRowHis, then LoadData binds or requests
			// that document's details.
			if (!Utils.IsNullOrDBNullOrEmpty(link.ToString()))
			{
				m_LinkDoc = link.ToString();
				LoadData((UltraGrid)sender);
			}
			else
			{
				var provTable = Data.Tables["cPROV"];
				// An empty key matches only postings that have no document link.
				provTable.DefaultView.RowFilter = "DOC_LINK IS NULL";
				// When no posting matches, the analytics view is refiltered to LINK_G2 = -900, so
				// it no longer follows the previously active posting.
				if(provTable.DefaultView.Count == 0)
					Data.Tables["cANALITIC"].DefaultView.RowFilter = "LINK_G2=" + -900;
			}
		}

		/// <summary>
		/// Attached only for inventory cards. A CALCULATE of 0 colours the row with
		/// SmetaOperationViewUI.ColorDt, and a positive CALCULATE sets every cell to ActivateOnly,
		/// which IsAllowDictionSelect and DictionarySelect treat as not editable. Both checks treat
		/// the cell value as an Int32.
		/// </summary>
		private static void gridDoc_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			if (e.Row == null || !e.Row.IsDataRow)
				return;

			if (!e.Row.Band.Columns.Exists("CALCULATE"))
				return;
			if (e.Row.GetCellValue("CALCULATE").Equals(0))
			{
				e.Row.Appearance.BackColor = SmetaOperationViewUI.ColorDt;
			}
			if ((int)e.Row.GetCellValue("CALCULATE") > 0)
			{
				foreach (var cell in e.Row.Cells)
				{
					cell.Activation = Activation.ActivateOnly;
				}
			}
		}

		/// <summary>
		/// Decides which lower grid to show for the active document and whether its data must be
		/// requested. apLink starts as Identifier.Link and is replaced by the row's AP_LINK when
		/// that column exists and parses. Example: Link "15" with AP_LINK 42 gives 42; with AP_LINK
		/// DBNull the text is empty, TryParse fails and 15 stays.
		/// </summary>
		private void LoadData(UltraGrid grid)
		{
			var activeRow = grid.ActiveRow;
			if (activeRow == null || !activeRow.IsDataRow)
				return;

			var linkDoc = (int)activeRow.GetCellValue("LINK");
			var apLink = int.Parse(Identifier.Link);
			if (GridUtils.GetDataRow(activeRow).Table.Columns.Contains("AP_LINK"))
			{
				int rowApLink;
				if (int.TryParse(activeRow.GetCellValue("AP_LINK").ToString(), out rowApLink))
					apLink = rowApLink;
			}
			if (Identifier.ObjectCode == "INVENTORY_CARD")
			{
				// CALCULATE "1" shows postings; any other value, including the 0 given to rows
				// created by NEW and COPY, shows the history grid.
				if (activeRow.GetCellValue("CALCULATE").ToString() == "1")
				{
					gridProv.Visible = true;
					gridHistory.Visible = false;
					ToolbarGridHis.Visible = false;
					// Cached links are only refiltered; for others LoadProv is raised.
					// BindingGrids records the link when it runs, so later activations of that row
					// skip the event.
					if (LoadedDocs.Contains(linkDoc))
					{
						BindingGrids(linkDoc);
					}
					else //данные по проводкам ещё не загружены
					{
						FireLoadOperations(linkDoc, apLink);
					}
				}
				else
				{
					gridProv.Visible = false;
					gridHistory.Visible = true;
					ToolbarGridHis.Visible = false;
					if (LoadedHist.Contains(linkDoc))
					{
						BindingGridsHist(linkDoc);
					}
					else //данные по истории ещё не загружены
					{
						FireLoadHistoryDetails(linkDoc);
					}
					
				}
			}
			else //обычная авизовка
			{
				// Other object codes always use the postings grid.
				gridProv.Visible = true;
				gridHistory.Visible = false;
				if (LoadedDocs.Contains(linkDoc))
				{
					BindingGrids(linkDoc);
				}
				else //данные по проводкам ещё не загружены
				{
					FireLoadOperations(linkDoc, apLink);
				}
				
			}
		}

		//выводит данные об аналитике выбранной проводки

		private void gridProv_AfterRowActivate(object sender, EventArgs e)
		{
			// Filters analytics to the posting's LINK_G2; the cast requires a non-null Int32
			// value.
			UltraGridRow row = ((UltraGrid)sender).ActiveRow;
			if (row == null || !row.IsDataRow)
				return;

			var link = (int)row.GetCellValue("LINK_G2");

			Data.Tables["cANALITIC"].DefaultView.RowFilter = "LINK_G2=" + link;
		}

		private static void gridAnalytic_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			if (e.Row == null || !e.Row.IsDataRow)
				return;

			// Rows whose DB_KR is "Дт" use ColorDt; any other value, including DBNull, uses
			// ColorKt.
			e.Row.Appearance.BackColor = e.Row.GetCellValue("DB_KR").Equals("Дт") ? SmetaOperationViewUI.ColorDt : SmetaOperationViewUI.ColorKt;
		}

		/// <summary>
		/// Called from LoadData for cached links and public for outside callers. It records the
		/// link, configures the postings and analytics grids on first use, and filters postings by
		/// DOC_LINK.
		/// </summary>
		public void BindingGrids(int linkDoc)
		{
			if (!LoadedDocs.Contains(linkDoc))
			   LoadedDocs.Add(linkDoc);
			if (!m_gridConfig)
				ConfigureGridProvAnalytic();
			var state = m_viewState as GridDocListViewState;
			// In ShowMode prov the postings filter is left as it is, and analytics follow the
			// LINK_PROV of the documents grid's active row.
			if (state != null && state.ShowMode == "prov")
			{
				GridAnalyticActivate(gridDocuments.UltraGrid);
				return;
			}
			
			var provTable = Data.Tables["cPROV"];
			provTable.DefaultView.RowFilter = "DOC_LINK=" + linkDoc;
			if (provTable.DefaultView.Count == 0)
				Data.Tables["cANALITIC"].DefaultView.RowFilter = "LINK_G2=" + -900;
		}

		/// <summary>
		/// Shows the history rows whose LINK_UP equals the document link, configuring the history
		/// grid on first use; analytics are refiltered to LINK_G2 = -900 so they drop the previous
		/// posting.
		/// </summary>
		public void BindingGridsHist(int linkDoc)
		{
			if (!LoadedHist.Contains(linkDoc))
				LoadedHist.Add(linkDoc);
			if (!this.m_gridConfigHist)
				ConfigureGridHistory();

			var histTable = this.Data.Tables["cHISTORY_DETAILS"];
			histTable.DefaultView.RowFilter = "LINK_UP=" + linkDoc;
			Data.Tables["cANALITIC"].DefaultView.RowFilter = "LINK_G2=" + -900;

		}

		/// <summary>
		/// Rebinds all four grids to the tables of the current outcome and attaches change tracking
		/// again. Both caches are reset to just Identifier.LinkDoc, so the details of every other
		/// document are requested again after a refresh. cHISTORY_DETAILS is tracked only when the
		/// DataSet contains it.
		/// </summary>
		public override async Task RefreshViewAsync(Core.Views.ViewStates.IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
		{
			this.gridDocuments.UltraGrid.DataSource = this.Data.Tables["cDOCUMENTS"];
			this.gridAnalytics.UltraGrid.DataSource = this.Data.Tables["cANALITIC"];
			this.gridProv.UltraGrid.DataSource = this.Data.Tables["cPROV"];
			this.gridHistory.UltraGrid.DataSource = this.Data.Tables["cHISTORY_DETAILS"];

			SubscribeToDataChanging(this.Data.Tables["cDOCUMENTS"]);

			if (Data.Tables.Contains("cHISTORY_DETAILS"))
			{
				SubscribeToDataChanging(this.Data.Tables["cHISTORY_DETAILS"]);
			}
			LoadedDocs.Clear();
			LoadedHist.Clear();
			if (Identifier.FirstLoad == "DOC")
			{
				LoadedDocs.Add(Identifier.LinkDoc);
			}
			else
			{
				LoadedHist.Add(Identifier.LinkDoc);
			}
			await base.RefreshViewAsync(viewState, cancellationToken);
		}
		/// <summary>
		/// Resets the postings cache to only Identifier.LinkDoc and rebinds the documents, postings
		/// and analytics grids; the history cache and grid are left unchanged.
		/// </summary>
		public void FinishUpdateOperState()
		{
			this.LoadedDocs.Clear();
			this.LoadedDocs.Add(Identifier.LinkDoc);
			this.gridDocuments.UltraGrid.DataSource = this.Data.Tables["cDOCUMENTS"];
			this.gridProv.UltraGrid.DataSource = this.Data.Tables["cPROV"];
			this.gridAnalytics.UltraGrid.DataSource = this.Data.Tables["cANALITIC"];
		}


		/// <summary>
		/// Data is read only when Model is set, since the Data property dereferences Model.Outcome.
		/// Removing a handler that was never added has no effect, so the grid handlers are removed
		/// for every object code.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (Model != null)
				{
					this.UnsubscribeFromDataChanging(this.Data.Tables["cDOCUMENTS"]);

					if (Data.Tables.Contains("cHISTORY_DETAILS"))
					{
						this.UnsubscribeFromDataChanging(this.Data.Tables["cHISTORY_DETAILS"]);
					}
				}

				this.gridDocuments.UltraGrid.KeyPress -= new KeyPressEventHandler(this.grid_KeyPress);
				this.gridDocuments.UltraGrid.AfterCellActivate -= new EventHandler(this.grid_AfterCellActivate);
				this.gridDocuments.UltraGrid.CellChange -= new CellEventHandler(this.grid_CellChange);
				this.gridDocuments.UltraGrid.AfterExitEditMode -= new EventHandler(this.grid_AfterExitEditMode);
				this.gridDocuments.UltraGrid.AfterEnterEditMode -= new EventHandler(this.grid_AfterEnterEditMode);
				this.gridDocuments.UltraGrid.InitializeRow -= new InitializeRowEventHandler(gridDoc_InitializeRow);
				this.gridDocuments.UltraGrid.AfterRowActivate -= new EventHandler(this.gridDoc_AfterRowActivate);
				this.gridDocuments.UltraGrid.DoubleClickCell -= new DoubleClickCellEventHandler(this.gridDoc_DoubleClickCell);
				this.gridProv.UltraGrid.AfterRowActivate -= new EventHandler(this.gridProv_AfterRowActivate);
				this.gridAnalytics.UltraGrid.InitializeRow -= new InitializeRowEventHandler(gridAnalytic_InitializeRow);
				this.gridProv.UltraGrid.DoubleClickCell -= new DoubleClickCellEventHandler(this.gridProvod_DoubleClickCell);

				this.gridHistory.UltraGrid.KeyPress -= new KeyPressEventHandler(this.grid_KeyPressHis);
				this.gridHistory.UltraGrid.AfterCellActivate -= new EventHandler(this.grid_AfterCellActivateHis);
				this.gridHistory.UltraGrid.CellChange -= new CellEventHandler(this.grid_CellChangeHis);
				this.gridHistory.UltraGrid.AfterExitEditMode -= new EventHandler(this.grid_AfterExitEditModeHis);
				this.gridHistory.UltraGrid.AfterEnterEditMode -= new EventHandler(this.grid_AfterEnterEditModeHis);
				this.gridHistory.UltraGrid.DoubleClickCell -= new DoubleClickCellEventHandler(this.gridDoc_DoubleClickCellHis);

				// A toolbar exists only if its property was read, so each one is checked before it
				// is unhooked.
				if (this.m_toolbar != null)
				{
					this.m_toolbar.ToolClick -= this.ToolbarToolClick;
					this.m_toolbar.ResetDockWithinContainer();
				}

				if (this.m_toolbarHis != null)
				{
					this.m_toolbarHis.ToolClick -= this.ToolbarToolClickHis;
					this.m_toolbarHis.ResetDockWithinContainer();
				}
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// gridHistory takes no part in the loaded or saved grid profiles.
		/// </summary>
		protected override void LoadProfile()
		{
			base.LoadProfile();
			gridProv.LoadProfile();
			gridDocuments.LoadProfile();
			gridAnalytics.LoadProfile();
		}

		protected override void SaveProfile()
		{
			base.SaveProfile();
			gridProv.SaveProfile();
			gridDocuments.SaveProfile();
			gridAnalytics.SaveProfile();
		}

		/// <summary>
		/// An open panel is collapsed. A collapsed panel sets OpeningInfo and lets RowActivated
		/// expand it and load the details of the active row.
		/// </summary>
		public void ToggleOperationList()
		{
			if (!this.splitContainerMain.Panel2Collapsed)
			{
				this.splitContainerMain.Panel2Collapsed = true;
			}
			else
			{
				OpeningInfo = true;
				RowActivated();
			}
		}

		/// <summary>
		/// Clears OpeningInfo before expanding the panel, then loads details for the documents
		/// grid's active row; LoadData returns if there is none.
		/// </summary>
		private void RowActivated()
		{
			if (OpeningInfo)
			{
				OpeningInfo = false;
				splitContainerMain.Panel2Collapsed = false;
			}

			LoadData(this.gridDocuments.UltraGrid);
		}

		/// <summary>
		/// Used only from BindingGrids in ShowMode prov: filters analytics by the active document
		/// row's LINK_PROV, or by -99 when no data row is active.
		/// </summary>
		private void GridAnalyticActivate(UltraGrid grid)
		{
			var row = grid.ActiveRow;

			Data.Tables["cANALITIC"].DefaultView.RowFilter = "LINK_G2=" + (row == null || !row.IsDataRow ? (-99) : row.GetCellValue("LINK_PROV")); ;
		}
			
		/// <summary>
		/// DicLink carries the analytic link resolved in LoadData; ApCode always comes from the
		/// identifier.
		/// </summary>
		private void FireLoadOperations(int linkDoc, int apLink)
		{
			ViewEventUtils.Fire(LoadProv, this, new GridDocListViewEventArgs
			{
				LinkDoc = linkDoc,
				ApCode = Identifier.ApCode,
				DicLink = apLink

			});

		}

		private void FireLoadHistoryDetails(int linkDoc)
		{
			ViewEventUtils.Fire(LoadHistoryDetails, this, new GridDocListViewEventArgs
			{
				LinkDoc = linkDoc
			});

		}

		/// <summary>
		/// activeRow is read once before the switch; only the COPY case uses it.
		/// </summary>
		private void ToolbarToolClick(object sender, ToolClickEventArgs e)
		{
			var grid = this.gridDocuments.UltraGrid;
			var activeRow = grid.ActiveRow;
			
			switch (e.Tool.Key)
			{
				
				case "EDIT":
					DocEditCalling(grid);
					break;
				case "INFO":
					ToggleOperationList();
					break;
				case "PRINT_LIST":
					var state = m_viewState as GridDocListViewState;
					// PRINT_LIST invokes the event directly after a null check, passing the view
					// state's title or an empty string.
					if (PrintList != null)
					{
						string title = "";
						if(state != null)
							title = state.Title;
						PrintList(this, new GridDocListViewEventArgs
											{
												Title = title
											});
					}
					break;
				case "REFRESH":
					// REFRESH raises UpdateOperRests only for the two object codes that get the
					// button.
					if (Identifier.ObjectCode == "REESTR_REST_DETAILS" || Identifier.ObjectCode == "INVENTORY_CARD")
					{
						ViewEventUtils.Fire(UpdateOperRests, this, new GridDocListViewEventArgs
						{
							ParamValues = Identifier.ObjectParameters
						});
					}
					break;
				case "DELETE":
					// забираем выделенные документы
					var checkedLinks = GridUtils.GetCheckedLinks(grid, "LINK");
					if (checkedLinks == null || checkedLinks.Count == 0)
						break;
					// The filter keeps only the checked rows whose CALCULATE is 0, so checked rows
					// with another CALCULATE stay; the confirmation text counts every checked
					// link.
					var filter = string.Format("{0} IN ({1}) AND CALCULATE = 0 ", "LINK", StringHelper.ToString(checkedLinks,','));
					var dataTable = Data.Tables["cDOCUMENTS"];
					var rows = dataTable.Select(filter);
					if (rows.Length == 0)
						break; //если документы для обработки не найдены выходим

					if (ChooseBox.Show(checkedLinks.Count > 1
										? string.Format("Отмечено записей: {0}." + Environment.NewLine + "Удалить?", checkedLinks.Count)
										: "Удалить запись?", "Внимание!",
									ChooseBoxButtons.YesNo, ChooseIcons.Question, ChooseBoxDefaultButton.Button1) !=
				   ChooseBoxDialogResult.Yes)
						break;

					// The history rows of each document, matched by LINK_UP, are removed before
					// the document row itself.
					foreach (var row in rows)
					{
						foreach (var row1 in this.Data.Tables["cHISTORY_DETAILS"].Select("LINK_UP = "+row["link"].ToString()))
						{
							this.Data.Tables["cHISTORY_DETAILS"].Rows.Remove(row1);
						}
						dataTable.Rows.Remove(row);
						
					}
					dataTable.AcceptChanges();
					break;

				case "COPY":
					if (activeRow != null && activeRow.IsDataRow)
					{
						var copyRow = GridUtils.GetDataRow(activeRow);
						var copyRowCopy = copyRow.Table.NewRow();
						copyRowCopy.CopyValues(copyRow);
						// The copy gets a new negated LINK from Utils.GetULink31 and CALCULATE 0,
						// so the row initializer leaves it editable and the DELETE filter can
						// remove it.
						copyRowCopy["LINK"] = -Utils.GetULink31();
						copyRowCopy["CALCULATE"] = 0;
						copyRow.Table.Rows.Add(copyRowCopy);
						copyRow.Table.AcceptChanges();
						// Activating the last grid row raises gridDoc_AfterRowActivate for it.
						grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
					}
					break;
				case "NEW":
					AddNewRow();
					break;
				default:
					BaseSmetaViewUI.ToolClickGrid(grid, e.Tool.Key);
					break;
			}
		}

		/// <summary>
		/// Adds a document row with a negated new LINK and zeros in CHECKED, SUMMA_AP and
		/// CALCULATE, commits it and activates the last grid row. Called from the NEW tool and from
		/// MoveNextControl when Enter leaves the last editable cell of the last row.
		/// </summary>
		private void AddNewRow()
		{
			var grid = this.gridDocuments.UltraGrid;

			var dataTable = this.Data.Tables["cDOCUMENTS"];
			var newRow = dataTable.NewRow();
			newRow["LINK"] = -Utils.GetULink31();
			newRow["CHECKED"] = 0;
			newRow["SUMMA_AP"] = 0;
			newRow["CALCULATE"] = 0;
			dataTable.Rows.Add(newRow);
			dataTable.AcceptChanges();
			grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
		}

		/// <summary>
		/// LINK_UP comes from m_LinkDoc, the last activated document with a link, and the active
		/// document row is then marked UPD = 1.
		/// </summary>
		private void AddNewRowHis()
		{
			var grid = this.gridHistory.UltraGrid;

			var dataTable = this.Data.Tables["cHISTORY_DETAILS"];
			var newRow = dataTable.NewRow();
			newRow["LINK"] = -Utils.GetULink31();
			newRow["CHECKED"] = 0;
			newRow["LINK_UP"] = this.m_LinkDoc;
			dataTable.Rows.Add(newRow);
			dataTable.AcceptChanges();
			grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
			if (this.gridDocuments.UltraGrid.ActiveRow.IsDataRow)
			{
				this.gridDocuments.UltraGrid.ActiveRow.GetDataRow()["UPD"] = 1;
			}
		}

		/// <summary>
		/// Метод для вызова справочника при нажатии на ячейке грида клавиши Enter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_KeyPress(object sender, KeyPressEventArgs e)
		{
			GridKeyPress(this.gridDocuments, sender, e);
		}

		private void grid_KeyPressHis (object sender, KeyPressEventArgs e)
		{
			GridKeyPress(this.gridHistory, sender, e);
		}

		/// <summary>
		/// Shared Enter handling for both grids. Tab is left to the grid. A comma typed without
		/// modifier keys under the ru-RU input language becomes a dot before the grid sees it, and
		/// every key other than Enter then passes unchanged.
		/// </summary>
		private void GridKeyPress(KSGrid2 ksGrid2, object sender, KeyPressEventArgs e)
		{
			var grid = (UltraGrid)sender;

			if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
				return;

			if (e.KeyChar == '\t')
				return;

			if (e.KeyChar == ',' 
				&& Control.ModifierKeys == Keys.None 
				&& InputLanguage.CurrentInputLanguage.Culture.Equals(new CultureInfo("ru-RU")))
				e.KeyChar = '.';

			if (e.KeyChar != '\r')
				return;

			// The first Enter on a cell not yet in edit mode only enters edit mode. A later Enter
			// arms the dictionary gate: when DictionarySelect reports false, focus moves on;
			// otherwise the grid leaves edit mode.
			if (grid.ActiveCell.CanEnterEditMode && !grid.ActiveCell.IsInEditMode)
			{
				grid.PerformAction(UltraGridAction.EnterEditMode);
			}
			else
			{
				ksGrid2.NeedDictionaryCall = true;
				var opened = DictionarySelect(ksGrid2, grid.ActiveCell, ControlState.Edit);
				if (opened)
				{
				   ksGrid2.NeedDictionaryCall = false;
				}
				if (!opened)
				{
					MoveNextControl(new ControlStateInfo {State = ControlState.Edit});
				}
				else
				{
					grid.BeginUpdate();
					if ((grid.CurrentState & UltraGridState.InEditMode) == UltraGridState.InEditMode)
						grid.PerformAction(UltraGridAction.ExitEditMode);
					grid.EndUpdate();
				}
			}
		}

		/// <summary>Переход к следующему элементу,
		/// либо переход к новой строке, если дошли до последнего элемента
		/// </summary>
		public void MoveNextControl(ControlStateInfo controlStateInfo)
		{
			// Finds the visible, editable cell with the greatest header VisiblePosition in the
			// active row. Example: editable cells at positions 2, 4 and 6 with column indexes 3, 5
			// and 8 give lastCollumnIndex 8. A cell at position 0 is never picked because the
			// comparison is strict.
			int lastCollumnIndex = 0;
			int lastVisiblePosition = 0;

			var grid = this.gridDocuments.UltraGrid;

			if (grid.ActiveRow == null)
				return;

			foreach (var column in grid.ActiveRow.Cells)
			{
				if (!(column.Column.Hidden) && column.CanEnterEditMode && column.Column.Header.VisiblePosition > lastVisiblePosition)
				{
					lastVisiblePosition = column.Column.Header.VisiblePosition;
					lastCollumnIndex = column.Column.Index;
				}
			}

			if (grid.ActiveCell == null)
				return;

			// Leaving the last editable cell of the last row first adds a new row; in both cases
			// the next editable cell is then selected.
			if (lastCollumnIndex == grid.ActiveCell.Column.Index)
			{
				if (grid.ActiveRow.IsLastRow())
				{
					grid.PerformAction(UltraGridAction.ExitEditMode);
					AddNewRow();
				}
				SelectNextEditableCell(grid);
				return;
			}
			// In Leave state the active cell stays where it is; other states tab to the next cell.
			if (controlStateInfo.State != ControlState.Leave)
			{
				grid.PerformAction(UltraGridAction.NextCellByTab);
			}


		}

		/// <summary>
		/// Tabs forward, recursing past cells that cannot enter edit mode, and stops when tabbing
		/// no longer changes the active cell. If the reached cell's editor is already in edit mode
		/// and supports text selection, its text is selected.
		/// </summary>
		private void SelectNextEditableCell(UltraGrid grid)
		{
			var currentCell = grid.ActiveCell;

			grid.PerformAction(UltraGridAction.NextCellByTab);

			var nextCell = grid.ActiveCell;

			if (currentCell == nextCell)
				return;

			if (!grid.ActiveCell.CanEnterEditMode)
			{
				SelectNextEditableCell(grid);
				return;
			}

			if (grid.ActiveCell.Editor != null && grid.ActiveCell.Editor.IsInEditMode && grid.ActiveCell.EditorResolved != null &&
				 grid.ActiveCell.EditorResolved.SupportsSelectableText)
			{
				grid.ActiveCell.EditorResolved.SelectAll();
				return;
			}

		}

		/// <summary>
		/// Метод перед активацией ячейки
		/// вызывает метод для клавиши Enter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_AfterCellActivate(object sender, EventArgs e)
		{
			AfterCellActivateHis(this.gridDocuments, sender, e);
		}

		private void grid_AfterCellActivateHis(object sender, EventArgs e)
		{
			AfterCellActivateHis(this.gridHistory, sender, e);
		}

		/// <summary>
		/// Serves both grids: every activated cell goes straight into edit mode, and any dictionary
		/// call still pending from the previous cell is dropped. CellChange arms it again once the
		/// user types in HOZ_CODE or NAME_ACT.
		/// </summary>
		private void AfterCellActivateHis(KSGrid2 ksgrid, object sender, EventArgs e)
		{
			var grid = (UltraGrid)sender;
			grid.PerformAction(UltraGridAction.EnterEditMode);

			ksgrid.NeedDictionaryCall = false;
		}

		/// <summary>
		/// При начале активации ячейки выделяется значение из ячейки если ячейка доступная для ввода
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_AfterEnterEditMode(object sender, EventArgs e)
		{
			// Selects the current text so that typing replaces it, and shows the dictionary image
			// for HOZ_CODE cells.
			var grid = (UltraGrid)sender;

			if (grid.ActiveCell.IsInEditMode)
				grid.ActiveCell.SelectAll();

			if (!grid.ActiveCell.Row.IsDataRow)
				return;

			if (grid.ActiveCell.Column.Key.ToUpper().Contains("HOZ_CODE"))
			{
				AddDictImage(this.gridDocuments);
			}

		}

		private void grid_AfterEnterEditModeHis(object sender, EventArgs e)
		{
			var grid = (UltraGrid)sender;

			if (grid.ActiveCell.IsInEditMode)
				grid.ActiveCell.SelectAll();

			if (!grid.ActiveCell.Row.IsDataRow)
				return;

			if (grid.ActiveCell.Column.Key.ToUpper().Contains("NAME_ACT"))
			{
				AddDictImageHis(this.gridHistory);
			}
		}

		/// <summary>
		/// The click handler is removed before it is added, so repeated entries into edit mode
		/// leave a single subscription.
		/// </summary>
		public void AddDictImage(KSGrid2 ksgrid)
		{
			if (IsAllowDictionSelect(ksgrid.UltraGrid.ActiveCell))
			{
				SmetaOperationViewUI.AddDictImage(ksgrid.UltraGrid, "get_dictionary2");
				ksgrid.UltraGrid.MouseClick -= new MouseEventHandler(this.grid_MouseClick);
				ksgrid.UltraGrid.MouseClick += new MouseEventHandler(this.grid_MouseClick);
			}
		}

		public void AddDictImageHis(KSGrid2 ksgrid)
		{
			if (IsAllowDictionSelect(ksgrid.UltraGrid.ActiveCell))
			{
				SmetaOperationViewUI.AddDictImage(ksgrid.UltraGrid, "get_dictionary2");
				ksgrid.UltraGrid.MouseClick -= this.grid_MouseClickHis;
				ksgrid.UltraGrid.MouseClick += this.grid_MouseClickHis;
			}
		}

		/// <summary>
		/// A cell qualifies when it is in a data row, its upper-cased key contains HOZ_CODE or
		/// NAME_ACT, and it is not ActivateOnly, which rows with CALCULATE above 0 are.
		/// </summary>
		private static bool IsAllowDictionSelect(Infragistics.Win.UltraWinGrid.UltraGridCell cell)
		{
			return (cell != null && cell.Row.IsDataRow)
				&& (cell.Column.Key.ToUpper().Contains("HOZ_CODE") || cell.Column.Key.ToUpper().Contains("NAME_ACT"))
				&& cell.Activation != Activation.ActivateOnly;
		}

		private void grid_MouseClick(object sender, MouseEventArgs e)
		{
			var grid = (UltraGrid)sender;
			// Only a click that lands on an image element asks for the dictionary.
			if (!(grid.DisplayLayout.UIElement.ElementFromPoint(e.Location) is ImageUIElement))
				return;

			this.gridDocuments.NeedDictionaryCall = true;
			DictionarySelect(this.gridDocuments, grid.ActiveCell, ControlState.Select);
		}

		private void grid_MouseClickHis(object sender, MouseEventArgs e)
		{
			var grid = (UltraGrid)sender;
			if (!(grid.DisplayLayout.UIElement.ElementFromPoint(e.Location) is ImageUIElement))
				return;

			this.gridHistory.NeedDictionaryCall = true;
			DictionarySelect(this.gridHistory, grid.ActiveCell, ControlState.Select);
		}

		/// <summary>
		/// Выполняет вызов выбора схемы вызова справочника для каждого отдела грида
		/// </summary>
		/// <returns>
		/// Вернет true если выбор схемы состоялся 
		/// false если выбор схемы не состоялся
		/// </returns>
		private bool DictionarySelect(KSGrid2 ksGrid, UltraGridCell cell, ControlState controlState, string link = null)
		{
			// NeedDictionaryCall acts as a one-shot gate: Enter, a double click, an image click or
			// a typed change sets it, and the paths below clear it. The result tells GridKeyPress
			// whether to stay (true) or move on (false). For object codes other than
			// INVENTORY_CARD it returns true without calling any dictionary.
			var ksGrid2 = ksGrid;
			if (!ksGrid2.NeedDictionaryCall)
				return false;

			if (cell == null || !cell.Row.IsDataRow || cell.Activation == Activation.ActivateOnly)
			{
				ksGrid2.NeedDictionaryCall = false;
				return false;
			}
			if (Identifier.ObjectCode == "INVENTORY_CARD") // для КАД
			{
				#region INVENTORY_CARD

				// Only HOZ_CODE and NAME_ACT have dictionaries; any other column clears the gate
				// and reports false.
				switch (cell.Column.Key.ToUpper())
				{
					case "HOZ_CODE":
					case "NAME_ACT":

						break;
					default:
						ksGrid2.NeedDictionaryCall = false;
						return false;
				}

				ksGrid2.NeedDictionaryCall = false;

				// m_schemaSelect is shared by both grids, so every parameter slot is rewritten on
				// each call; otherwise values from the other grid, such as the @HO_CODE filter,
				// would carry over.
				var param = m_schemaSelect.ControlDictionaryMethod.Items[0];
				param.Name = "getDictSV";

				//Получим строку из источника данных по строке текущей ячейке грида
				var rowValue = GridUtils.GetDataRow(cell.Row);
				var code = "";
				var dictFields = "";
				var docFields = "";
				var cWhere = "";

				object cWhereParams = null;

				// For gridDocuments, INVENTORY_HOZ_OPERS fills HOZ_LINK, HOZ_CODE and HOZ_NAME
				// from LINK, FULLCODE and NAME. For gridHistory, INVENTORY_HIS_DOC fills NAME_ACT
				// from NAME, with @HO_CODE set to the HOZ_CODE of the active document row.
				switch (ksGrid2.Name)
				{
					#region  gridDocuments
					case "gridDocuments":
						code = "INVENTORY_HOZ_OPERS";
						dictFields = "LINK,FULLCODE,NAME";
						docFields = "HOZ_LINK,HOZ_CODE,HOZ_NAME";
						m_schemaSelect.TableName = "cDOCUMENTS";
						break;
					#endregion
					#region gridHistory
					case "gridHistory":
						code = "INVENTORY_HIS_DOC";
						dictFields = "NAME";
						docFields = "NAME_ACT";
						cWhere = "@HO_CODE";
						var HO_CODE = this.gridDocuments.UltraGrid.ActiveRow.GetCellValue("HOZ_CODE");
						cWhereParams = new object[] { HO_CODE };
						m_schemaSelect.TableName = "cHISTORY_DETAILS"; ;
						break;
					#endregion
				}
				// Param indexes follow m_schemaSelect: 0 DictObject, 1 DictFields, 2 DocFields, 4
				// ParamNames, 5 ParamValues; Mode and DisableAddNew keep their initial values.
				// Example for history: ParamNames becomes "@HO_CODE" and ParamValues holds empty
				// text, with ObjectValue carrying a one-element array holding the HOZ_CODE value.
				m_schemaSelect.DictionaryCode = param.Param[0].Value = code;
				param.Param[1].Value = dictFields;
				param.Param[2].Value = docFields;
				param.Param[4].Value = cWhere;
				param.Param[5].Value = string.Empty;
				param.Param[5].ObjectValue = cWhereParams;


				// RowIndex is the position in the DataTable, while VisibleRowIndex is the grid
				// row's index; the two differ when the grid is sorted or filtered.
				var rowIndex = rowValue.Table.Rows.IndexOf(rowValue);
				var grid = (UltraGrid)cell.Band.Layout.Grid;
				if (cell.IsInEditMode)
				{
					((UltraGrid)cell.Band.Layout.Grid).PerformAction(UltraGridAction.ExitEditMode);
				}

				// An empty or DBNull cell value sets ClearFlag and passes no ControlText.
				// ShowSelectForm is true only in Select state, as after double clicks and image
				// clicks; Edit and Leave calls pass the typed text with NeedValidate set.
				var controlArguments = new DictionaryArguments
					{
						ControlSchema = m_schemaSelect,
						ControlStateInfo = new ControlStateInfo
						{
							RowIndex = rowIndex,
							ColumnIndex = grid.ActiveCell.Column.Index,
							VisibleRowIndex = grid.ActiveCell.Row.Index,
							RowsCount = grid.Rows.Count,
							State = controlState
						},
						ClearFlag = Utils.IsNullOrDBNullOrEmpty(cell.Value),//при нажатии на контрол ВВОД если значение не редактировалось так же возникает этот флаг 
						ShowSelectForm = controlState == ControlState.Select,
						ControlText = Utils.IsNullOrDBNullOrEmpty(cell.Value) ? null : cell.Value.ToString(),
						NeedValidate = true,
						Link = link
					};

				ksGrid2.NeedDictionaryCall = false;
				DictionaryCallEventHandler(null, controlArguments);

				#endregion
			}
			return true;

		}

		/// <summary>
		/// Leaving edit mode hides the dictionary image and, if the gate is still armed (for
		/// example by CellChange on HOZ_CODE), asks for the dictionary in Leave state.
		/// </summary>
		private void grid_AfterExitEditMode (object sender, EventArgs e)
		{
			var grid = (UltraGrid)sender;

			if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
			{
				return;
			}

			this.RemoveDictImage(this.gridDocuments);

			DictionarySelect(this.gridDocuments, grid.ActiveCell, ControlState.Leave);
		}

		private void grid_AfterExitEditModeHis(object sender, EventArgs e)
		{
			var grid = (UltraGrid)sender;

			if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
			{
				return;
			}

			this.RemoveDictImageHis(this.gridHistory);

			this.DictionarySelect(this.gridHistory, grid.ActiveCell, ControlState.Leave);
		}

		/// <summary>
		/// Mirror of AddDictImage; it resets the image only when the active cell qualifies.
		/// </summary>
		public void RemoveDictImage (KSGrid2 ksgrid)
		{
			if (IsAllowDictionSelect(ksgrid.UltraGrid.ActiveCell))
			{
				ksgrid.UltraGrid.ActiveCell.Appearance.ResetImage();
				SmetaOperationViewUI.RemoveDictImage(ksgrid.UltraGrid);
				ksgrid.UltraGrid.MouseClick -= this.grid_MouseClick;
			}
		}

		public void RemoveDictImageHis(KSGrid2 ksgrid)
		{
			if (IsAllowDictionSelect(ksgrid.UltraGrid.ActiveCell))
			{
				ksgrid.UltraGrid.ActiveCell.Appearance.ResetImage();
				SmetaOperationViewUI.RemoveDictImage(ksgrid.UltraGrid);
				ksgrid.UltraGrid.MouseClick -= this.grid_MouseClickHis;
			}
		}

		/// <summary>
		/// Typing in a HOZ_CODE cell arms the gate, so leaving edit mode looks up the typed code.
		/// </summary>
		private void grid_CellChange (object sender, CellEventArgs e)
		{
			if (e.Cell.Column.Key.ToUpper().Contains("HOZ_CODE"))
			{
				this.gridDocuments.NeedDictionaryCall = true;
			}
		}

		private void grid_CellChangeHis(object sender, CellEventArgs e)
		{
			if (e.Cell.Column.Key.ToUpper().Contains("NAME_ACT"))
			{
				this.gridHistory.NeedDictionaryCall = true;
			}
		}

		/// <summary>
		/// Commits pending grid edits into the bound cDOCUMENTS rows, which in turn raises the
		/// table change handlers.
		/// </summary>
		public void AcceptDataChanges()
		{
			this.gridDocuments.UltraGrid.UpdateData();
		}

		public void LoadHistoryDetailsField(int linkDoc, string hozCode)
		{
			ViewEventUtils.Fire(this.LoadHistoryDetailsFields, this, new GridDocListViewEventArgs
			{
				LinkDoc = linkDoc,
				ApCode = hozCode,
			});
		}
		/// <summary>
		/// Excel export covers the documents grid only: BeforeConvertToExcel captures a GridState,
		/// ConvertToExcel writes the file, and AfterConvertToExcel receives the same state back.
		/// </summary>
		public GridState BeforeConvertToExcel()
		{
			var grid = this.gridDocuments;
			if (grid == null)
				return null;

			return GridUtils.BeforeConvertToExcel(grid.UltraGrid);
		}
		/// <summary>
		/// The caller's title is replaced by the view state's title whenever a GridDocListViewState
		/// is present.
		/// </summary>
		public void ConvertToExcel(GridState state, string path, string title)
		{
			var grid = this.gridDocuments;
			if (grid == null)
				return;
			var viewState = m_viewState as GridDocListViewState;
	   
			if (viewState != null)
			{
				title = viewState.Title;
			}


			GridUtils.ConvertToExcel(grid.UltraGrid, state, title, path);
		}

		public void AfterConvertToExcel(GridState state)
		{
			var grid = this.gridDocuments;
			if (grid == null)
				return;

			GridUtils.AfterConvertToExcel(grid.UltraGrid, state);
		}
		/// <summary>
		/// Wraps the DataSet returned by GridUtils.GetProperty in a ConvertibleToExcelObject; cteo
		/// stays null only when there is no grid.
		/// </summary>
		public List<string[]> GetProperty(out ConvertibleToExcelObject cteo, bool visibleColumnsOnly = false)
		{
			var grid = this.gridDocuments;
			cteo = null;
			if (grid == null)
				return null;

			DataSet temp;
			var result = GridUtils.GetProperty(grid.UltraGrid, out temp, false);
			cteo = new ConvertibleToExcelObject(temp);
			return result;
		}

		/// <summary>
		/// Tool handling for the history grid. Unlike the documents grid, deletion has no CALCULATE
		/// condition, and deleting or copying marks the active document row UPD = 1.
		/// </summary>
		private void ToolbarToolClickHis(object sender, ToolClickEventArgs e)
		{
			var grid = this.gridHistory.UltraGrid;
			var activeRow = grid.ActiveRow;

			switch (e.Tool.Key)
			{
				case "PRINT_LIST":
					var title = "";
					var state = m_viewState as GridDocListViewState;
			   
					if (state != null)
					{
						title = state.Title;
					}
					ViewEventUtils.Fire(PrintList, this, new GridDocListViewEventArgs
					{
						Title = title
					});
					break;
				case "DELETE":
					// забираем выделенные документы
					var checkedLinks = GridUtils.GetCheckedLinks(grid, "LINK");
					if (checkedLinks == null || checkedLinks.Count == 0)
						break;
					var filter = string.Format("{0} IN ({1})", "LINK", StringHelper.ToString(checkedLinks, ','));
					var dataTable = this.Data.Tables["cHISTORY_DETAILS"];
					var rows = dataTable.Select(filter);
					if (rows.Length == 0)
						break; //если документы для обработки не найдены выходим

					if (ChooseBox.Show(checkedLinks.Count > 1
										? string.Format("Отмечено записей: {0}." + Environment.NewLine + "Удалить?", checkedLinks.Count)
										: "Удалить запись?", "Внимание!",
									ChooseBoxButtons.YesNo, ChooseIcons.Question, ChooseBoxDefaultButton.Button1) !=
				   ChooseBoxDialogResult.Yes)
						break;

					foreach (var row in rows)
					{
						dataTable.Rows.Remove(row);
					}

					// The parent document is marked before AcceptChanges commits the history
					// table.
					if (this.gridDocuments.UltraGrid.ActiveRow.IsDataRow)
					{
						this.gridDocuments.UltraGrid.ActiveRow.GetDataRow()["UPD"] = 1;
					}
					dataTable.AcceptChanges();
					break;

				case "COPY":
					if (activeRow != null && activeRow.IsDataRow)
					{
						var copyRow = GridUtils.GetDataRow(activeRow);
						var copyRowCopy = copyRow.Table.NewRow();
						copyRowCopy.CopyValues(copyRow);
						copyRowCopy["LINK"] = -Utils.GetULink31();
						copyRow.Table.Rows.Add(copyRowCopy);
						copyRow.Table.AcceptChanges();
						grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
						if (this.gridDocuments.UltraGrid.ActiveRow.IsDataRow)
						{
							this.gridDocuments.UltraGrid.ActiveRow.GetDataRow()["UPD"] = 1;
						}
					}
					break;
				case "NEW":
					AddNewRowHis();
					break;
				default:
					BaseSmetaViewUI.ToolClickGrid(grid, e.Tool.Key);
					break;
			}
		}

		#endregion

		#region Designer

		private System.ComponentModel.IContainer components = null;
		private Core.WinViews.Controls.KSPanel ksPanelData;
		public KSGrid2 gridDocuments;
		public KSGrid2 gridProv;
		public KSGrid2 gridHistory;
		public KSGrid2 gridAnalytics;
		public SplitContainer splitContainerMain;
		public SplitContainer splitContainerSecond;

		/// <summary>
		/// ksPanelData holds splitContainerMain, whose top panel has gridDocuments and whose bottom
		/// panel has splitContainerSecond. gridProv and gridHistory both fill the top panel of
		/// splitContainerSecond, so only their Visible flags decide which one shows; gridAnalytics
		/// fills its bottom panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.ksPanelData = new Core.WinViews.Controls.KSPanel();
			this.splitContainerMain = new SplitContainer();
			this.gridDocuments = new KSGrid2();
			this.splitContainerSecond = new SplitContainer();
			this.gridProv = new KSGrid2();
			this.gridHistory = new KSGrid2();
			this.gridAnalytics = new KSGrid2();
			this.splitContainerMain.Panel1.SuspendLayout();
			this.splitContainerMain.Panel2.SuspendLayout();
			this.splitContainerMain.SuspendLayout();
			this.splitContainerSecond.Panel1.SuspendLayout();
			this.splitContainerSecond.Panel2.SuspendLayout();
			this.splitContainerSecond.SuspendLayout();
			this.ksPanelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainerMain
			// 
			this.splitContainerMain.Dock = DockStyle.Fill;
			this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
			this.splitContainerMain.Margin = new Padding(4);
			this.splitContainerMain.Name = "splitContainerMain";
			this.splitContainerMain.Orientation = Orientation.Horizontal;
			this.splitContainerMain.Panel1.Controls.Add(this.gridDocuments);
			this.splitContainerMain.Panel2.Controls.Add(this.splitContainerSecond);
			this.splitContainerMain.Size = new System.Drawing.Size(1160, 538);
			this.splitContainerMain.SplitterDistance = 155;
			this.splitContainerMain.SplitterWidth = 5;
			this.splitContainerMain.TabIndex = 0;
			// 
			// gridDocuments
			// 
			this.gridDocuments.AddRowPluginName = null;
			this.gridDocuments.AllowEmpty = false;
			this.gridDocuments.AltVisible = false;
			this.gridDocuments.BindingPropertyName = null;
			this.gridDocuments.DictionaryEnabled = false;
			this.gridDocuments.Dock = Core.Views.Controls.KSDockStyle.Fill;
			this.gridDocuments.EnableAddRowOnEnter = false;
			this.gridDocuments.EnabledGroup = false;
			this.gridDocuments.KSControls = null;
			this.gridDocuments.LabelControl = null;
			this.gridDocuments.Location = new System.Drawing.Point(0, 0);
			this.gridDocuments.Margin = new Padding(5);
			this.gridDocuments.Name = "gridDocuments";
			this.gridDocuments.ProfileKey = null;
			this.gridDocuments.Schema = null;
			this.gridDocuments.Size = new System.Drawing.Size(1160, 155);
			this.gridDocuments.TabIndex = 0;
			// 
			// splitContainerSecond
			// 
			this.splitContainerSecond.Dock = DockStyle.Fill;
			this.splitContainerSecond.Location = new System.Drawing.Point(0, 0);
			this.splitContainerSecond.Margin = new Padding(4);
			this.splitContainerSecond.Name = "splitContainerSecond";
			this.splitContainerSecond.Orientation = Orientation.Horizontal;
			this.splitContainerSecond.Panel1.Controls.Add(this.gridProv);
			this.splitContainerSecond.Panel1.Controls.Add(this.gridHistory);
			this.splitContainerSecond.Panel2.Controls.Add(this.gridAnalytics);
			this.splitContainerSecond.Size = new System.Drawing.Size(1160, 378);
			this.splitContainerSecond.SplitterDistance = 170;
			this.splitContainerSecond.SplitterWidth = 5;
			this.splitContainerSecond.TabIndex = 0;
			// 
			// gridProv
			// 
			this.gridProv.AddRowPluginName = null;
			this.gridProv.AllowEmpty = false;
			this.gridProv.AltVisible = false;
			this.gridProv.BindingPropertyName = null;
			this.gridProv.DictionaryEnabled = false;
			this.gridProv.Dock = Core.Views.Controls.KSDockStyle.Fill;
			this.gridProv.EnableAddRowOnEnter = false;
			this.gridProv.EnabledGroup = false;
			this.gridProv.KSControls = null;
			this.gridProv.LabelControl = null;
			this.gridProv.Location = new System.Drawing.Point(0, 0);
			this.gridProv.Margin = new Padding(5);
			this.gridProv.Name = "gridProv";
			this.gridProv.ProfileKey = null;
			this.gridProv.Schema = null;
			this.gridProv.Size = new System.Drawing.Size(1160, 170);
			this.gridProv.TabIndex = 0;
			// 
			// gridHistory
			// 
			this.gridHistory.AddRowPluginName = null;
			this.gridHistory.AllowEmpty = false;
			this.gridHistory.AltVisible = false;
			this.gridHistory.BindingPropertyName = null;
			this.gridHistory.DictionaryEnabled = false;
			this.gridHistory.Dock = Core.Views.Controls.KSDockStyle.Fill;
			this.gridHistory.EnableAddRowOnEnter = false;
			this.gridHistory.EnabledGroup = false;
			this.gridHistory.KSControls = null;
			this.gridHistory.LabelControl = null;
			this.gridHistory.Location = new System.Drawing.Point(0, 0);
			this.gridHistory.Margin = new Padding(5);
			this.gridHistory.Name = "gridHistory";
			this.gridHistory.ProfileKey = null;
			this.gridHistory.Schema = null;
			this.gridHistory.Size = new System.Drawing.Size(1160, 170);
			this.gridHistory.TabIndex = 0;
			// 
			// gridAnalytics
			// 
			this.gridAnalytics.AddRowPluginName = null;
			this.gridAnalytics.AllowEmpty = false;
			this.gridAnalytics.AltVisible = false;
			this.gridAnalytics.BindingPropertyName = null;
			this.gridAnalytics.DictionaryEnabled = false;
			this.gridAnalytics.Dock = Core.Views.Controls.KSDockStyle.Fill;
			this.gridAnalytics.EnableAddRowOnEnter = false;
			this.gridAnalytics.EnabledGroup = false;
			this.gridAnalytics.KSControls = null;
			this.gridAnalytics.LabelControl = null;
			this.gridAnalytics.Location = new System.Drawing.Point(0, 0);
			this.gridAnalytics.Margin = new Padding(5);
			this.gridAnalytics.Name = "gridAnalytics";
			this.gridAnalytics.ProfileKey = null;
			this.gridAnalytics.Schema = null;
			this.gridAnalytics.Size = new System.Drawing.Size(1160, 203);
			this.gridAnalytics.TabIndex = 0;
			// 
			// ksPanelData
			// 
			this.ksPanelData.AutoScroll = false;
			this.ksPanelData.Dock = DockStyle.Fill;
			this.ksPanelData.Location = new System.Drawing.Point(0, 0);
			this.ksPanelData.Name = "ksPanelData";
			this.ksPanelData.Size = new System.Drawing.Size(753, 366);
			this.ksPanelData.TabIndex = 0;
			// 
			// GridDocListViewUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Caption = "GridDocListViewUI";
			this.ClientSize = new System.Drawing.Size(753, 366);
			this.Controls.Add(this.ksPanelData);
			this.ksPanelData.Controls.Add(this.splitContainerMain);
			this.Name = "GridDocListViewUI";
			this.Text = "GridDocListViewUI";
			this.ksPanelData.ResumeLayout(false);
			this.splitContainerMain.Panel1.ResumeLayout(false);
			this.splitContainerMain.Panel2.ResumeLayout(false);
			this.splitContainerMain.ResumeLayout(false);
			this.splitContainerSecond.Panel1.ResumeLayout(false);
			this.splitContainerSecond.Panel2.ResumeLayout(false);
			this.splitContainerSecond.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
