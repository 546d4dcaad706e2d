/*
 * Shows the REST table of the model's relational dataset in a single grid and changes its
 * behaviour with the identifier's object code. FIRST_REST allows row entry with analytic lookups.
 * REESTR_REST and DOCUMENTS_TEMPLATE_REST are read-only lists whose rows open a detail editor, and
 * the template list also forms documents. Draw stores the view state, calls Configure, which
 * builds the toolbar, binds the grid through GridDblConfigure and subscribes to the REST table's
 * change events, then applies read-only settings. The grid's NeedDictionaryCall flag is shared
 * state: key, mouse and edit handlers set it, and DictionarySelect runs only while it is set and
 * clears it. When the view state is a MacrosViewState the form acts as a picker, and closing with
 * OK returns the active row through m_dictionaryArguments.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainControllers.Presenters;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates.Documents;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.Dictionary;

namespace Allabex.Smeta.WinViews.UI
{
    /// <summary>
    /// Класс формы выбора аналитик в ведомости разноски
    /// </summary>
    public partial class SmetaDoubleGridViewUI: BaseDocumentEditView, ISmetaDoubleGridView
    {
        #region Поля

        /// <summary>
        /// Объект схемы выбранного КЭ
        /// </summary>
        private ControlSchema2 m_schemaSelect;

        /// <summary>
        /// Объект схемы выбранного КЭ для редактирования
        /// </summary>
        private ControlSchema2 m_schemaEdit;

        /// <summary>
        /// Состояние представления
        /// </summary>
        private IViewState m_viewState;


        /// <summary>
        /// Аргументы выбора в контроллере
        /// </summary>
        private DictionaryArguments m_dictionaryArguments;

        /// <summary>
        /// Ссылка на учреждение
        /// </summary>
        private int m_depLink;

        /// <summary>
        /// Текущая дата документа
        /// </summary>
        private string m_dateDoc;

        /// <summary>
        /// Панель управления
        /// </summary>
        private UltraToolbarsManager m_toolbar;

        /// <summary>
        /// Панель управления из панели
        /// </summary>
        private UltraToolbarsManager m_toolbarLeft;

        /// <summary>
        /// Форма поиска
        /// </summary>
        private FormGridSearch m_searchForm;

        /// <summary>
        /// Позиция формы поиска
        /// </summary>
        private Point m_locationFormSearch;

        #endregion

        /// <summary>
        /// Конструктор формы
        /// </summary>
        public SmetaDoubleGridViewUI()
        {
            // Only the designer layout is built here; nothing is bound to data until Draw runs
            // Configure, so the grid is empty and the toolbar does not exist before that.
            InitializeComponent();
        }

        #region Private properties

        /// <summary>
        /// The cast requires Model.Outcome to be a RelationalOutcome; any other outcome type throws
        /// InvalidCastException on first access. The code reads the tables REST, ANALIT_TITLE,
        /// ACCOUNT_INFO and VISUAL_SCHEMA from this dataset by name.
        /// </summary>
        private DataSet Data
        {
            get { return ((RelationalOutcome)Model.Outcome).Data; }
        }

        /// <summary>
        /// Cast of the model identifier; an identifier of another type throws InvalidCastException.
        /// Its Link, DepLink, DateRest, Title and ObjectCode drive configuration, date fallback and
        /// Excel titles.
        /// </summary>
        private SmetaDoubleGridIdentifier Identifier
        {
            get { return (SmetaDoubleGridIdentifier)Model.OutcomeIdentifier; }
        }

        /// <summary>
        /// Selects the mode of the whole form. It is compared against "FIRST_REST", "REESTR_REST"
        /// and "DOCUMENTS_TEMPLATE_REST". Any other code gets no toolbar buttons and no dictionary
        /// handling.
        /// </summary>
        private string ObjectCode
        {
            get
            {
                // This repeats the Identifier cast inline; both read the same OutcomeIdentifier.
                return ((SmetaDoubleGridIdentifier) Model.OutcomeIdentifier).ObjectCode;
            }
        }

        /// <summary>
        /// Picker mode. It is true only when the view state given to Draw is a MacrosViewState.
        /// Before Draw, m_viewState is null and this returns false, so Configure and Dispose must
        /// run after Draw has stored the state to agree on it.
        /// </summary>
        private bool IsReadOnly
        {
            get
            {
                // The is-check on a null m_viewState yields false, not an exception.
                return this.m_viewState is MacrosViewState;
            }
        }

        /// <summary>
        /// The two register modes are view-only for editing. GridDblConfigure marks their columns
        /// read-only, the edit-mode handlers return early, and grid_KeyPress handles only Enter for
        /// them.
        /// </summary>
        private bool IsReadOnlyForRest
        {
            get
            {
                // The comparison is ordinal and case-sensitive, so a lower-case code would fall
                // into editable behaviour.
                return this.ObjectCode == "REESTR_REST" ||
                       this.ObjectCode == "DOCUMENTS_TEMPLATE_REST";
            }
        }

        /// <summary>
        /// The form's own toolbar manager is created lazily on first access. Configure is the first
        /// caller, so it is created during Draw, and Dispose touches it only if it exists.
        /// </summary>
        public UltraToolbarsManager Toolbar
        {
            get
            {
                // The null check ensures a single manager per form; repeated calls return the same
                // instance with the buttons added by ToolbarButtonAdd.
                if (m_toolbar == null)
                {
                    m_toolbar = ToolbarUtils.CreateToolbarsManager(this, true);
                }

                return m_toolbar;
            }
        }

        /// <summary>
        /// A second manager is attached to ksPanel1 and hidden at creation. The only reader is
        /// Draw, which hides it again in picker mode, and Dispose resets it if it was created.
        /// </summary>
        public UltraToolbarsManager ToolbarLeft
        {
            get
            {
                if (m_toolbarLeft == null)
                {
                    // The true argument is passed as for the main toolbar; the difference is the
                    // container, ksPanel1, rather than the form.
                    var manager = ToolbarUtils.CreateToolbarsManager(ksPanel1, true);
                    // It is hidden immediately so that an empty toolbar does not take space above
                    // the grid.
                    manager.Visible = false;
                    // It is stored only after configuration, so later calls return the already
                    // hidden manager.
                    m_toolbarLeft = manager;
                }

                // It stays null until Draw reads it in picker mode, so in other modes Dispose
                // skips it.
                return m_toolbarLeft;
            }
        }
        #endregion

        #region Проперти назначения

        /// <summary>
        /// Грид ведомости
        /// </summary>
        private UltraGrid UltraGrid
        {
            // This is a shortcut to the grid inside ksGrid2Left. MoveNextControl and the edit-mode
            // handlers use it, while other methods reach the same grid through
            // ksGrid2Left.UltraGrid.
            get { return ksGrid2Left.UltraGrid; }
        }

        #endregion

        #region События

        /// <summary>
        /// All events below are raised through ViewEventUtils.Fire with this view as sender;
        /// ExecuteMacro carries the function built for the AP1 Ctrl+E case.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, ExecuteMacroEventArgs> ExecuteMacro;
        /// <summary>
        /// SaveVisualSchema is raised from the closing handler after VISUAL_SCHEMA has been
        /// refilled from the current column layout.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, EventArgs> SaveVisualSchema;
        /// <summary>
        /// DocumentChanged is raised by SetEditState whenever a row or column change in REST passes
        /// the filters of the table handlers.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, EventArgs> DocumentChanged;

        /// <summary>
        /// Raised by DblGridSettings with the department, date and account that the data load
        /// needs.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> LoadRestsByAccount;
        /// <summary>
        /// Refresh and print requests for the list use the same argument type as the load request.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> RefreshDocuments;
        public event ViewEventHandler<ISmetaDoubleGridView, LoadDblAnalyticsEventArgs> PrintList;
        /// <summary>
        /// Raised on a double click in DOCUMENTS_TEMPLATE_REST with the REST table name and the
        /// active row's list index.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, DocumentFormingByRestEventArgs> CreateDocumentByTemplate;
        /// <summary>
        /// Parent notifications; CloseParent is raised by the OK and Cancel buttons of the picker
        /// panel.
        /// </summary>
        public event ViewEventHandler<ISmetaDoubleGridView, EventArgs> RefreshParentDocument;
        public event ViewEventHandler<ISmetaDoubleGridView, EventArgs> CloseParent;

        #endregion

        #region ISmetaDoubleGridView Members

        /// <summary>
        /// When set, closing a DOCUMENTS_TEMPLATE_REST form skips the visual-schema save that would
        /// otherwise cancel the close.
        /// </summary>
        public bool CloseAnyway { get; set; }

        #endregion

        #region On[event]

        #region ubOK_Click

        /// <summary>
        /// Обработчик нажатия кнопки ОК
        /// </summary>
        private void ubOK_Click(object sender, EventArgs e)
        {
            // Attached only in picker mode. DialogResult is set first so that the closing handler
            // sees OK and fills SelectedRecords with the active row.
            DialogResult = DialogResult.OK;

            // Уведомление обо всем document control 
            ViewEventUtils.Fire(CloseParent, this, null);
        }

        #endregion

        #region ubCancel_Click

        /// <summary>
        /// Обработчик нажатия кнопки Отмена
        /// </summary>
        private void ubCancel_Click(object sender, EventArgs e)
        {
            // With Cancel set, the closing handler marks CancelNextPlugins and leaves
            // SelectedRecords null.
            DialogResult = DialogResult.Cancel;

            // Уведомление обо всем document control 
            ViewEventUtils.Fire(CloseParent, this, null);
        }

        #endregion

        #region DblGridSettings

        /// <summary>
        /// Устанавливает пераметров для грида
        /// </summary>
        /// <param name="depLink">учреждение</param>
        /// <param name="date">текущая дата документа</param>
        /// <param name="account">Счет</param>
        public void DblGridSettings(int depLink, DateTime date, int account)
        {
            // The department is kept for DictionarySelect, which keeps a non-zero m_depLink over
            // the row's own DEP_LINK.
            m_depLink = depLink;
            // Stored as a string because AnalyticSelect takes the date as text; when this stays
            // empty, DictionarySelect falls back to Identifier.DateRest.
            m_dateDoc = Allabex.Utilities.Utils.ConvertToString(date);
            // генерация события Загрузка данных
            ViewEventUtils.Fire(LoadRestsByAccount,
                                this, new LoadDblAnalyticsEventArgs
                                          {
                                              DepLink = depLink,
                                              Date = date,
                                              AccLink = account,
                                          });
        }

        #endregion

        #region DblGridBinding

        /// <summary>
        /// Наполняет грид данными
        /// </summary>
        public void DblGridBinding()
        {
            // A form left disabled by Configure, because it had no link and no rows, is enabled on
            // the first binding.
            if (!Enabled)
            {
                Enabled = true;
            }
            else
            {
                // On an enabled form the handlers are already attached. They are detached here,
                // and SubscribeGrid inside GridDblConfigure attaches them again, so each stays
                // attached once.
                UnsubscribeGrid();
            }

            // It rebinds the grid to the current REST table; the load started by DblGridSettings
            // has to have filled the data before this is called.
            GridDblConfigure();
        }

        #endregion

        #region AcceptDataChanges

        public void AcceptDataChanges()
        {
            // Pushes any pending cell edit into the bound DataTable, so code that reads REST
            // afterwards sees the value typed in the grid.
            this.ksGrid2Left.UltraGrid.UpdateData();
        }

        #endregion

        #region CalculateGrid

        /// <summary>
        /// Рассчитывает значения в гриде
        /// </summary>
        public void CalculateGrid()
        {
            // Called from SetEditState after each accepted table change. It recomputes COST or
            // D_SUMMA of the active row, depending on which column the active cell is in.
            var grid = ksGrid2Left.UltraGrid;

            // Without an active data cell there is nothing to compute, for example when a filter
            // or group row is active or nothing is selected yet.
            if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
            {
                return;
            }

            // Блокируем событие
            this.UnsubscribeFromDataChanging(this.Data.Tables["REST"]);

            // The writes below would raise ColumnChanged again and re-enter SetEditState and this
            // method. Detaching first prevents that loop, and the finally block reattaches even if
            // a conversion throws.
            try
            {
                // Входящая сумма
                if (grid.ActiveCell.Column.Key.ToUpper().Contains("D_SUMMA"))
                {
                    // For a debit sum column the unit cost is derived from sum and quantity. With
                    // D_SUMMA 150 and QUANTITY 3, COST becomes 50. The match uses Contains on the
                    // upper-cased key, so any key holding D_SUMMA qualifies.
                    var row = grid.ActiveCell.Row.GetDataRow();
                    // An empty or DBNull quantity is written back as 0, so the Convert.ToDecimal
                    // calls that follow never see DBNull.
                    row["QUANTITY"] = row["QUANTITY"].IsNullOrDBNullOrEmpty() ? 0 : row["QUANTITY"];

                    // A zero quantity leaves COST unchanged, which avoids a division by zero.
                    if (Convert.ToDecimal(row["QUANTITY"]) != 0)
                    {
                        row["D_SUMMA"] = row["D_SUMMA"].IsNullOrDBNullOrEmpty() ? 0 : row["D_SUMMA"];
                        // The division is in decimal. For 100 / 3, COST holds 33.333…; the 0.00
                        // input mask set in ColumnVisible only limits what is shown and typed.
                        row["COST"] = Convert.ToDecimal(row["D_SUMMA"]) / Convert.ToDecimal(row["QUANTITY"]);
                    }
                }
                // Цена
                if (grid.ActiveCell.Column.Key.ToUpper().Contains("COST") ||
                    grid.ActiveCell.Column.Key.ToUpper().Contains("QUANTITY"))
                {
                    // For a cost or quantity edit the sum is recomputed as COST × QUANTITY. With
                    // COST 50 and QUANTITY 3, D_SUMMA becomes 150. Empty values are first written
                    // back as 0.
                    var row = grid.ActiveCell.Row.GetDataRow();
                    row["QUANTITY"] = row["QUANTITY"].IsNullOrDBNullOrEmpty() ? 0 : row["QUANTITY"];
                    row["COST"] = row["COST"].IsNullOrDBNullOrEmpty() ? 0 : row["COST"];
                    row["D_SUMMA"] = Convert.ToDecimal(row["COST"]) * Convert.ToDecimal(row["QUANTITY"]);
                }
                // A change in the CODE_INV column recomputes D_SUMMA from COST and QUANTITY in the
                // same way as a cost edit, with empty values written back as 0 first.
                if (grid.ActiveCell.Column.Key.ToUpper().Contains("CODE_INV"))
                {
                    var row = grid.ActiveCell.Row.GetDataRow();
                    row["QUANTITY"] = row["QUANTITY"].IsNullOrDBNullOrEmpty() ? 0 : row["QUANTITY"];
                    row["COST"] = row["COST"].IsNullOrDBNullOrEmpty() ? 0 : row["COST"];
                    row["D_SUMMA"] = Convert.ToDecimal(row["COST"]) * Convert.ToDecimal(row["QUANTITY"]);
                }
            }
            finally
            {
                // Разблокируем событие
                this.SubscribeToDataChanging(this.Data.Tables["REST"]);
            }
        }

        #endregion

        #region SetUpdTableFirstRest

        /// <summary>
        /// Устанавливает признак возможности перебазирования 
        /// </summary>
        public void SetUpdTableFirstRest()
        {
            // Marks every REST row with UPD = 1. Writing UPD raises ColumnChanged, which
            // table_ColumnChanged ignores for that column, and RowChanged with a Change action,
            // which table_RowChanged ignores.
            var dataTableFirstRest = Data.Tables["REST"];
            foreach (DataRow row in dataTableFirstRest.Rows)
            {
                row["UPD"] = 1;
            }
            // The new UPD values become the rows' original values, so the rows no longer count as
            // modified in the DataTable.
            dataTableFirstRest.AcceptChanges();
        }

        #endregion

        #endregion

        #region Private methods

        #region Configure

        /// <summary>
        /// Runs once per Draw. It hides the picker panel, prepares the toolbar and grid, enables
        /// and binds the grid when there is data, adds the mode's buttons, subscribes to changes,
        /// wires the picker buttons and builds the two dictionary schemas.
        /// </summary>
        private void Configure()
        {
            // Hidden here unconditionally; Draw sets its visibility from IsReadOnly right after
            // this method returns.
            this.panelSelectable.Visible = false;

            // The caption string is the toolbar's title; the false flag is passed to ToolbarUtils
            // unchanged.
            ToolbarUtils.Configure(Toolbar, "Панель управления", false);

            // Tuning of the grid control is applied before any data source is set.
            ksGrid2Left.AdditionalTune();

            // The form stays disabled unless there is something to show. A zero link, or a
            // negative link with no REST rows, leaves it disabled until DblGridBinding enables it.
            Enabled = false;

            var dataTableFirstRest = Data.Tables["REST"];

            // A positive link always enables the form; a negative link needs at least one row in
            // REST.
            if (Identifier.Link > 0 || (Identifier.Link < 0 && dataTableFirstRest.Rows.Count > 0))
            {
                Enabled = true;
                // m_dictionaryArguments is set only in picker mode by Draw, so the row filter
                // applies only when the form is opened as a picker with a non-empty filter.
                if (m_dictionaryArguments != null && !string.IsNullOrEmpty(m_dictionaryArguments.RowFilter))
                {
                    // The filter goes on the table's DefaultView. Row positions in the grid can
                    // then differ from positions in REST.Rows.
                    dataTableFirstRest.DefaultView.RowFilter = m_dictionaryArguments.RowFilter;
                }

                // Binds and configures the grid only in the enabled case; otherwise the grid stays
                // unbound until DblGridBinding.
                GridDblConfigure();
            }

            // Buttons are added whether or not the form is enabled, so a disabled form still shows
            // its toolbar.
            ToolbarButtonAdd();

            // Tool clicks of the main toolbar go to toolbarLeft_ToolClick; Dispose detaches the
            // same handler.
            Toolbar.ToolClick += toolbarLeft_ToolClick;

            // Для контроля внесения изменений в данные
            this.SubscribeToDataChanging(dataTableFirstRest);

            // The OK and Cancel handlers are attached only in picker mode, and Dispose detaches
            // them under the same condition, so the two checks must stay identical.
            if (this.IsReadOnly)
            {
                this.ubOK.Click += ubOK_Click;
                this.ubCancel.Click += ubCancel_Click;
            }

            // Template for selecting an analytic value. GetControlSchema clones it and fills
            // parameters by index: 0 DictObject, 1 DictFields, 2 DocFields, 3 Mode, 4 ParamNames,
            // 5 ParamValues. Reordering the entries would break those writes. DictionarySelect
            // also passes it to AnalyticSelect.
            this.m_schemaSelect = new ControlSchema2
                                      {
                                          DictionaryCode = string.Empty,
                                          ControlDictionaryMethod = new Functions
                                                                        {
                                                                            Items =
                                                                                new[]
                                                                                    {
                                                                                        new FunctionsFunction
                                                                                            {
                                                                                                // The function name is set again to the same value
                                                                                                // in GetControlSchema after cloning.
                                                                                                Name = "getDictSV",
                                                                                                Param =
                                                                                                    new[]
                                                                                                        {
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    // The three string parameters start empty and are
                                                                                                                    // replaced per cell: the dictionary object code, the
                                                                                                                    // dictionary fields, and the document fields list.
                                                                                                                    Name =
                                                                                                                        "DictObject",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        string
                                                                                                                        .
                                                                                                                        Empty
                                                                                                                },
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    Name
                                                                                                                        =
                                                                                                                        "DictFields",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        string
                                                                                                                        .
                                                                                                                        Empty
                                                                                                                },
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    Name
                                                                                                                        =
                                                                                                                        "DocFields",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        string
                                                                                                                        .
                                                                                                                        Empty
                                                                                                                },
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    Name
                                                                                                                        =
                                                                                                                        "Mode",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        0.
                                                                                                                        ToString(
                                                                                                                            )
                                                                                                                },
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    Name
                                                                                                                        =
                                                                                                                        "ParamNames",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        "@cWhere"
                                                                                                                },
                                                                                                            new FunctionsFunctionParam
                                                                                                                {
                                                                                                                    Name
                                                                                                                        =
                                                                                                                        "ParamValues",
                                                                                                                    Type
                                                                                                                        =
                                                                                                                        "string",
                                                                                                                    Value
                                                                                                                        =
                                                                                                                        string.Empty
                                                                                                                }
                                                                                                        }
                                                                                            }
                                                                                    }
                                                                        },
                                          ControlLostFocusMethod = new Functions
                                                                       {
                                                                           Items =
                                                                               new[]
                                                                                   {
                                                                                       new FunctionsFunction
                                                                                           {
                                                                                               // The lost-focus method is a single function without
                                                                                               // parameters.
                                                                                               Name
                                                                                                   =
                                                                                                   "Valid"
                                                                                           }
                                                                                   }
                                                                       }
                                      };
            // Schema for editing a row's detail in the two register modes. DictionarySelect
            // mutates its first function in place on every call, replacing Param[2] with a longer
            // name list, Param[3] with the row's values and Param[4] with "0".
            this.m_schemaEdit = new ControlSchema2
                                    {
                                        DictionaryCode = "REESTR_REST_DETAILS",
                                        ControlDictionaryMethod = new Functions
                                                                      {
                                                                          Items =
                                                                              new[]
                                                                                  {
                                                                                      new FunctionsFunction
                                                                                          {
                                                                                              // The function is named EditDocSVSmeta, the same
                                                                                              // name grid_KeyPress uses for the INV card through
                                                                                              // MacroUtils.
                                                                                              Name
                                                                                                  =
                                                                                                  "EditDocSVSmeta",
                                                                                              Param =
                                                                                                  new[]
                                                                                                      {
                                                                                                          new FunctionsFunctionParam
                                                                                                              {
                                                                                                                  // ObjCode repeats the schema's DictionaryCode, so
                                                                                                                  // both name the same object.
                                                                                                                  Name
                                                                                                                      =
                                                                                                                      "ObjCode",
                                                                                                                  Type
                                                                                                                      =
                                                                                                                      "string",
                                                                                                                  Value
                                                                                                                      =
                                                                                                                      "REESTR_REST_DETAILS"
                                                                                                              },
                                                                                                          new FunctionsFunctionParam
                                                                                                              {
                                                                                                                  Name
                                                                                                                      =
                                                                                                                      "EditMode",
                                                                                                                  Type
                                                                                                                      =
                                                                                                                      "string",
                                                                                                                  Value
                                                                                                                      =
                                                                                                                      "edit"
                                                                                                              },
                                                                                                          new FunctionsFunctionParam
                                                                                                              {
                                                                                                                  Name
                                                                                                                      =
                                                                                                                      "ParamNames",
                                                                                                                  Type
                                                                                                                      =
                                                                                                                      "string",
                                                                                                                  Value
                                                                                                                      =
                                                                                                                      "@dDATE,@iACCOUNT,@iKBK,@iEKR,@iDEP,@iSUB,@iEMP,@iNOMEN,@iINV,@iKAU,@iDEP_ACC,@iTMC,@iSGU,@dINDATE,@iAP1,@iAP2,@iAP3,@nD_SUMMA,@nD_QTY,@nK_SUMMA,@nK_QTY"
                                                                              },
                                                                          new FunctionsFunctionParam
                                                                              {
                                                                                  Name
                                                                                      =
                                                                                      "ParamValues"
                                                                              },
                                                                          new FunctionsFunctionParam
                                                                              {
                                                                                  Name
                                                                                      =
                                                                                      "LINK",
                                                                                  Type
                                                                                      =
                                                                                      "string",
                                                                                  Value
                                                                                      =
                                                                                      1.
                                                                                      ToString(
                                                                                          )
                                                                              }
                                                                                                      }
                                                                                          }
                                                                                  }
                                                                      }
                                    };
        }

        #endregion

        #region GridDblConfigure

        /// <summary>
        /// Binds REST to the grid and applies all column settings inside BeginUpdate/EndUpdate. The
        /// profile key must be set before ColumnVisible, because ColumnVisible loads the profile
        /// for the columns.
        /// </summary>
        private void GridDblConfigure()
        {
            // SubscribeGrid detaches before attaching, so calling this method repeatedly does not
            // stack handlers.
            SubscribeGrid();

            try
            {
                ksGrid2Left.UltraGrid.BeginUpdate();
                // A new BindingSource on each call makes the grid rebind to whatever table REST
                // currently is, for example after the dataset has been reloaded.
                ksGrid2Left.UltraGrid.DataSource = new BindingSource{ DataSource = Data.Tables["REST"] };

                ksGrid2Left.Configure(GridSettingsMask.ShowAllCaptionsInEditor);

                // Columns are not editable by default; in the register modes they are also marked
                // read-only.
                ksGrid2Left.UltraGrid.SetColumnProperties(allowEdit: false, readOnly: IsReadOnlyForRest);
                ksGrid2Left.UltraGrid.SetAppearance(0);

                // For object code REESTR_REST the key is "REESTR_REST_LEFT", so each mode keeps
                // its own saved grid profile.
                ksGrid2Left.ProfileKey = String.Format("{0}_{1}", Identifier.ObjectCode, "LEFT");
                // ColumnVisible can unbind the grid when both ANALIT_TITLE and REST are empty.
                ColumnVisible();

                // Если это реестр остатков, видимые столбцы выбираются по ячейке
                if (this.ObjectCode == "REESTR_REST")
                {
                    // In REESTR_REST every visible column gets cell selection and edit activation.
                    // DictionarySelect rejects cells with NoEdit activation, so without this Enter
                    // could not open the row's detail.
                    foreach (var c in ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns)
                    {
                        if (!c.Hidden)
                        {
                            c.Style = ColumnStyle.Default;
                            c.CellClickAction = CellClickAction.CellSelect;
                            c.CellActivation = Activation.AllowEdit;
                        }
                    }
                }

                // A CHECKED column, if present, becomes a clickable checkbox excluded from row
                // filtering; the table handlers ignore changes to it.
                if (ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns.Exists("CHECKED"))
                {
                    var checkCol = ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns["CHECKED"];
                    checkCol.Style = ColumnStyle.CheckBox;
                    checkCol.CellClickAction = CellClickAction.Edit;
                    checkCol.AllowRowFiltering = DefaultableBoolean.False;
                    // GridUtils prepares the checkbox column on band 0 with the true flag passed
                    // unchanged.
                    GridUtils.PrepareCheckedColumn(ksGrid2Left.UltraGrid, ksGrid2Left.UltraGrid.DisplayLayout.Bands[0], checkCol, true);
                }

                // Summaries are set after visibility so they apply to the final column layout.
                ksGrid2Left.UltraGrid.SetSummaries();
            }
            finally
            {
                // EndUpdate sits in finally, so painting resumes even when a column setup step
                // throws.
                ksGrid2Left.UltraGrid.EndUpdate();
            }
        }

        #endregion

        #region ToolbarButtonAdd

        /// <summary>
        /// Adds the buttons of the current mode to the main toolbar. Codes other than the three
        /// listed add nothing.
        /// </summary>
        private void ToolbarButtonAdd()
        {
            var manager = Toolbar;

            // Entry mode gets add, delete, copy, search, search-and-replace and print.
            if (ObjectCode == "FIRST_REST")
            {
                // Ctrl+Ins adds and Ctrl+Del deletes a row; the tool keys NEW and DELETE are what
                // the click handler receives.
                manager.CreateButtonTool("NEW", "Добавить строку", "ADD_ELEMENT").SetToolTipText("Добавить строку").SetShortcut(Shortcut.CtrlIns);
                manager.CreateButtonTool("DELETE", "Удалить строку", "DELETE_ELEMENT").SetToolTipText("Удалить строку").SetShortcut(Shortcut.CtrlDel);

                // The copy tool is built by a helper, with "строку" as the entity word in its
                // caption.
                manager.CreateCopyEntityTool(true, "строку", true).SetToolTipText("Копировать");

                //Поиск
                manager.CreateButtonTool("FIND", "Поиск", "search", true, true).SetToolTipText("Поиск").SetShortcut(Shortcut.CtrlF);

                //Поиск и замена
                manager.CreateButtonTool("FIND_AND_REPLACE", "Поиск и замена", "search-replace", true, true).SetToolTipText("Поиск и замена").SetShortcut(Shortcut.CtrlH);

                // The print tool is also present in both register modes under the same key,
                // PRINT_LIST.
                manager.CreateButtonTool("PRINT_LIST", "Печать списка", "print", true).SetToolTipText("Печать списка");
            }
            else if (ObjectCode == "REESTR_REST")
            {
                // Detail opens with Ctrl+D here, whereas the template list uses Ctrl+E. In
                // grid_KeyPress, Ctrl+E on a code or name cell of this register opens the analytic
                // card instead.
                manager.CreateButtonTool("EDIT", "Детализация", "analyse").SetImageAndText().SetShortcut(Shortcut.CtrlD);
                manager.CreateButtonTool("PRINT_LIST", "Печать списка", "print", true).SetToolTipText("Печать списка");
                manager.CreateRefreshTool();
                //Поиск
                manager.CreateButtonTool("FIND", "Поиск", "search", true, true).SetShortcut(Shortcut.CtrlF);

            }
            else if (ObjectCode == "DOCUMENTS_TEMPLATE_REST")
            {
                // Document forming appears first in the template toolbar, followed by the tools
                // that work on the CHECKED column.
                manager.CreateButtonTool("FORM_DOC", "Формирование документа", "form_doc").SetImageAndText();
                // These tools act on the CHECKED column configured in GridDblConfigure.
                manager.CreateGridCheckedTools();
                manager.CreateButtonTool("EDIT", "Детализация", "analyse").SetImageAndText().SetShortcut(Shortcut.CtrlE);
                manager.CreateButtonTool("PRINT_LIST", "Печать списка", "print", true).SetToolTipText("Печать списка");
                manager.CreateRefreshTool();
                //Поиск
                manager.CreateButtonTool("FIND", "Поиск", "search", true, true).SetShortcut(Shortcut.CtrlF);

                // Создание документа(ов) из дочернего шаблонного документа
                manager.CreateButtonTool("NEW_FROM_TPL", "Создать документ по шаблону...", "new", true, true).SetImageAndText();
            }
        }

        #endregion

        #region SubscribeGrid

        /// <summary>
        /// Grid handlers are attached here and removed in UnsubscribeGrid; both lists must name the
        /// same seven handlers so that Dispose and rebinding leave none behind.
        /// </summary>
        private void SubscribeGrid()
        {
            // Detaching first keeps every handler attached exactly once, however many times this
            // runs.
            this.UnsubscribeGrid();
            ksGrid2Left.UltraGrid.InitializeRow += grid_InitializeRow;
            ksGrid2Left.UltraGrid.DoubleClickCell += grid_DoubleClickCell;
            ksGrid2Left.UltraGrid.CellChange += grid_CellChange;
            ksGrid2Left.UltraGrid.AfterExitEditMode += grid_AfterExitEditMode;
            ksGrid2Left.UltraGrid.AfterCellActivate+= grid_AfterCellActivate;
            ksGrid2Left.UltraGrid.KeyPress += grid_KeyPress;
            ksGrid2Left.UltraGrid.AfterEnterEditMode += grid_AfterEnterEditMode;
        }

        /// <summary>
        /// Removing a handler that is not attached is harmless, so this is safe to call before the
        /// first SubscribeGrid.
        /// </summary>
        private void UnsubscribeGrid()
        {
            ksGrid2Left.UltraGrid.InitializeRow -= grid_InitializeRow;
            ksGrid2Left.UltraGrid.DoubleClickCell -= grid_DoubleClickCell;
            ksGrid2Left.UltraGrid.CellChange -= grid_CellChange;
            ksGrid2Left.UltraGrid.AfterExitEditMode -= grid_AfterExitEditMode;
            ksGrid2Left.UltraGrid.KeyPress -= grid_KeyPress;
            ksGrid2Left.UltraGrid.AfterCellActivate -= grid_AfterCellActivate;
            ksGrid2Left.UltraGrid.AfterEnterEditMode -= grid_AfterEnterEditMode;
        }

        #endregion

        #region ColumnVisible

        /// <summary>
        /// Builds a map of column keys to captions from ANALIT_TITLE and the first ACCOUNT_INFO
        /// row, applies it as the grid's visual schema, loads the saved profile, and then applies
        /// positions and visibility from VISUAL_SCHEMA.
        /// </summary>
        private void ColumnVisible()
        {
            // Without ANALIT_TITLE the column layout is left as configured.
            if (!Data.Tables.Contains("ANALIT_TITLE"))
            {
                return;
            }

            var analitTitle = Data.Tables["ANALIT_TITLE"];
            var dataTableFirstRest = Data.Tables["REST"];
            var accountInfo = Data.Tables["ACCOUNT_INFO"];

            // With no analytic titles and no rest rows the grid is unbound, so nothing is shown,
            // and SaveProfile later skips the grid.
            if (analitTitle.Rows.Count == 0 && dataTableFirstRest.Rows.Count == 0)
            {
                ksGrid2Left.UltraGrid.DataSource = null;
                return;
            }

            // The first ACCOUNT_INFO row carries the account flags P_KASSA, AP_INDATE, KSU,
            // S_ACTIVE and S_PASSIVE. This row is required whenever either table above has rows.
            var dataRow = accountInfo.Rows[0];
            const string columnKey = "CHECKED";
            // CHECKED is always included, with an empty caption.
            var codes = new Dictionary<string, string>{{columnKey, ""}};
            var titles = new Dictionary<string, string>();
            // The prefix joins AP_CODE to column names. An AP_CODE of "ekr " is trimmed and
            // upper-cased to EKR, giving the columns CODE_EKR and NAME_EKR.
            const string colCode = @"CODE_";

            foreach (DataRow row in analitTitle.Rows)
            {
                var apCode = row["AP_CODE"].ToString().Trim().ToUpper();
                // Only analytics whose CODE_ column exists in REST are considered.
                if (dataTableFirstRest.Columns.Contains(colCode + apCode))
                {
                    // The SGU analytic is shown only when P_KASSA is non-zero; every other
                    // analytic passes this check.
                    if ((apCode != "SGU" || Convert.ToInt32(dataRow["P_KASSA"]) != 0))
                    {
                        // S_TITLE becomes the caption of the CODE_ column. Dictionary.Add throws
                        // ArgumentException if ANALIT_TITLE holds two rows with the same trimmed
                        // upper-case AP_CODE.
                        if (!row["S_TITLE"].IsNullOrDBNullOrEmpty())
                        {
                            codes.Add(colCode + apCode, row["S_TITLE"].ToString());
                            titles.Add("NAME_" + apCode, row["S_TITLE"].ToString());
                        }
                        if(!row["S_TITLE_NAME"].IsNullOrDBNullOrEmpty())
                        {
                            // S_TITLE_NAME, when present, becomes the caption of the matching
                            // NAME_ column.
                            codes.Add("NAME_" + apCode, row["S_TITLE_NAME"].ToString());
                        }
                    }
                }
            }

            // With AP_INDATE equal to 1 the INDATE column is shown with the caption Дата.
            if (Convert.ToInt32(dataRow["AP_INDATE"]) == 1)
            {
                codes.Add("INDATE", "Дата");
                titles.Add("INDATE", "Дата");
            }

            if (codes.Count != 0)
            {
                // Input masks: four decimals for quantity and two for the sums and cost. These
                // four columns must exist in band 0, or the indexer fails.
                var cols = ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns;

                cols["QUANTITY"].SetMaskInput("0.0000");
                cols["D_SUMMA"].SetMaskInput("0.00");
                cols["K_SUMMA"].SetMaskInput("0.00");
                cols["COST"].SetMaskInput("0.00");

                // KSU equal to 1 shows quantity and cost; otherwise they are left out of the map.
                if (Convert.ToInt32(dataRow["KSU"]) == 1)
                {
                    codes.Add("QUANTITY","Количество");
                    codes.Add("COST","Цена");
                }
                // S_ACTIVE shows the debit sum and S_PASSIVE the credit sum; an account with both
                // flags shows both columns.
                if (Convert.ToInt32(dataRow["S_ACTIVE"]) == 1)
                {
                    codes.Add("D_SUMMA", "Дт. сумма");
                }
                if (Convert.ToInt32(dataRow["S_PASSIVE"]) == 1)
                {
                    codes.Add("K_SUMMA", "Кт. сумма");
                }

                // The account code column is always included.
                codes.Add("ACCT_CODE","Счет");

                // DEP_NAME is shown only when REST carries it.
                if(dataTableFirstRest.Columns.Contains("DEP_NAME"))
                {
                    codes.Add("DEP_NAME", "Учреждение");
                    titles.Add("DEP_NAME", "Учреждение");
                }

                // The collected keys and captions go to GridUtils2.ApplyVisualSchema. Only keys in
                // this map are touched by the VISUAL_SCHEMA pass below.
                GridUtils2.ApplyVisualSchema(ksGrid2Left.UltraGrid.DisplayLayout, codes);

                // The saved column order table is optional; when it is absent, the profile is not
                // loaded here either.
                var visualSchemaTable = Data.Tables["VISUAL_SCHEMA"];
                
                if (visualSchemaTable != null)
                {
                    // The profile is loaded before the schema rows are applied, so VISUAL_SCHEMA
                    // positions and visibility override the profile for the columns it lists.
                    ksGrid2Left.LoadProfile(GridSettingsMask.Column);

                    // Rows are sorted ascending by ORDERS, so positions are assigned in order.
                    // Rows with ORDERS 1, 2 and 3 set their columns' visible positions to 1, 2 and
                    // 3 in turn.
                    foreach (var visualSchemaRow in visualSchemaTable.Select(null, "ORDERS"))
                    {
                        var columnCode = visualSchemaRow["CODE"].ToString();

                        // Skipped are CHECKED, codes without a grid column, and codes not in the
                        // map. The map keeps default case-sensitive keys, so the code is
                        // upper-cased before the lookup.
                        if (columnCode.Equals(columnKey) || 
                            !ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns.Exists(columnCode) ||
                            !codes.ContainsKey(columnCode.ToUpper()))
                        {
                            continue;
                        }

                        var column = ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns[columnCode];
                        // ORDERS and VISIBLE must both be convertible; a DBNull in either makes
                        // the Convert call throw.
                        column.Header.VisiblePosition = Convert.ToInt32(visualSchemaRow["ORDERS"]);
                        column.Hidden = !Convert.ToBoolean(visualSchemaRow["VISIBLE"]);
                    }
                }
            }
        }

        #endregion

        #region Обработчики для dbGridLeft

        #region InitializeRow

        /// <summary>
        /// Tints a data row when either sum is negative. The method is static because it uses only
        /// the event arguments.
        /// </summary>
        private static void grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Group-by, filter and other non-data rows are left untouched.
            if (e.Row == null || !e.Row.IsDataRow) return;

            // An empty sum counts as 0. A non-empty value must be a boxed decimal, since the
            // direct cast throws InvalidCastException for other numeric types.
            var dsumma = e.Row.GetCellValue("D_SUMMA").IsNullOrDBNullOrEmpty() ? 0 : (decimal)e.Row.GetCellValue("D_SUMMA");
            var ksumma = e.Row.GetCellValue("K_SUMMA").IsNullOrDBNullOrEmpty() ? 0 : (decimal)e.Row.GetCellValue("K_SUMMA");

            // Если хоть одна сумма отрицательна закрашиваем строчку
            if (dsumma < 0 || ksumma < 0)
            {
                // The colour is shared with SmetaOperationViewUI. A row with D_SUMMA -5 and
                // K_SUMMA 0 is tinted; rows without negative sums keep their appearance.
                e.Row.Appearance.BackColor = SmetaOperationViewUI.ColorKt;
            }
        }

        #endregion

        #region grid_DoubleClickCell

        /// <summary>
        /// The double click behaves differently per mode: the picker accepts the row, the template
        /// list forms a document, and the remaining modes open the analytic dictionary for the
        /// cell.
        /// </summary>
        private void grid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            if (this.IsReadOnly)
            {
                // Only a data cell accepts. Setting OK before closing lets the closing handler
                // collect the active row as the selected record.
                if (e.Cell != null && e.Cell.IsDataCell)
                {
                    DialogResult = DialogResult.OK;
                    this.CloseViewAsync();
                }
            }
            else if (this.ObjectCode == "DOCUMENTS_TEMPLATE_REST")
            {
                // The active row, not the clicked cell, decides the row. ListIndex is its position
                // in the bound list.
                UltraGridRow row = ksGrid2Left.UltraGrid.ActiveRow;
                if (row != null && row.IsDataRow)
                {
                    ViewEventUtils.Fire(CreateDocumentByTemplate, this, new DocumentFormingByRestEventArgs() { TableName = "REST", RowIndex = row.ListIndex });
                    return;
                }
            }
            else
            {
                // DictionarySelect does nothing unless the flag is set, so it is raised first; the
                // Click state tells the selection that it came from the mouse.
                ksGrid2Left.NeedDictionaryCall = true;
                DictionarySelect(e.Cell, ControlState.Click);
            }
        }

        #endregion

        #region grid_CellChange

        private void grid_CellChange(object sender, CellEventArgs e)
        {
            // Any edit of a cell's text arms the flag, so leaving edit mode afterwards runs a
            // dictionary selection for the typed code.
            ksGrid2Left.NeedDictionaryCall = true;
        }
        
        #endregion
        
        #region grid_AfterExitEditMode

        /// <summary>
        /// After a cell leaves edit mode, the typed value is resolved through the dictionary. The
        /// register modes skip this because they are read-only.
        /// </summary>
        private void grid_AfterExitEditMode(object sender, EventArgs e)
        {
            if (IsReadOnlyForRest) return;

            var grid = (UltraGrid)sender;

            if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
            {
                return;
            }

            // The dictionary image added on entering edit mode is removed before selection, and
            // its mouse handler with it.
            this.RemoveDictImage();

            // The Default state is passed, and the selection runs only if a CellChange armed the
            // flag.
            DictionarySelect(grid.ActiveCell, ControlState.Default);
        }

        #endregion

        #region grid_KeyPress

        /// <summary>
        /// Handles Ctrl+E, which opens the analytic card; Enter in the register modes, which opens
        /// the detail; and, in entry mode, comma-to-dot conversion and Enter for editing or
        /// selection. It is async void because two branches await the card dialog.
        /// </summary>
        private async void grid_KeyPress(object sender, KeyPressEventArgs e)
        {
            var grid = (UltraGrid)sender;

            if (grid.ActiveCell == null || !grid.ActiveCell.Row.IsDataRow)
            {
                return;
            }

            // Ctrl with the letter E arrives as control character 5, and the modifier check
            // requires Ctrl alone. The branch returns in every case, so the keystroke never
            // reaches the code below.
            if (e.KeyChar == '\x05' && Control.ModifierKeys == Keys.Control)
            {
                // The card opens only in the entry mode and the rest register; in the template
                // list, Ctrl+E falls through to the return.
                if ((this.ObjectCode == "FIRST_REST" ||
                     this.ObjectCode == "REESTR_REST"))
                {
                    var cell = grid.ActiveCell;

                    // Если не код и не наименование
                    if (!(cell.Column.Key.ToUpper().Contains("CODE") ||
                          cell.Column.Key.ToUpper().Contains("NAME")))
                    {
                        return;
                    }

                    // The code taken from the column key must name both the link column read next
                    // and an AP_CODE in ANALIT_TITLE; for the key CODE_INV that is INV.
                    var apCode = StringHelper.SubString(cell.Column.Key, 5).ToUpper();
                    // With no link stored in the row there is no card to open, so nothing happens.
                    var link = cell.Row.GetCellValue(apCode);

                    if (link.IsNullOrDBNullOrEmpty())
                    {
                        return;
                    }

                    // The lookup upper-cases AP_CODE but does not trim it, unlike ColumnVisible,
                    // so a padded code will not match here.
                    var analitTitle = this.Data.Tables["ANALIT_TITLE"].
                        AsEnumerable().FirstOrDefault(r => r["AP_CODE"].ToString().ToUpper() == apCode);

                    // The card needs an E_OBJ_CODE column with a value in ANALIT_TITLE. Without
                    // one the key is left unhandled and nothing opens.
                    if (analitTitle == null || analitTitle.Table.Columns.IndexOf("E_OBJ_CODE") < 0 ||
                        analitTitle["E_OBJ_CODE"].IsNullOrDBNullOrEmpty())
                    { return; }

                    var dictCode = analitTitle["E_OBJ_CODE"].ToString();
                    
                    // The keystroke is marked handled only once a card will actually open.
                    e.Handled = true;

                    switch (analitTitle["AP_CODE"].ToString().ToUpper())
                    {
                        // AP1 cards open through a macro built by MacroUtils and raised as
                        // ExecuteMacro, without waiting for a result.
                        case "AP1":
                            var func = MacroUtils.PrepareFunction("EditDocByLink",
                                                                  new Dictionary<string, object>
                                                                      {
                                                                          {
                                                                              "link",
                                                                              link.
                                                                                  ToString(
                                                                                      )
                                                                          }
                                                                      });

                            ViewEventUtils.Fire(ExecuteMacro, this, new ExecuteMacroEventArgs(func));
                            break;
                        // INV cards open as an edit dialog with the link and dictionary code. When
                        // the card changed and the code is not INVENTORY_CARD, the cell's value is
                        // selected again.
                        case "INV":
                            var func1 = MacroUtils.PrepareFunction("EditDocSVSmeta",
                                                                  new Dictionary<string, object>{
                                                                          { "link", link.ToString() },
                                                                          { "code", dictCode },
                                                                          { "dialog", "true" },
                                                                          { "editmode", "edit" }
                                                                  });

                            // This awaits the dialog; the returned arguments report whether the
                            // child form closed without changes.
                            var controlArguments = await this.ksGrid2Left.OpenDictionaryAsync(func1, this.Model.DataSource);

                            // если карточку изменили 
                            if (!controlArguments.ChildFormClosedUnchanged && dictCode != "INVENTORY_CARD")
                            {
                                // принудительный вызов dictionary выбора инвентаря
                                ksGrid2Left.NeedDictionaryCall = true;
                                // Passing the link and the Exists state refreshes the cell from
                                // the edited record; the flag is armed just before so that
                                // DictionarySelect runs.
                                this.DictionarySelect(ksGrid2Left.UltraGrid.ActiveCell, ControlState.Exists, link.ToString());
                            }

                            break;
                        default:
                            // Other analytics open their card by link and dictionary code; on a
                            // change the cell is refreshed the same way as for INV, without the
                            // INVENTORY_CARD exception.
                            var controlArguments1 = await this.ksGrid2Left.OpenDictionaryAsync(link.ToString(), dictCode, Model.DataSource);

                            // если карточку изменили
                            if (!controlArguments1.ChildFormClosedUnchanged)                            
                            {
                                // принудительный вызов dictionary выбора 
                                ksGrid2Left.NeedDictionaryCall = true;
                                this.DictionarySelect(ksGrid2Left.UltraGrid.ActiveCell, ControlState.Exists, link.ToString());
                            }   

                            break;
                    }
                }
                // Ctrl+E ends here in every mode, so the register and Enter handling below never
                // see it.
                return;
            }
            
            #region Обработчик при просмотре реестра остатков

            // In the register modes only Enter does anything, opening the row's detail through
            // DictionarySelect; every other key is ignored here.
            if (IsReadOnlyForRest)
            {
                // Если была нажата клавиша Enter
                if (e.KeyChar == '\r')
                {
                    // принудительный вызов dictionary выбора
                    this.ksGrid2Left.NeedDictionaryCall = true;
                    this.DictionarySelect(((UltraGrid)sender).ActiveCell, ControlState.Exists);
                }                
                return;
            }

            #endregion

            // Клавиша Tab
            if (e.KeyChar == '\x09') return;

            // При русской раскладке запятую заменяем на точку
            if (e.KeyChar == ',' && ((int)Control.ModifierKeys) == 0 && 
                InputLanguage.CurrentInputLanguage.Culture.Equals(new CultureInfo("ru-RU")))        
            {
                // Under a Russian input layout with no modifier keys, a comma is replaced with a
                // dot so decimal values can be typed the same way on every layout.
                e.KeyChar = '.';
            }

            // Если нажата клавиша Enter и в ячейке допускается ввод
            // то переводим ячейку в режим редактирования
            if (e.KeyChar != '\r') return;

            // Enter on an editable cell that is not yet editing starts editing; otherwise it
            // attempts a dictionary selection for the cell.
            if (grid.ActiveCell.CanEnterEditMode && !grid.ActiveCell.IsInEditMode)
            {
                grid.PerformAction(UltraGridAction.EnterEditMode);
            }
            else
            {
                // The flag is armed for this attempt and cleared again when a selection happened,
                // so the next AfterExitEditMode does not repeat it.
                ksGrid2Left.NeedDictionaryCall = true;
                var state = this.DictionarySelect(grid.ActiveCell, ControlState.Exists);

                if (state)
                {
                    ksGrid2Left.NeedDictionaryCall = false;
                }

                // Если выбора не было, установим признак Enter для перехода в лексикографическом порядке
                if (!state)
                {
                    // When no selection took place, Enter moves on. The Exists state lets
                    // MoveNextControl tab forward or add a row at the end of the last row.
                    MoveNextControl(new ControlStateInfo { State = ControlState.Exists });
                }
                // Даже если анлатика не выбрана переходим на следующую ячейку
                else
                {
                    // After a selection the cell only leaves edit mode; the update bracket avoids
                    // repainting in between.
                    grid.BeginUpdate();
                    if ((grid.CurrentState & UltraGridState.InEditMode) == UltraGridState.InEditMode)
                    {
                        grid.PerformAction(UltraGridAction.ExitEditMode);
                    }
                    grid.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Tabs forward until the active cell can enter edit mode. It stops when a tab no longer
        /// moves the active cell, which happens at the end of the grid, and that stop also ends the
        /// recursion.
        /// </summary>
        private void SelectNextEditableCell(UltraGrid grid)
        {
            UltraGridCell activeCell = grid.ActiveCell;

            grid.PerformAction(UltraGridAction.NextCellByTab);
            if (activeCell == grid.ActiveCell) return;

            if (!grid.ActiveCell.CanEnterEditMode)
            {
                SelectNextEditableCell(grid);
            }
            else
            {
                if (grid.ActiveCell.Editor != null &&
                    grid.ActiveCell.Editor.IsInEditMode &&
                    grid.ActiveCell.EditorResolved != null &&
                    grid.ActiveCell.EditorResolved.SupportsSelectableText)
                {
                    // Text in the reached cell is selected so that typing replaces it.
                    grid.ActiveCell.EditorResolved.SelectAll();
                }
            }
        }

        /// <summary>
        /// Finds the editable visible column with the highest visible position in the active row.
        /// If the active cell is in that column, it adds a row when on the last row and moves to
        /// the next editable cell; otherwise it tabs once unless the state is Default.
        /// </summary>
        public void MoveNextControl(ControlStateInfo controlStateInfo)
        {
            // visPosition starts at 0 and the test is strict, so a column at visible position 0
            // can never be chosen. With editable columns at positions 2, 5 and 7, the one at 7 is
            // chosen.
            int iCellNextIndex = 0, visPosition = 0;
            // Сначала определим ячейку с самым высоким порядком пробегания по форме
            if (UltraGrid.ActiveRow == null)
            {
                return;
            }
            foreach (UltraGridCell cell in UltraGrid.ActiveRow.Cells)
            {
                if (!cell.Column.Hidden && cell.CanEnterEditMode)
                {
                    if (cell.Column.Header.VisiblePosition > visPosition)
                    {
                        visPosition = cell.Column.Header.VisiblePosition;
                        iCellNextIndex = cell.Column.Index;
                    }
                }
            }

            // The active row was checked above; without an active cell there is no position to
            // compare.
            if(UltraGrid.ActiveCell == null) return;

            // Only the last editable column wraps to the next row. Any other column tabs within
            // the row.
            if (iCellNextIndex == UltraGrid.ActiveCell.Column.Index)
            {
                //Если последняя строка, то добавим новую
                if (UltraGrid.ActiveRow.IsLastRow())
                {
                    // Edit mode is left before the new row is added to REST.
                    UltraGrid.PerformAction(UltraGridAction.ExitEditMode);
                    AddNewRow();
                }

                SelectNextEditableCell(UltraGrid);
            }
            else
            {
                if (controlStateInfo.State !=
                    ControlState.Default)
                {
                    UltraGrid.PerformAction(UltraGridAction.NextCellByTab);
                }
            }
        }

        /// <summary>
        /// Добавление пустой строки
        /// </summary>
        private void AddNewRow()
        {
            // A new row takes its defaults from the first ACCOUNT_INFO row; without one no row is
            // added.
            if (Data.Tables["ACCOUNT_INFO"].Rows.Count == 0) return;

            var grid = ksGrid2Left.UltraGrid;

            var countCol = 0;
            var accountInfo = Data.Tables["ACCOUNT_INFO"];
            var depLink = 0;
            // DEP_LINK defaults to 0 when the column is missing or its value does not parse.
            if (accountInfo.Columns.Contains("DEP_LINK"))
            {
                int.TryParse(accountInfo.Rows[0]["DEP_LINK"].ToString(), out depLink);
            }

            // An account whose cSinth contains 101 starts new rows with quantity 1; for example
            // "10134" qualifies, while any other account starts with 0.
            if (accountInfo.Columns.Contains("cSinth") &&
                accountInfo.Rows[0]["cSinth"].ToString().Contains("101"))
            {
                countCol = 1;
            }

            var table = Data.Tables["REST"];
            var dataRow = table.NewRow();

            // EKR link, code and name are copied from the account when it has an EKR link.
            if (!accountInfo.Rows[0]["EKR_LINK"].IsNullOrDBNullOrEmpty())
            {
                dataRow["EKR"] = accountInfo.Rows[0]["EKR_LINK"];
                dataRow["CODE_EKR"] = accountInfo.Rows[0]["EKR_CODE"];
                dataRow["NAME_EKR"] = accountInfo.Rows[0]["EKR_NAME"];
            }

            // New rows get a negative LINK, built by negating the value of GetULink31.
            dataRow["LINK"] = -Allabex.Utilities.Utils.GetULink31();
            dataRow["CHECKED"] = 0;
            dataRow["D_SUMMA"] = 0;
            dataRow["K_SUMMA"] = 0;
            dataRow["R_SUMMA"] = 0;
            dataRow["COST"] = 0;
            dataRow["QUANTITY"] = countCol;
            dataRow["PRICE_TYPE"] = 0;
            dataRow["DEP_LINK"] = depLink;

            // Adding the row raises RowChanged with the Add action, which table_RowChanged passes
            // to SetEditState, so the document is reported as changed.
            table.Rows.Add(dataRow);
            // The new row's values become its original values, so the row no longer counts as
            // added in the DataTable.
            table.AcceptChanges();

            // Makes the last grid row active, so editing continues in the row just added.
            grid.ActiveRow = grid.Rows[grid.Rows.Count - 1];
        }

        #endregion

        #region grid_AfterCellActivate

        /// <summary>
        /// Every activated cell enters edit mode at once. The flag is cleared so that merely
        /// entering a cell does not trigger a selection; only a later CellChange arms it.
        /// </summary>
        private void grid_AfterCellActivate(object sender, EventArgs e)
        {
            if (this.IsReadOnlyForRest)
                return;

            //Перевод ячейки в режим редактирования.
            UltraGrid.PerformAction(UltraGridAction.EnterEditMode);

            this.ksGrid2Left.NeedDictionaryCall = false;
        }

        #endregion

        #region grid_AfterEnterEditMode

        /// <summary>
        /// On entering edit mode the text is selected, and for code or name columns of data rows
        /// the dictionary image is shown. The register modes skip both.
        /// </summary>
        private void grid_AfterEnterEditMode(object sender, EventArgs e)
        {
            if (this.IsReadOnlyForRest)
                return;

            // This reads ActiveCell without a null check, so the handler relies on the grid having
            // an active cell whenever edit mode starts.
            if (UltraGrid.ActiveCell.IsInEditMode)
            {
                UltraGrid.ActiveCell.SelectAll();
            }

            if (!UltraGrid.ActiveCell.Row.IsDataRow)
            {
                return;
            }

            if (UltraGrid.ActiveCell.Column.Key.ToUpper().Contains("CODE") || 
                UltraGrid.ActiveCell.Column.Key.ToUpper().Contains("NAME"))
            {
                AddDictImage(); 
            }
        }

        #endregion

        /// <summary>
        /// Removes the dictionary image and its mouse handler, but only for cells where
        /// AddDictImage would have added them.
        /// </summary>
        public void RemoveDictImage()
        {
            if (IsAllowDictionSelect(UltraGrid.ActiveCell))
            {               
                // The cell's own image is reset, and then the shared helper clears the grid-level
                // image.
                UltraGrid.ActiveCell.Appearance.ResetImage();
                SmetaOperationViewUI.RemoveDictImage(UltraGrid);
                ksGrid2Left.UltraGrid.MouseClick -= grid_MouseClick;
            }
        }

        /// <summary>
        /// A cell is eligible for a dictionary when it is a data cell in a CODE or NAME column
        /// whose activation is not NoEdit; null yields false.
        /// </summary>
        private static bool IsAllowDictionSelect(UltraGridCell cell)
        {
            if (cell != null && cell.Row.IsDataRow && (cell.Column.Key.ToUpper().Contains("CODE") || cell.Column.Key.ToUpper().Contains("NAME")))
            {
                return cell.Activation != Activation.NoEdit;
            }
            return false;
        }

        /// <summary>
        /// Shows the dictionary image on an eligible active cell and routes clicks on it to
        /// grid_MouseClick.
        /// </summary>
        public void AddDictImage()
        {
            var grid = ksGrid2Left;
            if (IsAllowDictionSelect(grid.UltraGrid.ActiveCell))
            {
                SmetaOperationViewUI.AddDictImage(grid.UltraGrid, "get_dictionary2");
                // Detaching before attaching keeps at most one MouseClick handler, however often
                // edit mode is entered.
                grid.UltraGrid.MouseClick -= grid_MouseClick;
                grid.UltraGrid.MouseClick += grid_MouseClick;
            }
        }

        /// <summary>
        /// Reacts only to clicks on an image element, which is the dictionary image, and then runs
        /// a selection for the active cell.
        /// </summary>
        private void grid_MouseClick(object sender, MouseEventArgs e)
        {
            var grid = (UltraGrid)sender;
            // ElementFromPoint works in grid coordinates, which is what MouseEventArgs.Location
            // provides for this sender.
            if (!(grid.DisplayLayout.UIElement.ElementFromPoint(e.Location) is ImageUIElement)) return;

            ksGrid2Left.NeedDictionaryCall = true;
            DictionarySelect(grid.ActiveCell, ControlState.Click); 
        }

        #region Работа с событием TableChanged

        /// <summary>
        /// Устанавливает состояние формы в режим "грязи"
        /// </summary>
        private void SetEditState()
        {
            // Recalculation runs before notification, so listeners of DocumentChanged see the
            // derived COST or D_SUMMA already updated.
            CalculateGrid();
            ViewEventUtils.Fire(DocumentChanged, this, null);
        }

        #region table_RowChanged
        /// <summary>
        /// Handles both RowChanged and RowDeleted. Value changes arrive through ColumnChanged
        /// instead, so the Change actions are skipped here to avoid a second notification.
        /// </summary>
        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // При изменении значений строки событие не генерируем
            if (e.Action == DataRowAction.Change || e.Action == DataRowAction.ChangeOriginal ||
                e.Action == DataRowAction.ChangeCurrentAndOriginal)
            {
                return;
            }

            SetEditState();
        }
        #endregion

        #region table_ColumnChanged

        /// <summary>
        /// Reports a change for every column except CHECKED and UPD and then marks the row with
        /// UPD. Writing UPD raises this event again but returns at the UPD check, which stops the
        /// recursion.
        /// </summary>
        private void table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Если изменен признак выбранности в таблице, то не генерируем событие
            if (e.Row.Table.Columns.Contains("CHECKED") &&
                e.Column.ColumnName.Equals("CHECKED", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Если изменен признак апдейта, то не генерируем событие
            if (e.Row.Table.Columns.Contains("UPD") &&
                e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // SetEditState runs CalculateGrid, which detaches these handlers during its own
            // writes, so derived values do not trigger a further notification.
            SetEditState();
            
            // Если апдейт установить в 1
            if (e.Row.Table.Columns.Contains("UPD") &&
                !e.Column.ColumnName.Equals("UPD", StringComparison.OrdinalIgnoreCase))
            {
                // The string is converted to the column's type by the DataRow, so UPD can be
                // numeric.
                e.Row["UPD"] = "1";
            }
        }

        #endregion

        #region Подписка на событие изменения таблицы
        /// <summary>
        /// Подписка на событие RowChanged таблицы
        /// </summary>
        /// <param name="table"></param>
        public void SubscribeToDataChanging(DataTable table)
        {
            // RowDeleted reuses the row handler, so deletions also report a change. Calls must
            // pair with UnsubscribeFromDataChanging, as CalculateGrid and Dispose do.
            table.RowChanged += table_RowChanged;
            table.RowDeleted += table_RowChanged;
            table.ColumnChanged += table_ColumnChanged;
        }

        /// <summary>
        /// Отменяет подписку на событие RowChanged таблицы
        /// </summary>
        /// <param name="table"></param>
        public void UnsubscribeFromDataChanging(DataTable table)
        {
            // Removing handlers that were never attached has no effect.
            table.RowChanged -= table_RowChanged;
            table.RowDeleted -= table_RowChanged;
            table.ColumnChanged -= table_ColumnChanged;
        }

        #endregion

        #endregion


        #region DictionarySelect

        /// <summary>
        /// Запуск dictionary выбора для указанной ячейки при условии,
        /// что ячейка указывает на аналитику, для которой введен код (обр. событий грида - при проваливании
        /// в строку, при изменении содержимого ячейки, при удержании Enter)
        /// </summary>
        private bool DictionarySelect(UltraGridCell activeCell, ControlState controlState)
        {
            // Without a link the register modes open the detail editor; with a link they return
            // without it.
            return this.DictionarySelect(activeCell, controlState, null);
        }

        /// <summary>
        /// Запуск dictionary выбора для указанной ячейки при условии,
        /// что ячейка указывает на аналитику, для которой введен код (обр. событий грида - при проваливании
        /// в строку, при изменении содержимого ячейки, при удержании Enter)
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="controlState"></param>
        /// <param name="link">Ссылка на запись в базе</param>
        /// <returns></returns>
        private bool DictionarySelect(UltraGridCell cell, 
            ControlState controlState, string link)
        {
            // The picker never opens dictionaries and always returns false.
            if (IsReadOnly)
            {
                return false;
            }

            var grid = ksGrid2Left;
            // Callers arm NeedDictionaryCall first; every branch that decides clears it, so each
            // arming produces at most one selection.
            if(!grid.NeedDictionaryCall) return false;

            // An empty, non-data or NoEdit cell clears the flag and selects nothing.
            if (cell == null || !cell.Row.IsDataRow || cell.Activation == Activation.NoEdit)
            {
                grid.NeedDictionaryCall = false;
                return false;
            }

            // Обработка dictionary выбора для реестра остатков и структуры остатков
            if (ObjectCode == "FIRST_REST")
            {
                // Если не код и не наименование
                if (!(cell.Column.Key.ToUpper().Contains("CODE") || 
                      cell.Column.Key.ToUpper().Contains("NAME")))
                {
                    // Outside CODE and NAME columns there is no analytic to select.
                    grid.NeedDictionaryCall = false;
                    return false;
                }

                // AP_CODE аналитики
                var apCode = StringHelper.SubString(cell.Column.Key, 5).ToUpper();

                // Найдем аналитику 
                var analitTitle = this.Data.Tables["ANALIT_TITLE"].
                    AsEnumerable().FirstOrDefault(r => r["AP_CODE"].ToString().ToUpper() == apCode);

                var objectCode = string.Empty;
                if (analitTitle != null)
                {
                    // Selection uses OBJ_CODE, while Ctrl+E and GetControlSchema use E_OBJ_CODE.
                    objectCode = analitTitle["OBJ_CODE"].ToString();

                    int depLink;
                    int.TryParse(cell.Row.GetCellValue("DEP_LINK").ToString(), out depLink);


                    // The first non-zero department sticks. With m_depLink 0 and a row DEP_LINK of
                    // 12 it becomes 12, and a later row with 15 still uses 12. A value set by
                    // DblGridSettings is never replaced.
                    m_depLink = m_depLink == 0 ? depLink : m_depLink;
                }

                // No matching analytic, or an empty OBJ_CODE, ends the selection.
                if (objectCode == string.Empty)
                {
                    grid.NeedDictionaryCall = false;
                    return false;
                }


                // Поля объекта-аналитики
                var dictFields = string.Format("{0},CODE_{1},NAME_{2}", apCode, apCode, apCode);
                // dictFields lists the key, code and name columns, for example
                // EKR,CODE_EKR,NAME_EKR. balCode and accountRow stay null except for NOMEN and
                // INV.
                string balCode = null;
                DataRow accountRow = null;
                // Если ОБ, то фильтруем его по синтетическому счёту
                if (apCode == "NOMEN" || apCode == "INV")
                {
                    var dRow = Data.Tables["ACCOUNT_INFO"];
                    if (dRow.Rows.Count > 0)
                    {
                        balCode = dRow.Rows[0]["CODE"].ToString();
                        accountRow = dRow.Rows[0];
                    }

                    if (apCode == "INV")
                    {
                        // INV always selects from INVENTORY_CARD, whatever OBJ_CODE says.
                        objectCode = "INVENTORY_CARD";
                    }
                }


                // The date from DblGridSettings wins; without it, the identifier's rest date is
                // converted to text instead.
                var date = m_dateDoc.IsNullOrDBNullOrEmpty() ? Allabex.Utilities.Utils.ConvertToString(Identifier.DateRest) : m_dateDoc;

                // The flag is cleared before the call, so a DictionarySelect reached while the
                // selection runs returns false at the gate.
                grid.NeedDictionaryCall = false;

                // A null result means no selection took place, and the method returns false.
                var args = SmetaOperationViewUI.AnalyticSelect("REST", cell, controlState, grid, m_depLink, m_schemaSelect,
                                                    this, dictFields,
                                                    objectCode, apCode, null, balCode, accountRow, false, -1, link,
                                                    null, 0, date);
                if (args == null)
                    return false;

                // The arguments are handed to the dictionary handler, which receives no sender.
                DictionaryCallEventHandler(null, args);
            }
            else if (ObjectCode == "REESTR_REST" ||
                     ObjectCode == "DOCUMENTS_TEMPLATE_REST")
            {
              
                // Detail editing runs only without a link; when Ctrl+E supplies a link, this
                // branch returns true without opening the editor.
                if (string.IsNullOrEmpty(link))
                {

                    // The first function of m_schemaEdit is changed in place, so every call
                    // overwrites the previous row's parameters.
                    var func = m_schemaEdit.ControlDictionaryMethod.Items[0];
                    // ListIndex is used as an index into REST.Rows, which assumes list positions
                    // match table positions.
                    var dRow = Data.Tables["REST"].Rows[cell.Row.ListIndex];
                    var dRowAcc = Data.Tables["ACCOUNT_INFO"].Rows[0];

                    // S_ACTIVE and S_PASSIVE must be stored as byte, or the unboxing throws. The
                    // quantity goes to the debit side when S_ACTIVE is 1 and to the credit side
                    // when S_PASSIVE is 1, with a comma replaced, so 2,5 becomes 2.5; otherwise
                    // "0".
                    var d_qty = (byte) dRowAcc["S_ACTIVE"] == 1 ? dRow["QUANTITY"].ToString().Replace(',', '.') : "0";
                    var k_qty = (byte)dRowAcc["S_PASSIVE"] == 1 ? dRow["QUANTITY"].ToString().Replace(',', '.') : "0";

                    // A DEP_LINK column in REST overrides the identifier's department; its value
                    // must be convertible to int.
                    var depLink = Identifier.DepLink;
                    if (Data.Tables["REST"].Columns.Contains("DEP_LINK"))
                    {
                        depLink = Convert.ToInt32(dRow["DEP_LINK"]);
                    }
                    // Param[2] holds the names and Param[3] the values, matched by position, with
                    // 23 entries each. Adding a parameter means appending to both in the same
                    // place.
                    func.Param[2].Value =
                        "@iLINK,@dDATE,@iACCOUNT,@iKBK,@iEKR,@iDEP,@iSUB,@iEMP,@iNOMEN,@iINV,@iKAU,@iDEP_ACC,@iTMC,@iSGU,@dINDATE,@iAP1,@iAP2,@iAP3,@nD_SUMMA,@nD_QTY,@nK_SUMMA,@nK_QTY,@iDEP_LINK";
                    func.Param[3].ObjectValue = new[]
                                                    {
                                                        dRow["LINK"],
                                                        dRow["DATE"],
                                                        dRow["ACCOUNT"],
                                                        dRow["KBK"],
                                                        dRow["EKR"],
                                                        dRow["DEP"],
                                                        dRow["SUB"],
                                                        dRow["EMP"],
                                                        dRow["NOMEN"],
                                                        dRow["INV"],
                                                        dRow["KAU"],
                                                        dRow["DEP_ACC"],
                                                        dRow["TMC"],
                                                        dRow["SGU"],
                                                        dRow["INDATE"],
                                                        dRow["AP1"],
                                                        dRow["AP2"],
                                                        dRow["AP3"],
                                                        dRow["D_SUMMA"],
                                                        d_qty,
                                                        dRow["K_SUMMA"],
                                                        k_qty,
                                                        depLink
                                                    };
                    // Param[4] is the LINK parameter, set to "0" here.
                    func.Param[4].Value = "0";

                    
                    // The arguments carry the edit schema and the state that caused the call.
                    var args = new DictionaryArguments
                                   {
                                       ControlSchema = m_schemaEdit,
                                       ControlStateInfo = new ControlStateInfo { State = controlState }
                                   };

                    grid.NeedDictionaryCall = false;

                    DictionaryCallEventHandler(null, args);
                }
            }
            // Returns true for every call that passed the gate and the cell checks and was not
            // rejected in FIRST_REST, including unknown object codes that did nothing.
            return true;
        }

        #endregion

        #endregion

        #region Events handlers

        #region Dispose

        /// <summary>
        /// Detaches grid, toolbar, table and button handlers that this form attached. The REST
        /// table is only touched when a model exists, since Data reads it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnsubscribeGrid();

                if (m_toolbar != null)
                {
                    // Only the handler added in Configure is removed; the toolbar itself is reset
                    // from docking within the form.
                    m_toolbar.ToolClick -= toolbarLeft_ToolClick;
                    m_toolbar.ResetDockWithinContainer();
                }

                if (m_toolbarLeft != null)
                {
                    m_toolbarLeft.ResetDockWithinContainer();
                }

                if (Model != null)
                {
                    UnsubscribeFromDataChanging(this.Data.Tables["REST"]);
                }

                // This is the same condition under which Configure attached the button handlers.
                if (this.IsReadOnly)
                {
                    this.ubOK.Click -= ubOK_Click;
                    this.ubCancel.Click -= ubCancel_Click;
                }
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #endregion 
 
        #region IView implementation
        /// <summary>
        /// The form always reports that nothing is unsaved, regardless of edits.
        /// </summary>
        public override bool NotSaved
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// The template list saves its profile, fully reconfigures the grid and reloads the
        /// profile. Other modes save the grid profile, rebind REST, rebuild columns and reload
        /// column settings. Both then refresh the base view and resubscribe to REST.
        /// </summary>
        public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (ObjectCode == "DOCUMENTS_TEMPLATE_REST")
            {
                // The profile is saved first so that the user's layout survives the rebinding.
                SaveProfile();
                GridDblConfigure();
                LoadProfile();
            }
            else
            {
                ksGrid2Left.SaveProfile();

                ksGrid2Left.BeginUpdate();

                try
                {
                    // A new BindingSource binds whatever table REST currently is.
                    ksGrid2Left.UltraGrid.DataSource = new BindingSource { DataSource = Data.Tables["REST"] };
                    // ColumnVisible may unbind the grid when there is no data; the column settings
                    // load afterwards.
                    ColumnVisible();

                    ksGrid2Left.LoadProfile(GridSettingsMask.Column);
                }
                finally
                {
                    ksGrid2Left.EndUpdate();
                }
            }
            await base.RefreshViewAsync(viewState, cancellationToken);

            // The subscription is made after the base refresh, on the REST table of the current
            // data.
            this.SubscribeToDataChanging(this.Data.Tables["REST"]);
        }

        /// <summary>
        /// Stores the state first, because IsReadOnly and Configure depend on it, then configures,
        /// applies picker settings and finally calls the base Draw.
        /// </summary>
        public override void Draw(IViewState viewState)
        {
            this.m_viewState = viewState;
            
            if(this.m_viewState is MacrosViewState)
            {
                // Only a macro view state supplies the dictionary arguments that carry the row
                // filter and later the selected records.
                this.m_dictionaryArguments = ((MacrosViewState)this.m_viewState).DictionaryArguments;
            }

            // Configure hides the picker panel; the next step shows it again in picker mode.
            this.Configure();

            // Эмулируем метод Configure() из Schema, т.к. у нас собственная компановка
            // контрола панели управления

            this.panelSelectable.Visible = this.IsReadOnly;

            // Picker mode hides both toolbars and makes every IKS control read-only.
            if (this.IsReadOnly)
            {
                // в режиме только чтения прячем панель управления
                this.Toolbar.Visible = false;
                this.ToolbarLeft.Visible = false;

                // выключаем редактируемость
                foreach (var ctrl in ControlUtils.FindControls(this, c => (c is IKSControl), true, true).Cast<IKSControl>())
                {
                    // The search is recursive, so controls nested in panels, the grid among them,
                    // are included.
                    ctrl.ReadOnly = true;

                    var textBox = ctrl as KSTextBox2;
                    if (textBox != null)
                    {
                        // Text boxes also lose their buttons.
                        textBox.DisableControlButtons(true);
                    }

                    var kGrid = ctrl as KSGrid2;

                    if (kGrid != null)
                    {
                        // Grids are set read-only without the read-only hover effect.
                        kGrid.UltraGrid.SetColumnProperties(allowEdit: false, readOnly: true, hoverReadOnly: false);
                    }
                }
            }

            base.Draw(viewState);
        }
        #endregion

        #region GetControlSchema

        /// <summary>
        /// Builds a copy of the select schema for one cell. It returns null for cells that cannot
        /// select, and an unmodified copy for modes other than FIRST_REST.
        /// </summary>
        private ControlSchema2 GetControlSchema(UltraGridCell cell)
        {
            // Cloning keeps m_schemaSelect as an untouched template across calls.
            var result = (ControlSchema2)m_schemaSelect.Clone();

            if (cell == null || !cell.Row.IsDataRow || cell.Activation == Activation.NoEdit)
            {
                return null;
            }

            // Обработка dictionary выбора для реестра остатков и структуры остатков
            if (ObjectCode == "FIRST_REST")
            {
                // Если не код и не наименование
                if (!(cell.Column.Key.ToUpper().Contains("CODE") || cell.Column.Key.ToUpper().Contains("NAME")))
                {
                    return null;
                }

                // AP_CODE аналитики
                var apCode = StringHelper.SubString(cell.Column.Key, 5)
                                         .ToUpper();

                // Найдем аналитику 
                var analitTitle = Data.Tables["ANALIT_TITLE"]
                                      .AsEnumerable()
                                      .FirstOrDefault(r => r["AP_CODE"].ToString().ToUpper() == apCode);

                var objectCode = string.Empty;
                if (analitTitle != null)
                {
                    // This path uses E_OBJ_CODE, unlike DictionarySelect.
                    objectCode = analitTitle["E_OBJ_CODE"].ToString();

                    int depLink;
                    int.TryParse(cell.Row.GetCellValue("DEP_LINK").ToString(), out depLink);


                    // The same first-non-zero rule for the department as in DictionarySelect.
                    m_depLink = m_depLink == 0 ? depLink : m_depLink;
                }

                if (objectCode == string.Empty)
                {
                    return null;
                }

                // Поля объекта-аналитики
                var dictFields = string.Format("{0},CODE_{1},NAME_{2}", apCode, apCode, apCode);

                // Сбор схемы контрола
                var func = result.ControlDictionaryMethod.Items[0];
                func.Name = "getDictSV";
                // The chained assignment sets both the schema's DictionaryCode and DictObject to
                // the object code.
                result.DictionaryCode = func.Param[0].Value = objectCode;
                // The dictionary fields come from the shared helper; the document fields are the
                // list built above.
                func.Param[1].Value = SmetaOperationViewUI.GetDictFields(apCode, this);
                func.Param[2].Value = dictFields;
                // Param[4] is ParamNames and Param[5] ParamValues, which is cleared both as text
                // and as an object.
                func.Param[4].Value = "@cWhere";
                func.Param[5].Value = string.Empty;
                func.Param[5].ObjectValue = null;

                result.TableName = "REST";
                // For FIRST_REST and EKR this gives FIRST_REST_EKR; the key column is EKR and the
                // shown column CODE_EKR.
                result.ObjectCode = ObjectCode + "_" + apCode;
                result.KeyColumnName = apCode;
                result.ColumnName = "CODE_" + apCode;
                result.AspType = "";
                result.Type = ControlType.Grid;
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Remembers where the search form was so that it can reopen there, detaches this handler,
        /// and drops the reference.
        /// </summary>
        private void searchForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_locationFormSearch = ((Form)sender).Location;
            m_searchForm.FormClosed -= searchForm_FormClosed;
            m_searchForm = null;
        }

        #region IConvertibleToExcel Members

        /// <summary>
        /// The Excel export steps delegate to GridUtils and do nothing, or return null, when there
        /// is no grid.
        /// </summary>
        public GridState BeforeConvertToExcel()
        {
            return ksGrid2Left == null ? 
                null : 
                GridUtils.BeforeConvertToExcel(ksGrid2Left.UltraGrid);
        }

        public void ConvertToExcel(GridState state, string path, string title)
        {
            if (ksGrid2Left == null) { return; }

            // The sheet title comes from the identifier.
            GridUtils.ConvertToExcel(ksGrid2Left.UltraGrid, state, this.Identifier.Title, path);
        }

        public void AfterConvertToExcel(GridState state)
        {
            if (ksGrid2Left == null) return;

            GridUtils.AfterConvertToExcel(ksGrid2Left.UltraGrid, state);
        }

        /// <summary>
        /// The grid's rows come back as string arrays, and the dataset built alongside is wrapped
        /// for the caller.
        /// </summary>
        public List<string[]> GetProperty(out ConvertibleToExcelObject cteo, bool visibleColumnsOnly = false)
        {
            cteo = null;
            if (ksGrid2Left == null)
            {
                return null;
            }

            DataSet dataSet;
            var result = GridUtils.GetProperty(ksGrid2Left.UltraGrid, out dataSet, false);
            cteo = new ConvertibleToExcelObject(dataSet);
            return result;
        }
        #endregion
        #region IActiveDataTable Members

        /// <summary>
        /// Возвращает таблицу, с которой работает этот документ.
        /// </summary>
        /// <returns></returns>
        public DataTable GetActiveTable()
        {
            // REST is the single table that other components treat as this document's data.
            return Data.Tables["REST"];
        }
        #endregion

        #region Переопределяем конфигурационные методы
        /// <summary>
        /// The base profile is loaded first, then the grid's column settings.
        /// </summary>
        protected override void LoadProfile()
        {
            base.LoadProfile();

            // Грузим настройки грида, чтобы чтение отчета в планшете и в десктопе совпадало
           ksGrid2Left.LoadProfile(GridSettingsMask.Column);
        }

        protected override void SaveProfile()
        {
            base.SaveProfile();

            // An unbound grid, for example after ColumnVisible found no data, is not saved, so the
            // stored profile is kept.
            if (ksGrid2Left.UltraGrid.DataSource != null)
            {
                ksGrid2Left.SaveProfile();
            }
        }
        #endregion Переопределяем конфигурационные методы

       #region <<< Обработка контекстных и иных команд (/UI/Menu) >>>

        /// <summary>
        /// Вызывается при закрытии формы. 
        /// </summary>
        protected override async Task OnFormViewClosingAsync(FormClosingEventArgs e)
        {
            // On closing the template list, unless CloseAnyway is set, the current column layout
            // is written to VISUAL_SCHEMA and the close is cancelled.
            if (this.Identifier.ObjectCode == "DOCUMENTS_TEMPLATE_REST" && !this.CloseAnyway)
            {
                var dtVisual = this.Data.Tables["VISUAL_SCHEMA"];

                if (dtVisual != null &&
                    ksGrid2Left.UltraGrid.DataSource != null)
                {
                    // The close is cancelled and DialogResult cleared, so the form stays open
                    // after SaveVisualSchema is raised.
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;

                    // The table is rebuilt from scratch: every column except CHECKED, ordered by
                    // visible position.
                    dtVisual.Clear();
                    foreach (var column in ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].
                        Columns.OfType<UltraGridColumn>().Where(c => !c.Key.Equals("CHECKED", StringComparison.OrdinalIgnoreCase)).OrderBy(c => c.Header.VisiblePosition))
                    {
                        var newRow = dtVisual.NewRow();
                        newRow["LINK_UP"] = this.Identifier.Link;
                        newRow["CODE"] = column.Key;
                        newRow["ORDERS"] = column.Header.VisiblePosition;
                        // Each row stores the column key, its position and its visibility under
                        // the current document link, matching what ColumnVisible reads back.
                        newRow["VISIBLE"] = !column.Hidden;

                        dtVisual.Rows.Add(newRow);
                    }

                    // The rows are marked unchanged before SaveVisualSchema is raised.
                    dtVisual.AcceptChanges();

                    ViewEventUtils.Fire(SaveVisualSchema, this, null);
                
                    return;
                }
            }

          
            // идем дальше
            await base.OnFormViewClosingAsync(e);
            
            // A close cancelled by the base handler also clears DialogResult, so a later close
            // starts without OK.
            if (e.Cancel)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            #region Устанавливаем параметры для выбранности строк

            if (this.IsReadOnly)
            {
                // In picker mode, any result other than OK sets CancelNextPlugins and leaves
                // SelectedRecords null; OK returns the active row.
                this.m_dictionaryArguments.CancelNextPlugins = this.DialogResult != DialogResult.OK;
                this.m_dictionaryArguments.SelectedRecords = this.m_dictionaryArguments.CancelNextPlugins ? null : this.GetSelectedRecords();
            }
            #endregion
        }

        /// <summary>
        /// Returns at most one record, built from the active data row; without one the list is
        /// empty.
        /// </summary>
        private List<Dictionary<string, object>> GetSelectedRecords()
        {
            var result = new List<Dictionary<string, object>>();

            var row = this.ksGrid2Left.UltraGrid.ActiveRow;

            // только на строчке данных
            if (row != null && row.IsDataRow)
            {
                var dataRow = GridUtils.GetDataRow(row);

                var columns = this.ksGrid2Left.UltraGrid.DisplayLayout.Bands[0].Columns;

                // Keys ignore case, so a later Add of S_ACTIVE or S_PASSIVE throws if REST already
                // has a column with that name.
                var selectedRow = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);

                // заполняем строчку значениями
                foreach (DataColumn dataColumn in dataRow.Table.Columns)
                {
                    // Every column of REST is looked up in the grid's band; the indexer needs a
                    // grid column for each.
                    var uultraCol = columns[dataColumn.ColumnName];

                    // A column is left out only when it is excluded from the column chooser and is
                    // itself a code_ or name_ column, or its code_ companion is also excluded. For
                    // example, EKR is dropped when both EKR and CODE_EKR are excluded, and kept
                    // when CODE_EKR is not.
                    if (!(uultraCol.ExcludeFromColumnChooser == ExcludeFromColumnChooser.True &&
                        (((dataColumn.ColumnName.ToLower().StartsWith("code_") || dataColumn.ColumnName.ToLower().StartsWith("name_")) && uultraCol.ExcludeFromColumnChooser == ExcludeFromColumnChooser.True) ||
                        (columns.Exists("code_" + dataColumn.ColumnName) && columns["code_" + dataColumn.ColumnName].ExcludeFromColumnChooser == ExcludeFromColumnChooser.True))))
                    {
                        selectedRow.Add(dataColumn.ColumnName, dataRow[dataColumn]);
                    }
                }

                var pref = Data.Tables["ACCOUNT_INFO"].Rows[0];

                // The account flags are added to the record so the receiver knows which sum sides
                // apply.
                selectedRow.Add("S_ACTIVE", pref["S_ACTIVE"]);
                selectedRow.Add("S_PASSIVE", pref["S_PASSIVE"]);

                result.Add(selectedRow);
            }

            return result;
        }
        #endregion <<< Обработка контекстных и иных команд (/UI/Menu) >>>
    }
}
