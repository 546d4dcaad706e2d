/*
 * Provides the edit window for one news item held in a DataSet from the model's relational
 * outcome, with the tables tabNews (one row), tabNewsFile, tabNewsUser and tabNewsSchedule. Draw
 * runs Configure once to build the toolbars, bind the grids, load the HTML editor and wire the
 * property editors. RefreshViewAsync runs ConfigureRefresh to push reloaded data back into the
 * same controls. Edits are written straight into DataRows, through NewsEditProperties, or through
 * the model's file methods, and each edit calls SetEditState(true). SaveChanges copies the editor
 * HTML into the NEWS column and calls the base save only when the DataSet has changes. The
 * m_lockChange flag stops editor handlers from writing back while controls are being refilled.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Allabex.ApplicationUpdateEx.WinViews.Utils;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers.News;
using Allabex.Smeta.DomainObjects.SaveResults;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Allabex.Core.Data;
using Allabex.Core.WinViews.Controls;
using Allabex.Mapi;
using Allabex.Smeta.DomainControllers.Models.News;
using Allabex.Smeta.Utils;
using Allabex.Smeta.Views.UI.News;
using Allabex.Smeta.WinViews.Abstract;
using Allabex.Smeta.WinViews.Controls;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Utilities;

namespace Allabex.Smeta.WinViews.UI.News
{
    /// <inheritdoc cref="INewsEditView" />
    public class NewsEditViewUI : BaseSmetaViewUI, INewsEditView
    {
        #region const

        /// <summary>
        /// Размер файла 10 Мбайт.
        /// </summary>
        private const long SIZE_10_M = 10485760;

        #endregion

        #region Визуальные схемы сеток

        /// <summary>
        /// Словарь соответствий между именами колонок и их кратким именованием для сетки "Пользователи".
        /// </summary>
        private readonly Dictionary<string, string> m_gridUsersVisualSchema = new Dictionary<string, string>
        {
            ["CHECKED"] = string.Empty,
            ["TYPE_NAME"] = "Тип",
            ["USER_NAME"] = "Пользователь",
            ["FIO"] = "ФИО",
            ["NOTE"] = "Примечание"
        };

        /// <summary>
        /// Словарь соответствий между именами колонок и их кратким именованием для сетки "Файлы".
        /// </summary>
        private readonly Dictionary<string, string> m_gridFilesVisualSchema = new Dictionary<string, string>
        {
            ["CHECKED"] = string.Empty,
            ["NAME"] = "Имя",
            ["COMMENT"] = "Комментарий",
            ["SIZE_TEXT"] = "Размер"
        };

        /// <summary>
        /// Словарь соответствий между именами колонок и их кратким именованием для сетки "Расписание".
        /// </summary>
        private readonly Dictionary<string, string> m_gridScheduleVisualSchema = new Dictionary<string, string>
            {
                {"CHECKED", string.Empty},
                {"IS_INCLUDE","Включено"},
                {"DESCRIPTION", "Описание"}
            };

        #endregion

        #region Поля

        /// <summary>
        /// Блокировка события изменения в окне.
        /// </summary>
        private bool m_lockChange;

        /// <summary>
        /// Тулбар Сохранить, Рефреш, Выход.
        /// </summary>
        private UltraToolbarsManager m_toolbarsManager;

        /// <summary>
        /// Тулбар для сетки "Пользователи".
        /// </summary>
        private UltraToolbarsManager m_gridUsersToolbarsManager;

        /// <summary>
        /// Тулбар для списка прикреплённых файлов.
        /// </summary>
        private UltraToolbarsManager m_filesToolbarsManager;

        /// <summary>
        /// Backing field for HtmlEditorMain, which creates the editor on first use; Configure adds
        /// it to TabPageMain.
        /// </summary>
        private HTMLEditor m_htmlEditorMain;

        /// <summary>
        /// Подсказки к контролам.
        /// </summary>
        private readonly Dictionary<Control, string> m_toolTips = new Dictionary<Control, string>();

        #endregion

        #region Управляемые ресурсы

        /// <summary>
        /// Holds designer components; DockManagerMain is created with this container, and Dispose
        /// disposes it.
        /// </summary>
        private IContainer components;

        #endregion

        #region Элементы управления

        /// <summary>
        /// Designer-created controls; InitializeComponent builds and places them, and the code
        /// below only fills, binds and reads them.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl TabControlMain;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabPageMain;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabPageUsers;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl TabPageSheduler;
        private Infragistics.Win.UltraWinDock.UltraDockManager DockManagerMain;
        private Infragistics.Win.UltraWinDock.AutoHideControl _NewsEditViewUIAutoHideControl;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewsEditViewUIUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewsEditViewUIUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewsEditViewUIUnpinnedTabAreaRight;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _NewsEditViewUIUnpinnedTabAreaLeft;
        private Allabex.Core.WinViews.Controls.KSPanel PanelFiles;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
        private Allabex.Core.WinViews.Controls.KSPanel MainPropertiesPanel;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        /// <summary>
        /// Shows the inverse of NewsEditProperties.IsDisabled: checked means the news item is not
        /// disabled.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor IsActiveEditor;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel baseLabel1;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseTextEditor NameEditor;
        /// <summary>
        /// Its three list items carry the byte data values 0, 1 and 2, which is why the
        /// ValueChanged handler casts Value to byte.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ClientTypeEditor;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel baseLabel2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor IsOperativeEditor;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor IsImportantEditor;
        /// <summary>
        /// Besides writing IsGlobal, its state hides the recipients tab (TabPageUsers) while it is
        /// checked.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor IsGlobalEditor;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor EndDateEditor;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel baseLabel4;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel baseLabel3;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor BeginDateEditor;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor InfoEditor;
        private Infragistics.Win.Misc.UltraButton ubRemoveTrigger;
        private Infragistics.Win.Misc.UltraButton ubChangeTrigger;
        private Infragistics.Win.Misc.UltraButton ubCreateTrigger;
        private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;
        /// <summary>
        /// Bound to tabNewsSchedule by CreateTriggerList; the create, change and remove buttons
        /// edit that table.
        /// </summary>
        private Allabex.Core.WinViews.KSControls.KSGrid2 ugTriggerList;
        /// <summary>
        /// Bound to tabNewsUser by ConfigureUsersGrid; OnAddUser and OnDeleteUser add and remove
        /// its rows.
        /// </summary>
        private Allabex.Core.WinViews.KSControls.KSGrid2 BaseGridUsers;
        /// <summary>
        /// Wrapped by the FilesGrid property and bound to tabNewsFile in ConfigureFiles and
        /// ConfigureRefresh.
        /// </summary>
        private Allabex.Core.WinViews.KSControls.KSGrid2 BaseGridFiles;

        #endregion

        #region Свойства

        /// <summary>
        /// Модель связанная с представлением.
        /// </summary>
        private new NewsEditModel Model => (NewsEditModel)base.Model;

        /// <summary>
        /// Исходящие данные модели.
        /// </summary>
        private DataSet Data => ((RelationalOutcome)base.Model.Outcome).Data;

        /// <summary>
        /// Менеджер тулбаров.
        /// </summary>
        private UltraToolbarsManager ToolbarsManager
        {
            // On first access, builds the form-level manager with Save, Refresh and Exit tools;
            // later calls return the same instance, and Configure passes it to the base Configure.
            get
            {
                if (m_toolbarsManager == null)
                {
                    m_toolbarsManager = ToolbarUtils.CreateToolbarsManager(this, true, string.Empty);
                    m_toolbarsManager.CreateSaveEntityTool(true);
                    m_toolbarsManager.CreateRefreshTool(true);
                    m_toolbarsManager.CreateExitTool(true);
                }

                return m_toolbarsManager;
            }
        }

        /// <summary>
        /// Менеджер тулбаров для грида "Пользователи".
        /// </summary>
        private UltraToolbarsManager GridUsersToolbarsManager
        {
            // Hosted on TabPageUsers; GridUsersToolbarsManager_ToolClick handles NEW and DELETE,
            // and any other tool key goes to AdditionalToolClick.
            get
            {
                if (m_gridUsersToolbarsManager == null)
                {
                    m_gridUsersToolbarsManager = ToolbarUtils.CreateToolbarsManager(TabPageUsers, true, string.Empty);
                    m_gridUsersToolbarsManager.CreateNewEntityTool(true);
                    m_gridUsersToolbarsManager.CreateDeleteEntityTool(true);
                    m_gridUsersToolbarsManager.CreateGridCheckedTools();
                }

                return m_gridUsersToolbarsManager;
            }
        }

        /// <summary>
        /// Менеджер тулбаров для списка файлов.
        /// </summary>
        private UltraToolbarsManager FilesToolbarsManger
        {
            // Hosted on PanelFiles; the ADD key created here must match the ADD case in
            // FilesToolbarsManger_ToolClick, which also handles EDIT and DELETE.
            get
            {
                if (m_filesToolbarsManager == null)
                {
                    m_filesToolbarsManager = ToolbarUtils.CreateToolbarsManager(PanelFiles, true, string.Empty);
                    m_filesToolbarsManager.CreateButtonTool("ADD", "Добавить", "add", true, false);
                    m_filesToolbarsManager.CreateEditEntityTool(true);
                    m_filesToolbarsManager.CreateDeleteEntityTool(true);
                }

                return m_filesToolbarsManager;
            }
        }

        /// <summary>
        /// Because this property creates the editor on demand, it never returns null, but its
        /// Browser document can still be null until the editor has loaded content.
        /// </summary>
        private HTMLEditor HtmlEditorMain => m_htmlEditorMain ?? (m_htmlEditorMain = new HTMLEditor() { Dock = DockStyle.Fill });

        /// <summary>
        /// Сетка файлов.
        /// </summary>
        private UltraGrid FilesGrid => BaseGridFiles.UltraGrid;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public NewsEditViewUI()
        {
            // Must run before anything else so the designer fields exist when Draw later calls
            // Configure.
            InitializeComponent();
            Icon = Core.WinViews.Utils.GdiImageUtils.ToIcon(ResourceProvider.LoadImage("document"));
        }

        #endregion

        #region Функции

        /// <summary>
        /// Binds the schedule grid to tabNewsSchedule, adds the check column, applies the captions
        /// from m_gridScheduleVisualSchema and makes IS_INCLUDE editable with a single click;
        /// Configure is its only caller.
        /// </summary>
        private void CreateTriggerList()
        {
            UltraGrid visTriggerListGrid = this.ugTriggerList.UltraGrid;

            // BeginUpdate and EndUpdate suspend grid painting while the data source is swapped.
            visTriggerListGrid.BeginUpdate();
            visTriggerListGrid.DataSource = Data.Tables["tabNewsSchedule"];
            visTriggerListGrid.EndUpdate();

            // The check column and captions are applied after binding, so the band already holds
            // the table's columns that the schema keys refer to.
            visTriggerListGrid.AddCheckedColumn();
            visTriggerListGrid.ApplyVisualSchema(m_gridScheduleVisualSchema);

            var layout = visTriggerListGrid.DisplayLayout;
            layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            var band = layout.Bands[0];
            // Lets the user toggle IS_INCLUDE in place on one click instead of opening the
            // schedule dialog.
            band.Columns["IS_INCLUDE"].CellClickAction = CellClickAction.Edit;
            band.Columns["IS_INCLUDE"].CellActivation = Activation.AllowEdit;
        }

        #region События

        /// <summary>
        /// Sets column fitting once the form loads; whichever of this and ConfigureUsersGrid runs
        /// last decides the users grid's AutoFitStyle.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            FilesGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            BaseGridUsers.UltraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }
        #endregion

        #region Общие

        /// <summary>
        /// Performs the first full setup, called from Draw before base.Draw. It reads
        /// tabNews.Rows[0], so the table must hold at least one row. It has three cases: new (the
        /// designer title stays and the form is marked edited), copy (the name is prefixed and the
        /// form is marked edited), and existing (the title only).
        /// </summary>
        private void Configure()
        {
            Configure(ToolbarsManager);

            var tabNews = Data.Tables["tabNews"].Rows[0];
            var outcomeIdentifier = (NewsEditIdentifier)Model.OutcomeIdentifier;

            // A new item is marked as edited straight away so that it can be saved without further
            // changes.
            if (outcomeIdentifier.IsNewOutcome)
            {
                SetEditState(true);
            }
            else if(outcomeIdentifier.CopyOutcome)
            {
                // Writes the prefix into the row itself, so the copy is saved under the new name;
                // for example, NAME "Итоги" becomes "копия Итоги", and the title becomes "Новость
                // копия Итоги".
                tabNews["NAME"] = $"копия {tabNews["NAME"]}";
                Text = $@"Новость {tabNews["NAME"]}";
                SetEditState(true);
            }
            else
            {
                Text = $@"Новость {tabNews["NAME"]}";
            }

            //Инициализация вкладок
            TabUtils.Configure(TabControlMain);
            // Tabs and dock panes get their shared styling before their contents are configured.
            DockManagerUtils.Configure(DockManagerMain);

            //Вкладка прикреплённых файлов
            ConfigureFiles();

            //Вкладка пользователей
            GridUsersToolbarsManager.ToolClick += GridUsersToolbarsManager_ToolClick;
            // Binds tabNewsUser; the ToolClick handler above is attached once, here, and removed
            // in Dispose.
            ConfigureUsersGrid();

            //Вкладка сообщения
            HtmlEditorMain.Configure((string)tabNews["NEWS"]);
            // Subscribed only after the stored HTML has been loaded, so the initial load is not
            // wired to SetEditState.
            HtmlEditorMain.DataChanged += HtmlEditorMain_DataChanged;

            //Свойства
            var properties = new NewsEditProperties(tabNews, SetEditState);
            // NewsEditProperties wraps the tabNews row and receives SetEditState as its callback;
            // SetMainProperties fills the editors and then attaches write-back handlers.
            SetMainProperties(properties);

            ConfigureToolTips();
            // The lazily created HTML editor becomes visible only once it is added here, docked to
            // fill the message tab.
            TabPageMain.Controls.Add(HtmlEditorMain);

            // скрываем вкладку для пользователей если задано глобальное значение
            TabPageUsers.Tab.Visible = !IsGlobalEditor.Checked;
            
            // The schedule grid is configured last and only here; ConfigureRefresh does not rebind
            // it.
            CreateTriggerList();
        }

        /// <summary>
        /// Registers the tooltip texts and MouseEnter handlers for three check editors.
        /// Dictionary.Add throws on a duplicate key, so this runs once per form, from Configure.
        /// </summary>
        private void ConfigureToolTips()
        {
           m_toolTips.Add(IsGlobalEditor, "Новость показывается всем пользователям");
           m_toolTips.Add(IsImportantEditor, "Новость показывается всегда");
           m_toolTips.Add(IsOperativeEditor, "Новость будет показываться через заданное время при работе в клиенте, иначе только при старте клиента");


           // All three editors share one handler, which looks up the text by sender.
           IsGlobalEditor.MouseEnter += Editor_MouseEnter;
           IsImportantEditor.MouseEnter += Editor_MouseEnter;
           IsOperativeEditor.MouseEnter += Editor_MouseEnter;
        }

        /// <summary>
        /// Shows the registered text for the control under the mouse; a sender that is not a
        /// Control, or is not in m_toolTips, is ignored.
        /// </summary>
        private void Editor_MouseEnter(object sender, EventArgs e)
        {
           var editor = sender as Control;

            if (editor != null && m_toolTips.ContainsKey(editor))
            {
                // Zero delays and no fading or animation make the tip appear at once on hover.
                var toolTip = new ToolTip { InitialDelay = 0, ReshowDelay = 0, UseFading = false, UseAnimation = false, AutomaticDelay = 0 };
                toolTip.RemoveAll();
                toolTip.SetToolTip(editor, m_toolTips[editor]);
            }

        }

        /// <summary>
        /// Fills each editor from the properties object first and attaches its change handler
        /// second, so the initial fill does not write back. Handlers write only while m_lockChange
        /// is false. Called from both Configure and ConfigureRefresh; every call adds a further
        /// handler to each editor's event.
        /// </summary>
        private void SetMainProperties(NewsEditProperties properties)
        {
            //Активность
            IsActiveEditor.CheckedValue = !properties.IsDisabled;
            // Stores the inverse of the check state: unchecking sets IsDisabled to true.
            IsActiveEditor.CheckedChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.IsDisabled = !IsActiveEditor.Checked;
                }
            };

            //Глобальность
            IsGlobalEditor.CheckedValue = properties.IsGlobal;
            // The tab visibility update sits outside the m_lockChange check, so refills during a
            // refresh still keep the recipients tab in step with the box.
            IsGlobalEditor.CheckedChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.IsGlobal = IsGlobalEditor.Checked;
                }
                TabPageUsers.Tab.Visible = !IsGlobalEditor.Checked;
            };

            //Важность
            IsImportantEditor.CheckedValue = properties.IsImportant;
            IsImportantEditor.CheckedChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.IsImportant = IsImportantEditor.Checked;
                }
            };

            //Пост-важность
            IsOperativeEditor.CheckedValue = properties.IsOperative;
            IsOperativeEditor.CheckedChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.IsOperative = IsOperativeEditor.Checked;
                }
            };

            //Имя
            NameEditor.Text = properties.Name;
            // Stores the trimmed text, so "  Итоги " is saved as "Итоги".
            NameEditor.InnerControl.TextChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.Name = NameEditor.Text.Trim();
                }
            };

            //Тип клиента
            ClientTypeEditor.Value = properties.ClientType;
            // Converts the selected item's byte data value (0, 1 or 2) back to the byte
            // ClientType.
            ClientTypeEditor.ValueChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.ClientType = (byte)ClientTypeEditor.Value;
                }
            };

            //Начальная дата
            BeginDateEditor.Value = properties.BeginDate;
            // Takes the editor's DateTime, which includes the time part allowed by the "{date}
            // {time}" input mask.
            BeginDateEditor.ValueChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.BeginDate = BeginDateEditor.DateTime;
                }
            };

            //Конечная дата
            EndDateEditor.Value = properties.EndDate;
            EndDateEditor.ValueChanged += (s, e) =>
            {
                if (!m_lockChange)
                {
                    properties.EndDate = EndDateEditor.DateTime;
                }
            };

            //Информация
            InfoEditor.Text =
                $"Создал: {properties.Author}\r\nДата создания: {properties.CreateDate}\r\nИзменил: {properties.ModifyAuthor}\r\nДата изменения: {properties.ModifyDate}";
        }
        /// <summary>
        /// Any change to the message HTML marks the view as edited, enabling save.
        /// </summary>
        private void HtmlEditorMain_DataChanged(object sender, EventArgs e)
        {
            SetEditState(true);
        }

        #region Файлы

        /// <summary>
        /// Sets up the attached-files pane: toolbar, binding to tabNewsFile, the check column, the
        /// captions from m_gridFilesVisualSchema, and click-to-edit for NAME and COMMENT with their
        /// text selected. SIZE_TEXT keeps the grid's default activation.
        /// </summary>
        private void ConfigureFiles()
        {
            ToolbarUtils.Configure(FilesToolbarsManger, Text, false);
            FilesToolbarsManger.ToolClick += FilesToolbarsManger_ToolClick;

            var filesTable = Data.Tables["tabNewsFile"];
            FilesGrid.BeginUpdate();
            FilesGrid.DataSource = filesTable;
            FilesGrid.EndUpdate();

            FilesGrid.AddCheckedColumn();
            FilesGrid.ApplyVisualSchema(m_gridFilesVisualSchema);
            // Enter-key handling is in FilesGrid_KeyDown.
            FilesGrid.KeyDown += FilesGrid_KeyDown;

            //Конфигурация вида грида
            var layout = FilesGrid.DisplayLayout;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            var band = layout.Bands[0];
            band.Columns["NAME"].CellActivation = Activation.AllowEdit;
            band.Columns["NAME"].CellClickAction = CellClickAction.EditAndSelectText;

            band.Columns["COMMENT"].CellActivation = Activation.AllowEdit;
            band.Columns["COMMENT"].CellClickAction = CellClickAction.EditAndSelectText;

            // Called after the layout settings above are applied.
            FilesGrid.Configure2();
        }

        /// <summary>
        /// Enter on a files-grid cell commits the row and toggles edit mode: a cell in edit mode
        /// leaves it, any other cell enters it. Enter on SIZE_TEXT, or with no active cell, does
        /// nothing.
        /// </summary>
        private void FilesGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Return))
            {
                if (FilesGrid.ActiveCell != null)
                {
                    var cell = FilesGrid.ActiveCell;

                    //Колонка "размер файла" не редактируется
                    if (cell.Column.Key.Equals("SIZE_TEXT"))
                    {
                        return;
                    }

                    // Commits pending cell edits to the underlying DataRow before the mode switch,
                    // so the value reaches tabNewsFile.
                    cell.Row.Update();
                    FilesGrid.PerformAction(cell.IsInEditMode ? UltraGridAction.ExitEditMode : UltraGridAction.EnterEditMode);
                }
            }
        }

        /// <summary>
        /// Routes the files toolbar keys ADD, EDIT and DELETE; any other key is ignored.
        /// </summary>
        private void FilesToolbarsManger_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "ADD":
                    OnNewFile();
                    break;
                case "EDIT":
                    OnEditFile();
                    break;
                case "DELETE":
                    OnDeleteFile();
                    break;
            }
        }

        /// <summary>
        /// Lets the user choose a file, reads all of its bytes and rejects anything larger than
        /// SIZE_10_M (10 × 1024 × 1024 = 10485760 bytes); a file of exactly 10485760 bytes is
        /// accepted.
        /// </summary>
        private void OnNewFile()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var newFile = File.ReadAllBytes(openFileDialog.FileName);

                    if (newFile.Length > SIZE_10_M)
                    {
                        ChooseBox.Show("Максимальный размер файла 10 Мбайт", "Внимание", ChooseBoxButtons.OK, ChooseIcons.Information);
                        return;
                    }

                    // SafeFileName is the chosen file's name without its folder; the model adds
                    // the file entry, and the form is marked edited after that.
                    Model.AddNewFile(openFileDialog.SafeFileName, newFile);
                    SetEditState(true);
                }
            }
        }

        /// <summary>
        /// Replaces the content and name of the file in the active row, with the same 10 MB limit.
        /// It does nothing without an active row or when that row is not a data row.
        /// </summary>
        private void OnEditFile()
        {
            var row = FilesGrid.ActiveRow;

            if (row != null && row.IsDataRow)
            {
                // LINK_FILE is read before the dialog opens, so it identifies the row that was
                // active when the tool was clicked.
                var linkFile = (int)row.GetCellValue("LINK_FILE");
                using (var openFileDialog = new OpenFileDialog())
                {
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        var newFile = File.ReadAllBytes(openFileDialog.FileName);

                        if (newFile.Length > SIZE_10_M)
                        {
                            ChooseBox.Show("Максимальный размер файла 10 Мбайт", "Внимание", ChooseBoxButtons.OK, ChooseIcons.Information);
                            return;
                        }

                        Model.EditFile(linkFile, openFileDialog.SafeFileName, newFile);
                        SetEditState(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every row whose CHECKED cell is true, not the active row; Delete(false) removes
        /// each row without a confirmation prompt.
        /// </summary>
        private void OnDeleteFile()
        {
            var checkedRows = FilesGrid.GetCheckedRows("CHECKED", true);

            foreach (var row in checkedRows)
            {
                row.Delete(false);
            }

            // Marks the form edited only if at least one row was removed.
            if (checkedRows.Count > 0)
            {
                SetEditState(true);
            }
        }
        #endregion
        #endregion

        #region Общие

        /// <summary>
        /// Refreshes the window title from the saved NAME, then lets the base class handle the save
        /// result.
        /// </summary>
        public override bool OnOutcomeSaved(BaseSmetaSaveResult saveResult)
        {
            var tabl = Data.Tables["tabNews"].Rows[0];

            Text = $@"Новость {tabl["NAME"]}";

            return base.OnOutcomeSaved(saveResult);
        }

        /// <summary>
        /// Copies the editor HTML into NEWS only when it differs from the stored text ignoring
        /// case. For example, "&lt;P&gt;Hi" and "&lt;p&gt;Hi" count as equal and leave the row
        /// untouched. The base save runs only when GetChanges returns a non-null DataSet, meaning
        /// some row was added, edited or deleted.
        /// </summary>
        public override void SaveChanges()
        {
            var current = Data.Tables["tabNews"].Rows[0];
            var news = (string)current["NEWS"];

            var currentHtml = HtmlEditorMain.Html;

            if (!currentHtml.Equals(news, StringComparison.InvariantCultureIgnoreCase))
            {
                current["NEWS"] = currentHtml;
            }

            if (Data.GetChanges() != null)
            {
                base.SaveChanges();
            }
        }

        /// <summary>
        /// Configure must run before base.Draw so the controls are bound when the base draws the
        /// view.
        /// </summary>
        public override void Draw(IViewState viewState)
        {
            Configure();
            base.Draw(viewState);
        }

        /// <summary>
        /// Controls are refilled from the reloaded data before the base refresh runs.
        /// </summary>
        public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = new CancellationToken())
        {
            ConfigureRefresh();
            await base.RefreshViewAsync(viewState, cancellationToken);
        }

        /// <summary>
        /// Pushes reloaded data back into the existing controls. For a new item that is a copy,
        /// NAME gets the prefix "Новость копия " and the title is left unchanged; for a new,
        /// non-copy item the title becomes "Новая новость". Both new cases are marked edited, and
        /// an existing item only gets its title set.
        /// </summary>
        private void ConfigureRefresh()
        {
            DataRow tabNews = Data.Tables["tabNews"].Rows[0];
            var outcomeIdentifier = (NewsEditIdentifier)Model.OutcomeIdentifier;

            // если добавляеться новый документ
            if (outcomeIdentifier.IsNewOutcome)
            {
                // добавляем в название слово "копия"
                if (outcomeIdentifier.CopyOutcome)
                {
                    tabNews["NAME"] = $"Новость копия {tabNews["NAME"]}";
                }
                // создаем пустой документ
                else
                {
                    Text = $"Новая новость";     
                }

                SetEditState(true);
            }
            else
            {
                Text = $@"Новость {tabNews["NAME"]}";
            }

            // The lock covers the editor refill: handlers attached by earlier SetMainProperties
            // calls still fire on these value changes, and the flag keeps them from writing into
            // the properties objects.
            m_lockChange = true;
            var properties = new NewsEditProperties(tabNews, SetEditState);
            SetMainProperties(properties);
            m_lockChange = false;

            // Before the browser has a document, Configure loads the HTML; afterwards, the body's
            // InnerHtml is replaced in place.
            if (HtmlEditorMain.Browser.Document == null)
            {
                HtmlEditorMain.Configure((string)tabNews["NEWS"]);
            }
            else
            {
                if (HtmlEditorMain!=null && HtmlEditorMain.Browser!=null && HtmlEditorMain.Browser.Document != null && HtmlEditorMain.Browser.Document.Body != null)
                    HtmlEditorMain.Browser.Document.Body.InnerHtml = (string) tabNews["NEWS"];
            }

            // Rebinds the recipients and files grids to the reloaded tables; the schedule grid
            // keeps its binding from CreateTriggerList.
            ConfigureUsersGrid();

            var filesTable = Data.Tables["tabNewsFile"];
            FilesGrid.BeginUpdate();
            FilesGrid.DataSource = filesTable;
            FilesGrid.EndUpdate();
        }
        #endregion

        #region Пользователи

        /// <summary>
        /// Конфигурация грида связанного с пользователями.
        /// </summary>
        private void ConfigureUsersGrid()
        {
            // Binds tabNewsUser, adds the check column, applies the captions from
            // m_gridUsersVisualSchema and fits the last column to the width; called from Configure
            // and ConfigureRefresh.
            var ultraGrid = BaseGridUsers.UltraGrid;

            ultraGrid.BeginUpdate();
            ultraGrid.DataSource = Data.Tables["tabNewsUser"];
            ultraGrid.EndUpdate();

            ultraGrid.AddCheckedColumn();
            ultraGrid.ApplyVisualSchema(m_gridUsersVisualSchema);
            ultraGrid.Configure2();

            ultraGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
        }

        /// <summary>
        /// NEW and DELETE are handled here; every other key, such as the tools from
        /// CreateGridCheckedTools, goes to AdditionalToolClick with the users grid.
        /// </summary>
        private void GridUsersToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "NEW":
                    OnAddUser();
                    break;
                case "DELETE":
                    OnDeleteUser();
                    break;
                default:
                    AdditionalToolClick(BaseGridUsers.UltraGrid, e.Tool.Key);
                    break;
            }
        }

        /// <summary>
        /// Обработка события добавления нового пользователя.
        /// </summary>
        private void OnAddUser()
        {
            // Opens a selection dialog over Model.UsersTable with its own captions; the listed
            // columns LINK_USER, USER, TYPE and FIO are the ones read from each selected row
            // below.
            using (var formSelect = new FormSelect(Model.UsersTable,
                new Dictionary<string, string>
                {
                    {"CHECKED", string.Empty},
                    {"TYPE_NAME", "Тип"},
                    {"USER", "Пользователь"},
                    {"FIO", "ФИО"},
                    {"POST", "Должность"},
                    {"PHONE", "Телефон"},
                    {"EMAIL", "Email"},
                    {"NOTE", "Примечание"}
                },
               new List<string>
                {
                    "LINK_USER",
                    "USER",
                    "TYPE",
                    "FIO"
                }, true, Model.UsersExistsFilter))
            {
                formSelect.AllowExit = true;
                if (formSelect.ShowDialog() == DialogResult.OK)
                {
                    // Each new recipient row gets the LINK_NEWS of the single tabNews row, linking
                    // it to this news item.
                    var linkNews = Data.Tables["tabNews"].Rows[0]["LINK_NEWS"];
                    var newsUser = Data.Tables["tabNewsUser"];

                    foreach (var row in formSelect.SelectedValues)
                    {
                        // One tabNewsUser row is added per selected user, with USER mapped to
                        // USER_NAME and TYPE to USER_TYPE; choosing three users adds three rows.
                        var newRowNewsUser = newsUser.NewRow();
                        newRowNewsUser["LINK_NEWS"] = linkNews;
                        newRowNewsUser["LINK_USER"] = row["LINK_USER"];
                        newRowNewsUser["USER_NAME"] = row["USER"];
                        newRowNewsUser["FIO"] = row["FIO"];
                        newRowNewsUser["USER_TYPE"] = row["TYPE"];

                        newsUser.Rows.Add(newRowNewsUser);
                    }

                    // Reached on any OK result, so the form is marked edited even if nothing was
                    // selected.
                    SetEditState(true);
                }
            }
        }

        /// <summary>
        /// Обработка события удаления выбранных пользователей.
        /// </summary>
        private void OnDeleteUser()
        {
            // Removes the checked recipient rows without prompting and marks the form edited only
            // when there was at least one.
            var checkedRows = BaseGridUsers.UltraGrid.GetCheckedRows("CHECKED", true);

            if (checkedRows.Count > 0)
            {
                foreach (var row in checkedRows)
                {
                    row.Delete(false);
                }

                SetEditState(true);
            }
        }
        #endregion

        #region Disposer

        /// <summary>
        /// Unsubscribes the toolbar handlers through the backing fields rather than the lazy
        /// properties, so disposing never creates a manager just to detach from it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_filesToolbarsManager != null)
                {
                    m_filesToolbarsManager.ToolClick -= FilesToolbarsManger_ToolClick;
                }

                if (m_gridUsersToolbarsManager != null)
                {
                    m_gridUsersToolbarsManager.ToolClick -= GridUsersToolbarsManager_ToolClick;
                }
               
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Builds a detached schedule row with defaults: TYPE 1, included, START_DATE today, COUNT
        /// 1, DAY_PERIOD 0, and a temporary LINK_SCHEDULE from SmetaConstants.GetFakeLink. It then
        /// opens the schedule dialog. NewRow does not add the row to the table, so Cancel leaves
        /// tabNewsSchedule unchanged, and OK adds frm.ScheduleEditRow.
        /// </summary>
        private void ubCreateTrigger_Click(object sender, EventArgs e)
        {
            DataTable dtNewsSchedule = this.Data.Tables["tabNewsSchedule"];
            DataRow drNewScheduler = dtNewsSchedule.NewRow();

            object linkNews = this.Data.Tables["tabNews"].Rows[0]["LINK_NEWS"];

            drNewScheduler["LINK_NEWS"] = linkNews;
            drNewScheduler["TYPE"] = 1;
            drNewScheduler["IS_INCLUDE"] = true;
            drNewScheduler["START_DATE"] = DateTime.Today;
            drNewScheduler["COUNT"] = 1;
            drNewScheduler["DAY_PERIOD"] = 0;
            drNewScheduler["DAY_START_TIME"] = new DateTime(2015, 10, 18, 8, 0, 0);
            drNewScheduler["LINK_SCHEDULE"] = SmetaConstants.GetFakeLink();

            using (var frm = new NewsEditScheduleViewUI(drNewScheduler))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    dtNewsSchedule.Rows.Add(frm.ScheduleEditRow);
                }
            }
        }

        /// <summary>
        /// Opens the schedule dialog on the active row's own DataRow, so edits land in
        /// tabNewsSchedule directly; the dialog result is not checked.
        /// </summary>
        private void ubChangeTrigger_Click(object sender, EventArgs e)
        {
            UltraGridRow activeRow = this.ugTriggerList.UltraGrid.ActiveRow;

            // Skips the dialog when no schedule row is active.
            if (!Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(activeRow))
            {
                using (var frm = new NewsEditScheduleViewUI(activeRow.GetDataRow()))
                {
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Deletes the active schedule row without a confirmation prompt; nothing happens when no
        /// row is active.
        /// </summary>
        private void ubRemoveTrigger_Click(object sender, EventArgs e)
        {
            UltraGridRow activeRow = this.ugTriggerList.UltraGrid.ActiveRow;

            if (!Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(activeRow))
            {
                activeRow.Delete(false);
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer layout: a tab control with the tabs "Сообщение", "Получатели" and "Расписание",
        /// a left dock pane "Основные" holding the property editors, and a bottom dock pane
        /// "Прикреплённые файлы" holding PanelFiles. IsActiveEditor starts checked, and
        /// ClientTypeEditor holds three items with byte values 0 to 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsEditViewUI));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("3f0d5650-ceaf-49c3-b9a4-f4cac4ab1658"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("e40efc45-e9b0-4391-813b-d256cfa235e3"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("3f0d5650-ceaf-49c3-b9a4-f4cac4ab1658"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("35fae094-dbb1-4736-8adf-0ca34d7c729e"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("38237349-df63-4a6c-bb7f-9a9281fcb502"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("35fae094-dbb1-4736-8adf-0ca34d7c729e"), -1);
            this.TabPageMain = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.TabPageUsers = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.TabPageSheduler = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ugTriggerList = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ubCreateTrigger = new Infragistics.Win.Misc.UltraButton();
            this.ubChangeTrigger = new Infragistics.Win.Misc.UltraButton();
            this.ubRemoveTrigger = new Infragistics.Win.Misc.UltraButton();
            this.MainPropertiesPanel = new Allabex.Core.WinViews.Controls.KSPanel();
            this.InfoEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.EndDateEditor = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.baseLabel4 = new Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel();
            this.baseLabel3 = new Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel();
            this.BeginDateEditor = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.IsOperativeEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.IsImportantEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.IsGlobalEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ClientTypeEditor = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.baseLabel2 = new Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel();
            this.NameEditor = new Allabex.Core.WinViews.Abstract.BaseControls.BaseTextEditor();
            this.IsActiveEditor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.baseLabel1 = new Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel();
            this.PanelFiles = new Allabex.Core.WinViews.Controls.KSPanel();
            this.TabControlMain = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.DockManagerMain = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._NewsEditViewUIUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewsEditViewUIUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewsEditViewUIUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewsEditViewUIUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._NewsEditViewUIAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.BaseGridUsers = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.BaseGridFiles = new Allabex.Core.WinViews.KSControls.KSGrid2();
            this.TabPageUsers.SuspendLayout();
            this.TabPageSheduler.SuspendLayout();
            this.ksPanel1.SuspendLayout();
            this.MainPropertiesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BeginDateEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsOperativeEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsImportantEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsGlobalEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientTypeEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameEditor.InnerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsActiveEditor)).BeginInit();
            this.PanelFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControlMain)).BeginInit();
            this.TabControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DockManagerMain)).BeginInit();
            this.dockableWindow2.SuspendLayout();
            this.windowDockingArea1.SuspendLayout();
            this.windowDockingArea2.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabPageMain
            // 
            this.TabPageMain.Location = new System.Drawing.Point(-10000, -10000);
            this.TabPageMain.Name = "TabPageMain";
            this.TabPageMain.Size = new System.Drawing.Size(594, 355);
            // 
            // TabPageUsers
            // 
            this.TabPageUsers.Controls.Add(this.BaseGridUsers);
            this.TabPageUsers.Location = new System.Drawing.Point(1, 23);
            this.TabPageUsers.Name = "TabPageUsers";
            this.TabPageUsers.Size = new System.Drawing.Size(594, 355);
            // 
            // TabPageSheduler
            // 
            this.TabPageSheduler.Controls.Add(this.ugTriggerList);
            this.TabPageSheduler.Controls.Add(this.ksPanel1);
            this.TabPageSheduler.Location = new System.Drawing.Point(-10000, -10000);
            this.TabPageSheduler.Name = "TabPageSheduler";
            this.TabPageSheduler.Size = new System.Drawing.Size(594, 355);
            // 
            // ugTriggerList
            // 
            this.ugTriggerList.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.ugTriggerList.Location = new System.Drawing.Point(0, 0);
            this.ugTriggerList.Name = "ugTriggerList";
            this.ugTriggerList.ProfileEnabled = false;
            this.ugTriggerList.ProfileKey = null;
            this.ugTriggerList.Size = new System.Drawing.Size(594, 322);
            this.ugTriggerList.TabIndex = 10;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ubCreateTrigger);
            this.ksPanel1.Controls.Add(this.ubChangeTrigger);
            this.ksPanel1.Controls.Add(this.ubRemoveTrigger);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ksPanel1.Location = new System.Drawing.Point(0, 322);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(594, 33);
            this.ksPanel1.TabIndex = 11;
            // 
            // ubCreateTrigger
            // 
            this.ubCreateTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ubCreateTrigger.Location = new System.Drawing.Point(5, 6);
            this.ubCreateTrigger.Name = "ubCreateTrigger";
            this.ubCreateTrigger.Size = new System.Drawing.Size(64, 23);
            this.ubCreateTrigger.TabIndex = 7;
            this.ubCreateTrigger.Text = "Создать";
            this.ubCreateTrigger.Click += new System.EventHandler(this.ubCreateTrigger_Click);
            // 
            // ubChangeTrigger
            // 
            this.ubChangeTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ubChangeTrigger.Location = new System.Drawing.Point(86, 6);
            this.ubChangeTrigger.Name = "ubChangeTrigger";
            this.ubChangeTrigger.Size = new System.Drawing.Size(75, 23);
            this.ubChangeTrigger.TabIndex = 8;
            this.ubChangeTrigger.Text = "Изменить";
            this.ubChangeTrigger.Click += new System.EventHandler(this.ubChangeTrigger_Click);
            // 
            // ubRemoveTrigger
            // 
            this.ubRemoveTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ubRemoveTrigger.Location = new System.Drawing.Point(180, 6);
            this.ubRemoveTrigger.Name = "ubRemoveTrigger";
            this.ubRemoveTrigger.Size = new System.Drawing.Size(64, 23);
            this.ubRemoveTrigger.TabIndex = 9;
            this.ubRemoveTrigger.Text = "Удалить";
            this.ubRemoveTrigger.Click += new System.EventHandler(this.ubRemoveTrigger_Click);
            // 
            // MainPropertiesPanel
            // 
            this.MainPropertiesPanel.AutoScroll = false;
            this.MainPropertiesPanel.Controls.Add(this.InfoEditor);
            this.MainPropertiesPanel.Controls.Add(this.EndDateEditor);
            this.MainPropertiesPanel.Controls.Add(this.baseLabel4);
            this.MainPropertiesPanel.Controls.Add(this.baseLabel3);
            this.MainPropertiesPanel.Controls.Add(this.BeginDateEditor);
            this.MainPropertiesPanel.Controls.Add(this.IsOperativeEditor);
            this.MainPropertiesPanel.Controls.Add(this.IsImportantEditor);
            this.MainPropertiesPanel.Controls.Add(this.IsGlobalEditor);
            this.MainPropertiesPanel.Controls.Add(this.ClientTypeEditor);
            this.MainPropertiesPanel.Controls.Add(this.baseLabel2);
            this.MainPropertiesPanel.Controls.Add(this.NameEditor);
            this.MainPropertiesPanel.Controls.Add(this.IsActiveEditor);
            this.MainPropertiesPanel.Controls.Add(this.baseLabel1);
            this.MainPropertiesPanel.Location = new System.Drawing.Point(0, 18);
            this.MainPropertiesPanel.Name = "MainPropertiesPanel";
            this.MainPropertiesPanel.Size = new System.Drawing.Size(189, 555);
            this.MainPropertiesPanel.TabIndex = 0;
            // 
            // InfoEditor
            // 
            this.InfoEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoEditor.Location = new System.Drawing.Point(13, 386);
            this.InfoEditor.Multiline = true;
            this.InfoEditor.Name = "InfoEditor";
            this.InfoEditor.ReadOnly = true;
            this.InfoEditor.Size = new System.Drawing.Size(155, 157);
            this.InfoEditor.TabIndex = 12;
            // 
            // EndDateEditor
            // 
            this.EndDateEditor.Location = new System.Drawing.Point(13, 337);
            this.EndDateEditor.MaskInput = "{date} {time}";
            this.EndDateEditor.Name = "EndDateEditor";
            this.EndDateEditor.Size = new System.Drawing.Size(144, 21);
            this.EndDateEditor.TabIndex = 11;
            // 
            // baseLabel4
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance1.TextVAlignAsString = "Middle";
            this.baseLabel4.Appearance = appearance1;
            this.baseLabel4.Location = new System.Drawing.Point(13, 306);
            this.baseLabel4.Name = "baseLabel4";
            this.baseLabel4.Size = new System.Drawing.Size(100, 23);
            this.baseLabel4.TabIndex = 10;
            this.baseLabel4.Text = "Дата окончания";
            // 
            // baseLabel3
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance2.TextVAlignAsString = "Middle";
            this.baseLabel3.Appearance = appearance2;
            this.baseLabel3.Location = new System.Drawing.Point(13, 243);
            this.baseLabel3.Name = "baseLabel3";
            this.baseLabel3.Size = new System.Drawing.Size(100, 23);
            this.baseLabel3.TabIndex = 9;
            this.baseLabel3.Text = "Дата начала";
            // 
            // BeginDateEditor
            // 
            this.BeginDateEditor.Location = new System.Drawing.Point(13, 275);
            this.BeginDateEditor.MaskInput = "{date} {time}";
            this.BeginDateEditor.Name = "BeginDateEditor";
            this.BeginDateEditor.Size = new System.Drawing.Size(144, 21);
            this.BeginDateEditor.TabIndex = 8;
            // 
            // IsOperativeEditor
            // 
            this.IsOperativeEditor.Location = new System.Drawing.Point(12, 93);
            this.IsOperativeEditor.Name = "IsOperativeEditor";
            this.IsOperativeEditor.Size = new System.Drawing.Size(120, 20);
            this.IsOperativeEditor.TabIndex = 7;
            this.IsOperativeEditor.Text = "Оперативная";
            // 
            // IsImportantEditor
            // 
            this.IsImportantEditor.Location = new System.Drawing.Point(12, 67);
            this.IsImportantEditor.Name = "IsImportantEditor";
            this.IsImportantEditor.Size = new System.Drawing.Size(120, 20);
            this.IsImportantEditor.TabIndex = 6;
            this.IsImportantEditor.Text = "Важная";
            // 
            // IsGlobalEditor
            // 
            this.IsGlobalEditor.Location = new System.Drawing.Point(12, 41);
            this.IsGlobalEditor.Name = "IsGlobalEditor";
            this.IsGlobalEditor.Size = new System.Drawing.Size(120, 20);
            this.IsGlobalEditor.TabIndex = 5;
            this.IsGlobalEditor.Text = "Глобальная";
            // 
            // ClientTypeEditor
            // 
            this.ClientTypeEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ClientTypeEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = "Любой";
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = "Смарт";
            valueListItem3.DataValue = ((byte)(2));
            valueListItem3.DisplayText = "Веб";
            this.ClientTypeEditor.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.ClientTypeEditor.Location = new System.Drawing.Point(13, 205);
            this.ClientTypeEditor.Name = "ClientTypeEditor";
            this.ClientTypeEditor.Size = new System.Drawing.Size(155, 21);
            this.ClientTypeEditor.TabIndex = 4;
            // 
            // baseLabel2
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance3.TextVAlignAsString = "Middle";
            this.baseLabel2.Appearance = appearance3;
            this.baseLabel2.Location = new System.Drawing.Point(12, 175);
            this.baseLabel2.Name = "baseLabel2";
            this.baseLabel2.Size = new System.Drawing.Size(100, 23);
            this.baseLabel2.TabIndex = 3;
            this.baseLabel2.Text = "Тип клиента";
            // 
            // NameEditor
            // 
            this.NameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameEditor.Appearance = appearance4;
            this.NameEditor.AutoCompleteLength = ((uint)(0u));
            this.NameEditor.AutoCompleteVariantsCount = ((uint)(0u));
            this.NameEditor.BackColor = System.Drawing.Color.Transparent;
            this.NameEditor.BindSource = null;
            this.NameEditor.DisplaySource = null;
            this.NameEditor.InnerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NameEditor.InnerControl.Location = new System.Drawing.Point(0, 0);
            this.NameEditor.InnerControl.Name = "";
            this.NameEditor.InnerControl.ShowOverflowIndicator = true;
            this.NameEditor.InnerControl.Size = new System.Drawing.Size(158, 21);
            this.NameEditor.InnerControl.TabIndex = 0;
            this.NameEditor.Location = new System.Drawing.Point(12, 148);
            this.NameEditor.Name = "NameEditor";
            this.NameEditor.RelationID = null;
            this.NameEditor.Size = new System.Drawing.Size(174, 20);
            this.NameEditor.TabIndex = 2;
            this.NameEditor.VSCondition = null;
            this.NameEditor.VSEmptyValueCriteria = Infragistics.Win.Misc.EmptyValueCriteria.HasEmptyValueCriteria;
            this.NameEditor.VSNotificationImage = ((System.Drawing.Image)(resources.GetObject("NameEditor.VSNotificationImage")));
            // 
            // IsActiveEditor
            // 
            this.IsActiveEditor.Checked = true;
            this.IsActiveEditor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsActiveEditor.Location = new System.Drawing.Point(12, 15);
            this.IsActiveEditor.Name = "IsActiveEditor";
            this.IsActiveEditor.Size = new System.Drawing.Size(120, 20);
            this.IsActiveEditor.TabIndex = 1;
            this.IsActiveEditor.Text = "Активная";
            // 
            // baseLabel1
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            appearance5.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance5.TextVAlignAsString = "Middle";
            this.baseLabel1.Appearance = appearance5;
            this.baseLabel1.Location = new System.Drawing.Point(12, 119);
            this.baseLabel1.Name = "baseLabel1";
            this.baseLabel1.Size = new System.Drawing.Size(100, 23);
            this.baseLabel1.TabIndex = 0;
            this.baseLabel1.Text = "Название";
            // 
            // PanelFiles
            // 
            this.PanelFiles.AutoScroll = false;
            this.PanelFiles.Controls.Add(this.BaseGridFiles);
            this.PanelFiles.Location = new System.Drawing.Point(0, 18);
            this.PanelFiles.Name = "PanelFiles";
            this.PanelFiles.Size = new System.Drawing.Size(598, 169);
            this.PanelFiles.TabIndex = 0;
            // 
            // TabControlMain
            // 
            this.TabControlMain.Controls.Add(this.ultraTabSharedControlsPage1);
            this.TabControlMain.Controls.Add(this.TabPageMain);
            this.TabControlMain.Controls.Add(this.TabPageUsers);
            this.TabControlMain.Controls.Add(this.TabPageSheduler);
            this.TabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControlMain.Location = new System.Drawing.Point(194, 0);
            this.TabControlMain.Name = "TabControlMain";
            this.TabControlMain.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.TabControlMain.Size = new System.Drawing.Size(598, 381);
            this.TabControlMain.TabIndex = 0;
            ultraTab1.TabPage = this.TabPageMain;
            ultraTab1.Text = "Сообщение";
            ultraTab2.TabPage = this.TabPageUsers;
            ultraTab2.Text = "Получатели";
            ultraTab3.TabPage = this.TabPageSheduler;
            ultraTab3.Text = "Расписание";
            this.TabControlMain.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(594, 355);
            // 
            // DockManagerMain
            // 
            this.DockManagerMain.CompressUnpinnedTabs = false;
            dockAreaPane2.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockAreaPane2.DockedBefore = new System.Guid("35fae094-dbb1-4736-8adf-0ca34d7c729e");
            dockableControlPane1.Control = this.MainPropertiesPanel;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(57, 63, 200, 214);
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            dockableControlPane1.Text = "Основные";
            dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane2.Size = new System.Drawing.Size(189, 573);
            dockableControlPane2.Control = this.PanelFiles;
            dockableControlPane2.OriginalControlBounds = new System.Drawing.Rectangle(60, 108, 460, 320);
            dockableControlPane2.Size = new System.Drawing.Size(100, 100);
            dockableControlPane2.Text = "Прикреплённые файлы";
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane2});
            dockAreaPane1.Size = new System.Drawing.Size(598, 187);
            this.DockManagerMain.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane2,
            dockAreaPane1});
            this.DockManagerMain.HostControl = this;
            // 
            // _NewsEditViewUIUnpinnedTabAreaLeft
            // 
            this._NewsEditViewUIUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._NewsEditViewUIUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._NewsEditViewUIUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 0);
            this._NewsEditViewUIUnpinnedTabAreaLeft.Name = "_NewsEditViewUIUnpinnedTabAreaLeft";
            this._NewsEditViewUIUnpinnedTabAreaLeft.Owner = this.DockManagerMain;
            this._NewsEditViewUIUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 573);
            this._NewsEditViewUIUnpinnedTabAreaLeft.TabIndex = 1;
            // 
            // _NewsEditViewUIUnpinnedTabAreaRight
            // 
            this._NewsEditViewUIUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._NewsEditViewUIUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._NewsEditViewUIUnpinnedTabAreaRight.Location = new System.Drawing.Point(792, 0);
            this._NewsEditViewUIUnpinnedTabAreaRight.Name = "_NewsEditViewUIUnpinnedTabAreaRight";
            this._NewsEditViewUIUnpinnedTabAreaRight.Owner = this.DockManagerMain;
            this._NewsEditViewUIUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 573);
            this._NewsEditViewUIUnpinnedTabAreaRight.TabIndex = 2;
            // 
            // _NewsEditViewUIUnpinnedTabAreaTop
            // 
            this._NewsEditViewUIUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._NewsEditViewUIUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._NewsEditViewUIUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 0);
            this._NewsEditViewUIUnpinnedTabAreaTop.Name = "_NewsEditViewUIUnpinnedTabAreaTop";
            this._NewsEditViewUIUnpinnedTabAreaTop.Owner = this.DockManagerMain;
            this._NewsEditViewUIUnpinnedTabAreaTop.Size = new System.Drawing.Size(792, 0);
            this._NewsEditViewUIUnpinnedTabAreaTop.TabIndex = 3;
            // 
            // _NewsEditViewUIUnpinnedTabAreaBottom
            // 
            this._NewsEditViewUIUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._NewsEditViewUIUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._NewsEditViewUIUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 573);
            this._NewsEditViewUIUnpinnedTabAreaBottom.Name = "_NewsEditViewUIUnpinnedTabAreaBottom";
            this._NewsEditViewUIUnpinnedTabAreaBottom.Owner = this.DockManagerMain;
            this._NewsEditViewUIUnpinnedTabAreaBottom.Size = new System.Drawing.Size(792, 0);
            this._NewsEditViewUIUnpinnedTabAreaBottom.TabIndex = 4;
            // 
            // _NewsEditViewUIAutoHideControl
            // 
            this._NewsEditViewUIAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._NewsEditViewUIAutoHideControl.Location = new System.Drawing.Point(0, 0);
            this._NewsEditViewUIAutoHideControl.Name = "_NewsEditViewUIAutoHideControl";
            this._NewsEditViewUIAutoHideControl.Owner = this.DockManagerMain;
            this._NewsEditViewUIAutoHideControl.Size = new System.Drawing.Size(0, 0);
            this._NewsEditViewUIAutoHideControl.TabIndex = 5;
            // 
            // dockableWindow2
            // 
            this.dockableWindow2.Controls.Add(this.MainPropertiesPanel);
            this.dockableWindow2.Location = new System.Drawing.Point(0, 0);
            this.dockableWindow2.Name = "dockableWindow2";
            this.dockableWindow2.Owner = this.DockManagerMain;
            this.dockableWindow2.Size = new System.Drawing.Size(189, 573);
            this.dockableWindow2.TabIndex = 10;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow2);
            this.windowDockingArea1.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.windowDockingArea1.Location = new System.Drawing.Point(0, 0);
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.DockManagerMain;
            this.windowDockingArea1.Size = new System.Drawing.Size(194, 573);
            this.windowDockingArea1.TabIndex = 8;
            // 
            // windowDockingArea2
            // 
            this.windowDockingArea2.Controls.Add(this.dockableWindow1);
            this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.windowDockingArea2.Location = new System.Drawing.Point(194, 381);
            this.windowDockingArea2.Name = "windowDockingArea2";
            this.windowDockingArea2.Owner = this.DockManagerMain;
            this.windowDockingArea2.Size = new System.Drawing.Size(598, 192);
            this.windowDockingArea2.TabIndex = 9;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.PanelFiles);
            this.dockableWindow1.Location = new System.Drawing.Point(0, 5);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.DockManagerMain;
            this.dockableWindow1.Size = new System.Drawing.Size(598, 187);
            this.dockableWindow1.TabIndex = 11;
            // 
            // BaseGridUsers
            // 
            this.BaseGridUsers.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.BaseGridUsers.Location = new System.Drawing.Point(0, 0);
            this.BaseGridUsers.Name = "BaseGridUsers";
            this.BaseGridUsers.ProfileEnabled = false;
            this.BaseGridUsers.ProfileKey = null;
            this.BaseGridUsers.Size = new System.Drawing.Size(594, 355);
            this.BaseGridUsers.TabIndex = 0;
            // 
            // BaseGridFiles
            // 
            this.BaseGridFiles.Dock = Allabex.Core.Views.Controls.KSDockStyle.Fill;
            this.BaseGridFiles.Location = new System.Drawing.Point(0, 0);
            this.BaseGridFiles.Name = "BaseGridFiles";
            this.BaseGridFiles.ProfileEnabled = false;
            this.BaseGridFiles.ProfileKey = null;
            this.BaseGridFiles.Size = new System.Drawing.Size(598, 169);
            this.BaseGridFiles.TabIndex = 0;
            // 
            // NewsEditViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this._NewsEditViewUIAutoHideControl);
            this.Controls.Add(this.TabControlMain);
            this.Controls.Add(this.windowDockingArea2);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._NewsEditViewUIUnpinnedTabAreaBottom);
            this.Controls.Add(this._NewsEditViewUIUnpinnedTabAreaTop);
            this.Controls.Add(this._NewsEditViewUIUnpinnedTabAreaRight);
            this.Controls.Add(this._NewsEditViewUIUnpinnedTabAreaLeft);
            this.Name = "NewsEditViewUI";
            this.Text = "Редактирование новости";
            this.TabPageUsers.ResumeLayout(false);
            this.TabPageSheduler.ResumeLayout(false);
            this.ksPanel1.ResumeLayout(false);
            this.MainPropertiesPanel.ResumeLayout(false);
            this.MainPropertiesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InfoEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDateEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BeginDateEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsOperativeEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsImportantEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsGlobalEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientTypeEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameEditor.InnerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IsActiveEditor)).EndInit();
            this.PanelFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControlMain)).EndInit();
            this.TabControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DockManagerMain)).EndInit();
            this.dockableWindow2.ResumeLayout(false);
            this.windowDockingArea1.ResumeLayout(false);
            this.windowDockingArea2.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
