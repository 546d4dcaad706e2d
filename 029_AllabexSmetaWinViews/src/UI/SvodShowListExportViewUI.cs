/*
 * A WinForms export view that lists the rows of the model's DataSet in a grid, lets the user pick
 * an export format, a version and a target folder, and raises Export with those rows and a format
 * code. Draw calls Configure, which binds the grid, builds the toolbar, fills the format combo
 * from the "FORMAT_TYPES" extended property and selects its first item. Each format change
 * recomputes the default folder and the suggested file name in ConfigureFormat. LoadProfile
 * creates that folder and shows it in the path editor. The OK button runs CheckForInvalidChars
 * before Export is raised, and the static helpers build toolbar tools and apply column captions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.Views.Utils;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainModels.AggregateData;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities;

using ToolTip = Infragistics.Win.ToolTip;


namespace Allabex.Smeta.WinViews.UI
{
    public class SvodShowListExportViewUI : BaseSmetaViewUI, ISvodShowListExportView
    {
        /// <summary>
        /// Folder under the user path plus EXPORT_FOLDER, recomputed by every ConfigureFormat call
        /// and created on disk by LoadProfile.
        /// </summary>
        private string m_defaultPath;
        /// <summary>
        /// Suggested file name built by ConfigureFormat from FormatExchange, an optional row value
        /// and the extension; exposed as FileName.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Balloon tooltip created in Configure(UltraTextEditor) and reused by every ShowError call
        /// made from CheckForInvalidChars.
        /// </summary>
        private ToolTip m_tooltip;

        private const string EXPORT_FOLDER = "EXPORT";

        /// <summary>
        /// Same editor as TextEditorFile, stored by Configure(UltraTextEditor); the path logic
        /// reads it, so it must be set before LoadProfile or validation run.
        /// </summary>
        private UltraTextEditor m_textEditorFile;
        private UltraToolbarsManager m_toolbar;

        /// <summary>
        /// Grid set by Configure(UltraGrid, ...); ConfigureFormat and FileNamePart read it, so the
        /// grid must be configured before any format is configured.
        /// </summary>
        private UltraGrid m_grid;
        private const int MIN_VERSION = 1;


        #region Designer

        private System.ComponentModel.IContainer components;

        private UltraTextEditor TextEditorFile;
        private Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel baseLabel1;
        private UltraComboEditor FormatsCombo;
        private KSPanel ksPanel1;
        private KSCtrlGrid2 baseSvodGrid1;
        private KSPanel PanelSelect;
        private Infragistics.Win.Misc.UltraButton ButtonOK;
        private UltraNumericEditor ultraNumericEditor1;
        #endregion Designer

        public SvodShowListExportViewUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised only by the OK button, after the path passes validation.
        /// </summary>
        public event ViewEventHandler<ISvodShowListExportView, ExportEventArgs> Export;


        /// <summary>Событие экспорта формата</summary>
        public event ViewEventHandler<ISvodShowListExportView, ExportFormatEventArgs> ExportFormat;

        /// <summary>Данные</summary>
        public DataSet Data => ((RelationalOutcome)Model.Outcome).Data;

	    #region ToolbarsManager

        /// <summary>
        /// Built lazily on first access: a "Формат выгрузки" label, the format combo, a "Версия"
        /// label that starts a new group, and the version editor, all added in that order to the
        /// first toolbar.
        /// </summary>
        private UltraToolbarsManager ToolbarsManager
        {
            get
            {
                if (m_toolbar == null)
                {
                    UltraToolbarsManager toolbar = CreateToolbarsManager(this);

                    CreateLabelTool(toolbar, "ControlContainerTool1", "Формат выгрузки", true);
                    CreateControlContainerTool(toolbar, "ControlContainerTool2", null, FormatsCombo, true);
                    SetSeparator(CreateLabelTool(toolbar, "VERSION_LABEL", "Версия", true));
                    CreateControlContainerTool(toolbar, "VERSION", null, ultraNumericEditor1, true);

                    m_toolbar = toolbar;
                }

                return m_toolbar;
            }
        }
        #endregion ToolbarsManager


        #region Static
        /// <summary>
        /// Places an error balloon at the centre of the editor in screen coordinates, e.g. a rect
        /// at X=0 with Width=750 gives x=375 plus the editor's screen X. Nothing is shown unless
        /// the editor has a UI element whose first child is a text element. A null tooltip is
        /// replaced by a local titled one that the caller does not get back.
        /// </summary>
        public static void ShowError(UltraTextEditor textEditor, string errorMsg, ToolTip tooltip)
        {
            var ui = textEditor.UIElement;
            if (ui != null && ui.ChildElements[0] is EditorWithTextUIElement)
            {
                int x = ui.Rect.X + (ui.Rect.Width / 2);
                int y = ui.Rect.Y + (ui.Rect.Height / 2);

                if (tooltip == null)
                {
                    tooltip = new ToolTip(textEditor)
                    {
                        DisplayStyle = ToolTipDisplayStyle.BalloonTip,
                        ToolTipImage = ToolTipImage.Error,
                        ToolTipTitle = "Внимание"
                    };
                }

                tooltip.ToolTipText = errorMsg;
                tooltip.Show(new System.Drawing.Point(
                    x + textEditor.PointToScreen(new System.Drawing.Point()).X,
                    y + textEditor.PointToScreen(new System.Drawing.Point()).Y));
            }
        }


        public static UltraToolbarsManager CreateToolbarsManager(Control parent)
        {
            return CreateToolbarsManager(parent, true);
        }


        public static UltraToolbarsManager CreateToolbarsManager(Control parent, bool createToolbars)
        {
            return CreateToolbarsManager(parent, createToolbars, string.Empty);
        }


        /// <summary>
        /// The toolbar, when created, is docked at row 0 and column 0 and is keyed "UltraToolbar1"
        /// when key is null or empty.
        /// </summary>
        public static UltraToolbarsManager CreateToolbarsManager(Control parent, bool createToolbars, string key)
        {
            KSToolbarsManager manager = new KSToolbarsManager
            {
                DockWithinContainer = parent
            };

            if (createToolbars)
            {
                UltraToolbar toolbar = new UltraToolbar(string.IsNullOrEmpty(key) ? "UltraToolbar1" : key)
                {
                    DockedColumn = 0,
                    DockedRow = 0
                };
                manager.Toolbars.Add(toolbar);
            }

            return manager;
        }


        public static T SetSeparator<T>(T toolBase)
            where T : ToolBase
        {
            return SetSeparator(toolBase, 0);
        }


        public void ConfigureFormatZip()
        {
            ConfigureFormat("zip");
        }

        /// <summary>
        /// Looks up the tool's instance by key on the toolbar at index and marks it as the first in
        /// its group, which draws a separator before it. A null tool is passed through unchanged,
        /// so calls can be chained on the result of a create method.
        /// </summary>
        public static T SetSeparator<T>(T toolBase, int index)
            where T : ToolBase
        {
            if (toolBase != null)
            {
                toolBase.ToolbarsManager.Toolbars[index]
                    .Tools[((KeyedSubObjectBase)toolBase).Key].InstanceProps.IsFirstInGroup = true;
            }
            return toolBase;
        }
        #endregion Static

        #region UI
        /// <summary>
        /// Registers the tool in the manager's tool collection and, if asked, adds an instance to
        /// toolbar 0, which must exist (the manager was created with toolbars).
        /// </summary>
        public static ControlContainerTool CreateControlContainerTool(
            UltraToolbarsManager ultraToolbarsManager, string code, string caption, Control control, bool addToFirstToolbar)
        {
            ControlContainerTool controlContainerTool = new ControlContainerTool(code);
            controlContainerTool.SharedProps.Caption = caption;
            ((ToolBase)controlContainerTool).Control = control;
            ultraToolbarsManager.Tools.Add(controlContainerTool);

            if (addToFirstToolbar)
            {
                ultraToolbarsManager.Toolbars[0].Tools.AddTool(code);
            }

            return controlContainerTool;
        }

        #endregion UI


        public string Path => TextEditorFile.Text;

        public string FileName => m_fileName;

        #region UI functions

        /// <summary>
        /// When added to the first toolbar, the instance is also marked first in its group, so each
        /// label starts a new group.
        /// </summary>
        public static LabelTool CreateLabelTool(UltraToolbarsManager ultraToolbarsManager, string code, string caption,
            bool addToFirstToolbar)
        {
            LabelTool buttonTool = new LabelTool(code);
            buttonTool.SharedProps.Caption = caption;
            buttonTool.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyAlways;

            ultraToolbarsManager.Tools.Add(buttonTool);

            if (addToFirstToolbar)
            {
                ultraToolbarsManager.Toolbars[0].Tools.AddTool(code).InstanceProps.IsFirstInGroup = true;
            }

            return buttonTool;
        }

        #endregion UI functions

        /// <summary>
        /// Returns false, so LoadProfile shows only the folder in the path editor and the folder
        /// button opens a folder browser, not a save dialog.
        /// </summary>
        protected bool CombineFileName()
        {
            return false;
        }


        public int Version
        {
            get
            {
                // The getter writes back 1 when the editor is empty or DBNull, so reading Version
                // has a side effect on the UI.
                if (Utils.IsNullOrDBNull(ultraNumericEditor1.Value))
                {
                    ultraNumericEditor1.Value = 1;
                }
                return (int)ultraNumericEditor1.Value;
            }
        }

        public bool IsArchive => false;


        /// <summary>Установка значений по умолчанию для формата выгрузки</summary>
        public void ConfigureFormat()
        {
            // Default used before a format is chosen and for "MinFin": a .txt file name.
            ConfigureFormat("txt");
        }


        /// <summary>
        /// Uses the CODE column when the first band has one, otherwise NAME.
        /// </summary>
        private string FileNamePart =>
            m_grid.DisplayLayout.Bands[0].Columns.Exists("CODE")
                ? "CODE"
                : "NAME";


        /// <summary>
        /// Example: FormatExchange "F1", extension "zip" and exactly one data row whose CODE is
        /// "123" give "F1_123.zip". With zero rows, several rows or a single non-data row it is
        /// just "F1.zip".
        /// </summary>
        public void ConfigureFormat(string extension)
        {
            m_defaultPath =
                PathHelper.Combine(PartCombineStrategy.NonNullOnly, 
                    ApplicationPathHelper.UserPath, EXPORT_FOLDER);
            
            if (m_grid.Rows.GetAllNonGroupByRows().Count() == 1 && m_grid.Rows.GetAllNonGroupByRows()[0].IsDataRow)
                m_fileName = $"{FormatExchange}_{m_grid.Rows.GetAllNonGroupByRows()[0].GetCellValue(FileNamePart)}.{extension}";
            else
                m_fileName = $"{FormatExchange}.{extension}";
        }

        /// <summary>
        /// SvodExportType is stored before configuring because FormatExchange reads it. "MinFin"
        /// gives a .txt name, "Svod" and "SvodTxt" a .zip name; any other value only updates
        /// SvodExportType.
        /// </summary>
        public void ConfigureExportFormat(string exportFormat)
        {
            SvodExportType = exportFormat;
            switch (exportFormat)
            {
                case "MinFin":
                    ConfigureFormat();
                    break;
                case "Svod":
                    ConfigureFormatZip();
                    break;
                case "SvodTxt":
                    ConfigureFormatZip();
                    break;
            }
        }



        public string SvodExportType { get; set; }

        /// <summary>
        /// Prefix for the file name, taken from the DataSet's extended properties.
        /// </summary>
        private string FormatExchange
        {
            get
            {
                // "VERSION_FILE" is used only for the "Svod" format; otherwise another
                // extended-property entry is tried and finally the literal "CODE".
                if (Data.ExtendedProperties.ContainsKey("VERSION_FILE") && SvodExportType == "Svod")
                    return Data.ExtendedProperties["VERSION_FILE"].ToString();
                if (Data.ExtendedProperties.ContainsKey(string.Empty))
                    return Data.ExtendedProperties[string.Empty].ToString();

                return "CODE";
            }
        }


        /// <summary>
        /// Entry point called from Draw. The grid is configured before the text editor because
        /// Configure(UltraTextEditor) calls ConfigureFormat, which reads m_grid.
        /// </summary>
        private void Configure()
        {
            var grid = baseSvodGrid1.UltraGrid;
            // Only these columns become visible; their order here sets their visible position in
            // the grid.
            var visualSchema = new Dictionary<string, string>
            {
                { "CODE", "Код" },
                { "NAME", "Наименование" },
                { "ORGANIZATION_NAME", "Организация" },
                { "PERIOD_TYPE", "Периодичность" },
                { "PERIOD_NUMBER", "Номер периода" },
                { "VERSION", "Версия" }
            };

            Configure(grid, Data.Tables[0], visualSchema, ToolbarsManager);
            Configure(TextEditorFile);
            ButtonOK.Click += ButtonOK_Click;

            // Codes 0, 1 and 2 map to MINFIN, SVOD and SVOD_TXT; a format missing from the list is
            // not offered.
            var formats = (List<int>)Data.ExtendedProperties["FORMAT_TYPES"];
            if (formats.Contains(0))
                FormatsCombo.Items.Add(new ValueListItem() { DataValue = "MINFIN", DisplayText = "МинФин"}); 
            if (formats.Contains(1))
                FormatsCombo.Items.Add(new ValueListItem() { DataValue = "SVOD", DisplayText = "Свод" }); 
            if (formats.Contains(2))
                FormatsCombo.Items.Add(new ValueListItem() { DataValue = "SVOD_TXT", DisplayText = "Свод КС" });

            // The handler is attached before the first item is selected, so the initial selection
            // already runs FormatsCombo_ValueChanged. Items[0] requires that FORMAT_TYPES held at
            // least one of 0, 1 or 2.
            FormatsCombo.ValueChanged += FormatsCombo_ValueChanged;
            FormatsCombo.SelectedItem = FormatsCombo.Items[0];

            // Raises the designer's minimum of 0 to 1, matching the fallback used by Version.
            ultraNumericEditor1.Value = 1;
            ultraNumericEditor1.MinValue = 1;
        }
        /// <summary>
        /// Relies on m_defaultPath having been set by an earlier ConfigureFormat call. The grid
        /// layout profile is keyed by the model's entity ID.
        /// </summary>
        protected override void LoadProfile()
        {
            base.LoadProfile();
            PathHelper.CreateDirectory(m_defaultPath);
            // With CombineFileName false the editor shows only the default folder, not folder plus
            // file name.
            m_textEditorFile.Text = CombineFileName()
                ? PathHelper.Combine(PartCombineStrategy.NonNullOnly, m_defaultPath, m_fileName)
                : m_defaultPath;

            if (m_grid != null)
            {
                GridUtils.LoadProfile(m_grid, Model.EntityID.Value);
            }
        }

        /// <summary>
        /// Calls ConfigureFormat first so a .txt default exists before any format is picked. It
        /// then adds a folder button, validates on Enter and creates the shared error tooltip,
        /// which has no title.
        /// </summary>
        public void Configure(UltraTextEditor textEditorFile)
        {
            ConfigureFormat();
            m_textEditorFile = textEditorFile;

            var buttonProvider = new EditorButton("buttonDirectory");

            buttonProvider.Appearance.Image = ResourceProvider.LoadImage("folder_open");
            buttonProvider.Appearance.ImageHAlign = HAlign.Center;

            EditorButton buttonTemplate = buttonProvider;
            buttonTemplate.Click += buttonDirectory_Click;
            textEditorFile.ButtonsRight.Add(buttonTemplate);
            textEditorFile.KeyDown += textEditor_KeyDown;

            m_tooltip = new ToolTip(this)
            {
                DisplayStyle = ToolTipDisplayStyle.BalloonTip,
                ToolTipImage = ToolTipImage.Error
            };
        }

        /// <summary>
        /// Only Enter triggers validation; the result is not used here.
        /// </summary>
        private void textEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                CheckForInvalidChars();
            }
        }


        /// <summary>
        /// Cancelling either dialog leaves the editor text unchanged.
        /// </summary>
        private void buttonDirectory_Click(object sender, EventArgs e)
        {
            // The save-file branch requires CombineFileName to return true; otherwise the
            // folder-browser branch runs.
            if (CombineFileName())
            {
                SaveFileDialog dialog = new SaveFileDialog
                {
                    InitialDirectory = Directory.Exists(PathHelper.GetParentPath(m_textEditorFile.Text.Trim()))
                        ? m_textEditorFile.Text
                        : m_defaultPath,
                    FileName = m_fileName,
                    DefaultExt = "zip",
                    Filter = "Архив|*.zip|Текстовый файл|*.txt"
                };

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                m_textEditorFile.Text = dialog.FileName;
            }
            else
            {
                // Starts at the trimmed editor text when it names an existing folder, otherwise at
                // the default folder.
                FolderBrowserDialog dialog = new FolderBrowserDialog
                {
                    SelectedPath = Directory.Exists(m_textEditorFile.Text.Trim())
                        ? m_textEditorFile.Text.Trim()
                        : m_defaultPath
                };

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                m_textEditorFile.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// The version editor is enabled only for MINFIN.
        /// </summary>
        private void FormatsCombo_ValueChanged(object sender, EventArgs e)
        {
            string fileType = ((UltraComboEditor) sender).SelectedItem.DataValue.ToString();

            
            ultraNumericEditor1.Enabled = (fileType == "MINFIN");

            switch (fileType)
            {
                case "MINFIN":
                    ConfigureExportFormat("MinFin");
                    break;
                case "SVOD":

                    // Without "VERSION_FILE" the file name is not recomputed here; the choice is
                    // passed to ExportFormat subscribers instead.
                    if (Data.ExtendedProperties.ContainsKey("VERSION_FILE"))
                        ConfigureExportFormat("Svod");
                    else
                        ExportFormat?.Invoke(this, new ExportFormatEventArgs { ExportFormat = "Svod" });

                    break;
                case "SVOD_TXT":
                    ConfigureExportFormat("SvodTxt");
                    break;
            }
        }

        /// <summary>
        /// Binds the table, applies the schema to band 0 and makes every column read-only.
        /// </summary>
        public void Configure(UltraGrid grid, DataTable dataTable, 
            Dictionary<string, string> visualSchema, UltraToolbarsManager toolbar)
        {
            m_grid = grid;
            GridUtils.Configure(grid);

            grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            grid.DataSource = dataTable;
            ApplyVisualSchema(grid, visualSchema);

            foreach (UltraGridColumn column in grid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = CellClickAction.EditAndSelectText;
                // Cells can be entered and their text selected and copied, but not edited.
                column.CellActivation = Activation.ActivateOnly;
            }
        }

        /// <summary>
        /// A null schema leaves the grid untouched. Bool columns are not turned into check boxes
        /// here.
        /// </summary>
        public static void ApplyVisualSchema(UltraGrid grid, Dictionary<string, string> visualSchema)
        {
            if (visualSchema == null) return;
            ApplyVisualSchema(grid.DisplayLayout.Bands[0], visualSchema, false);
        }


        /// <summary>
        /// Hides every column first, so only schema keys found in the band stay visible. A null
        /// schema returns before anything is hidden.
        /// </summary>
        public static void ApplyVisualSchema(UltraGridBand band, Dictionary<string, string> visualSchema, bool configureCheck)
        {
            if (visualSchema == null) return;

            ColumnsCollection columns = band.Columns;
            foreach (UltraGridColumn column in columns)
            {
                // Hidden columns are also kept out of the column chooser until the schema
                // re-enables them.
                column.Hidden = true;
                column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                
                if (column.DataType == typeof(DateTime))
                    column.Style = ColumnStyle.Date;

                if (configureCheck && column.DataType == typeof(bool))
                {
                    column.Style = ColumnStyle.CheckBox;
                    column.CellClickAction = CellClickAction.RowSelect;
                    column.CellActivation = Activation.AllowEdit;
                }
            }

            // Each schema key is matched exactly, then in upper case, then in lower case; keys
            // with no match are skipped.
            foreach (var pair in visualSchema)
            {
                string key = string.Empty;
                if (columns.Exists(pair.Key))
                {
                    key = pair.Key;
                }
                else if (columns.Exists(pair.Key.ToUpper()))
                {
                    key = pair.Key.ToUpper();
                }
                else if (columns.Exists(pair.Key.ToLower()))
                {
                    key = pair.Key.ToLower();
                }

                if (!string.IsNullOrEmpty(key) && columns.Exists(key))
                {
                    UltraGridColumn column = columns[key];
                    column.Hidden = false;
                    column.Header.Caption = pair.Value;
                    if (column.Key != "CHECKED")
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;
                    // Position is the key's index in the schema, e.g. "NAME" is at 1 in
                    // Configure's schema.
                    column.Header.VisiblePosition = visualSchema.Keys.ToList().IndexOf(pair.Key);
                }
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: empty path, invalid path characters,
        /// missing directory, then invalid file-name characters. Each failure except a declined
        /// directory shows the balloon.
        /// </summary>
        public bool CheckForInvalidChars()
        {
            if (string.IsNullOrEmpty(m_textEditorFile.Text.Trim()))
            {
                ShowError(m_textEditorFile, "Введите путь к файлу", m_tooltip);
                return false;
            }

            if (PathHelper.CheckInvalidPathChars(m_textEditorFile.Text).Any())
            {
                ShowError(m_textEditorFile, $"Путь к файлу не должен содержать запрещенные символы:\r\n {StringHelper.ToString(PathHelper.PATH_INVALID_CHARS, " ")}", m_tooltip);
                return false;
            }

            // For the "show-list-export" entity the text is the directory itself; otherwise its
            // parent folder is checked.
            string directory = Model.EntityID.Value == "show-list-export" ? m_textEditorFile.Text : PathHelper.GetParentPath(m_textEditorFile.Text);
            if (!Directory.Exists(directory))
            {
                // Only Yes creates the folder and continues; No or Ignore cancels the export.
                if (ChooseBox.Show("Указанной директории не существует. Создать?", "", ChooseBoxButtons.YesNoIgnore, ChooseIcons.Question) ==
                    ChooseBoxDialogResult.Yes)
                {
                    PathHelper.CreateDirectory(directory);
                }
                else
                {
                    return false;
                }
            }

            // File-name characters are checked only when the text is treated as a full file path.
            if (Model.EntityID.Value != "show-list-export" && PathHelper.CheckInvalidFileNameChars(System.IO.Path.GetFileName(m_textEditorFile.Text)).Any())
            {
                ShowError(m_textEditorFile, $"Путь к файлу не должен содержать запрещенные символы:\r\n {StringHelper.ToString(PathHelper.FILE_INVALID_CHARS, " ")}", m_tooltip);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when validation fails or when Export has no subscribers.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (!CheckForInvalidChars()) return;


            if (Export != null)
            {
                string item = FormatsCombo.SelectedItem.DataValue.ToString();
                string type;
                // Maps the combo code to the same strings ConfigureExportFormat uses; an unknown
                // code throws.
                switch (item)
                {
                    case "MINFIN":
                        type = "MinFin";
                        break;
                    case "SVOD":
                        type = "Svod";
                        break;
                    case "SVOD_TXT":
                        type = "SvodTxt";
                        break;
                    default:
                        throw new Exception($"Не описан экспорт формата {item}");
                }
                // Sends every non-group-by grid row, whether or not it is selected.
                Export(this, new ExportEventArgs
                {
                    SelectedRows = baseSvodGrid1.UltraGrid.Rows.GetAllNonGroupByRows().Select(r => r.GetDataRow()).ToArray(),
                    ExportFormat = type
                });
            }
        }

        #region Overrides


        public override void Draw(IViewState viewState)
        {
            // Configure must run before the base drawing so the grid, toolbar and default path
            // exist first.
            Configure();
            base.Draw(viewState);
        }


        #endregion Overrides

        #region Disposable

        /// <summary>
        /// Disposes designer components when disposing is true, then the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Disposable




        #region Designer
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.TextEditorFile = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.baseLabel1 = new Allabex.Core.WinViews.Abstract.BaseControls.BaseLabel();
            this.FormatsCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.baseSvodGrid1 = new Allabex.Core.WinViews.Controls.KSCtrlGrid2();
            this.PanelSelect = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.TextEditorFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormatsCombo)).BeginInit();
            this.ksPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            this.PanelSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextEditorFile
            // 
            this.TextEditorFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.TextEditorFile.Location = new System.Drawing.Point(0, 0);
            this.TextEditorFile.Name = "TextEditorFile";
            this.TextEditorFile.Size = new System.Drawing.Size(750, 21);
            this.TextEditorFile.TabIndex = 16;
            // 
            // baseLabel1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.TextVAlignAsString = "Middle";
            this.baseLabel1.Appearance = appearance1;
            this.baseLabel1.Location = new System.Drawing.Point(12, 96);
            this.baseLabel1.Name = "baseLabel1";
            this.baseLabel1.Size = new System.Drawing.Size(110, 23);
            this.baseLabel1.TabIndex = 23;
            this.baseLabel1.Text = "Формат выгрузки";
            // 
            // FormatsCombo
            // 
            this.FormatsCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.FormatsCombo.Location = new System.Drawing.Point(270, 145);
            this.FormatsCombo.Name = "FormatsCombo";
            this.FormatsCombo.Size = new System.Drawing.Size(135, 21);
            this.FormatsCombo.TabIndex = 24;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.ultraNumericEditor1);
            this.ksPanel1.Controls.Add(this.baseSvodGrid1);
            this.ksPanel1.Controls.Add(this.PanelSelect);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 21);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(750, 241);
            this.ksPanel1.TabIndex = 29;
            // 
            // ultraNumericEditor1
            // 
            this.ultraNumericEditor1.Location = new System.Drawing.Point(412, 88);
            this.ultraNumericEditor1.MaskInput = "nn";
            this.ultraNumericEditor1.MaxValue = ((object)(99));
            this.ultraNumericEditor1.MinValue = ((object)(0));
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(58, 21);
            this.ultraNumericEditor1.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ultraNumericEditor1.TabIndex = 35;
            // 
            // baseSvodGrid1
            // 
            this.baseSvodGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseSvodGrid1.Location = new System.Drawing.Point(0, 0);
            this.baseSvodGrid1.Name = "baseSvodGrid1";
            this.baseSvodGrid1.ProfileKey = null;
            this.baseSvodGrid1.Size = new System.Drawing.Size(750, 207);
            this.baseSvodGrid1.TabIndex = 32;
            // 
            // PanelSelect
            // 
            this.PanelSelect.AutoScroll = false;
            this.PanelSelect.Controls.Add(this.ButtonOK);
            this.PanelSelect.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelSelect.Location = new System.Drawing.Point(0, 207);
            this.PanelSelect.Name = "PanelSelect";
            this.PanelSelect.Size = new System.Drawing.Size(750, 34);
            this.PanelSelect.TabIndex = 31;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(673, 5);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(72, 23);
            this.ButtonOK.TabIndex = 3;
            this.ButtonOK.Text = "Экспорт";
            // 
            // SvodShowListExportViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Caption = "Экспорт";      
            this.ClientSize = new System.Drawing.Size(750, 262);
            this.Controls.Add(this.ksPanel1);
            this.Controls.Add(this.FormatsCombo);
            this.Controls.Add(this.baseLabel1);
            this.Controls.Add(this.TextEditorFile);
            this.Name = "SvodShowListExportViewUI";
            this.Text = "Экспорт";
            ((System.ComponentModel.ISupportInitialize)(this.TextEditorFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormatsCombo)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            this.PanelSelect.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Designer
    }
}
