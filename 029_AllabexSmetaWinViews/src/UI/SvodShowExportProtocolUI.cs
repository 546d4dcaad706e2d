/*
 * Shows the export protocol of the model's SvodEODOutcome in a grid with a status icon per row.
 * Draw calls Configure, which sets toolbar and grid defaults, adds an IMAGE column at the front
 * and binds the Protocol data. It then applies a visual schema that hides every column and shows
 * only the listed ones, in list order, with Russian captions. As each row is initialized, its
 * ERROR value picks a shared success or error image for the IMAGE cell. The Close button only
 * raises CloseViewUI and leaves closing to its handlers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Views.Events;
using Allabex.Core.WinViews.UI.Abstract;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Smeta.DomainObjects.Outcomes;

namespace Allabex.Smeta.WinViews.UI
{
    public class SvodShowExportProtocolUI : NestedFormView, ISvodShowExportProtocolView
    {
        /// <summary>
        /// Shared by all instances and built once in the static constructor, so every row's status
        /// cell points at the same two appearance objects.
        /// </summary>
        private readonly static Infragistics.Win.Appearance MSuccessAppearance;
        private readonly static Infragistics.Win.Appearance MErrorAppearance;

        private UltraToolbarsManager m_toolbarsManager;

        private IContainer components;

        private System.Windows.Forms.Button buttonClose;

        private Allabex.Core.WinViews.Controls.KSPanel ksPanel1;

        private UltraGrid grid;

        private UltraToolbarsManager ToolbarsManager
        {
            // Created on first access and then reused for this view.
            get { return m_toolbarsManager ?? (m_toolbarsManager = ToolbarUtils.CreateToolbarsManager(this, true)); }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public SvodShowExportProtocolUI()
        {
            InitializeComponent();
        }

        public event ViewEventHandler<ISvodShowExportProtocolView, System.EventArgs> CloseViewUI;

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            if (CloseViewUI != null)
            {
                CloseViewUI(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Применяет к данным визуальную схему
        /// </summary>
        /// <param name="grid">Таблица в текущем представлении</param>
        /// <param name="visualSchema">Визуальная схема в виде пары словарей:(ключ-поля нового набора данных, значения-визуальные заголовки)</param>
        public static void ApplyVisualSchema(UltraGrid grid, Dictionary<string, string> visualSchema)
        {
            // A null schema leaves the grid untouched. Only band 0 is styled, and bool columns
            // keep their default style because configureCheck is false.
            if (visualSchema == null)
            {
                return;
            }
            ApplyVisualSchema(grid.DisplayLayout.Bands[0], visualSchema, false);
        }

        /// <summary>
        /// Применяет визульную схему к колонкам банда
        /// </summary>
        /// <param name="band">Банд</param>
        /// <param name="visualSchema">Визуальная схема</param>
        /// <param name="configureCheck">Делать ли чекбокс в колонке с ключом CHECKED?</param>
        public static void ApplyVisualSchema(UltraGridBand band, Dictionary<string, string> visualSchema, bool configureCheck)
        {
            if (visualSchema == null)
            {
                return;
            }
            // Two passes: every column is first hidden and kept out of the chooser, then only the
            // columns named in the schema are shown again.
            ColumnsCollection columns = band.Columns;
            //Пролистываем все колонки
            foreach (UltraGridColumn column in columns)
            {
                //прячем их все и запрещаем их выбирать в Column Chooser`e
                column.Hidden = true;
                column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                //если тип данных - дата, применяем морду маскед едита в дату
                if (column.DataType == typeof(System.DateTime))
                {
                    column.Style = ColumnStyle.DateTime;
                }
                //То же самое проделываем с колонкой бул и проставляем чекбоксы
                if (configureCheck && column.DataType == typeof(bool))
                {
                    column.Style = ColumnStyle.CheckBox;
                    column.CellClickAction = CellClickAction.Edit;
                    column.CellActivation = Activation.AllowEdit;
                }
            }
            //Работаем с визуальной схемой, приводим ключи к различным кейсам, они могут хранится не в линии
            foreach (KeyValuePair<string, string> pair in visualSchema)
            {
                // The lookup tries the key as written, then in upper case, then in lower case. For
                // example "file_name" finds a column "FILE_NAME" through ToUpper. If all three
                // miss, the key stays empty and that schema entry is skipped.
                string key = string.Empty;
                if (columns.Exists(pair.Key))
                {
                    key = pair.Key;
                }
                else
                {
                    if (columns.Exists(pair.Key.ToUpper()))
                    {
                        key = pair.Key.ToUpper();
                    }
                    else
                    {
                        if (columns.Exists(pair.Key.ToLower()))
                        {
                            key = pair.Key.ToLower();
                        }
                    }
                }


                if (!string.IsNullOrEmpty(key) && columns.Exists(key))
                {
                    UltraGridColumn column = columns[key];
                    //открываем видимость колонки, что бы ее видели
                    column.Hidden = false;
                    //Ставим визуальное название колонки
                    column.Header.Caption = pair.Value;
                    //Если это не колонка CHECKED - разрешаем выбирать ее в Column Chooser`e
                    if (column.Key != "CHECKED")
                    {
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;
                    }
                    //приводим заголовок в позицию колонки
                    column.Header.VisiblePosition = visualSchema.Keys.ToList().IndexOf(pair.Key);
                }
            }
        }

        private void Configure()
        {
            ToolbarUtils.Configure(ToolbarsManager, Text, false);
            GridUtils.Configure(grid);

            // Attached before the data source is set, so rows created by binding also get their
            // icons.
            grid.InitializeRow += grid_InitializeRow;

            UltraGridLayout displayLayout = grid.DisplayLayout;            
            displayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // The IMAGE column has no counterpart in the protocol data and only holds the icons
            // set in grid_InitializeRow.
            displayLayout.Bands[0].Columns.Insert(0, "IMAGE");

            SvodEODOutcome svodEODOutcome = (SvodEODOutcome) Model.Outcome;
            grid.DataSource = svodEODOutcome.Protocol;

            // The order of entries sets the column order and the values become the headers. IMAGE
            // has an empty caption.
            var visualSchema = new Dictionary<string, string>{
                {"FILE_NAME", "Файл"},                
                {"IMAGE", string.Empty},
                {"CODE", "Код"},
                {"NAME", "Наименование"},
                {"PERIOD", "Период"},
                {"BUDGET", "Бюджет"},
                {"ORGANIZATION", "Организация"},
                {"NOTE", "Комментарий"},
                {"HYPERLINK", "Ссылка"},
                {"DESCRIPTION", "Ошибка"}
            };
            // HYPERLINK cells are drawn as clickable links.
            displayLayout.Bands[0].Columns["HYPERLINK"].Style = ColumnStyle.URL;
            displayLayout.Override.HeaderPlacement = HeaderPlacement.RepeatOnBreak;
            ApplyVisualSchema(grid, visualSchema);

            // Every data row is expanded so any child rows show without a click.
            displayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow)
                .OfType<UltraGridRow>().ToList().ForEach(r =>
                {
                    r.Expanded = true;
                }
                );
        }

        private static void grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            UltraGridRow gridRow = e.Row;
            // Only the exact lowercase values "success" and "error" set an icon. Other text, or a
            // value the utility treats as empty, leaves the IMAGE cell with its default
            // appearance.
            object value = gridRow.GetCellValue("ERROR");
            if (!Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(value))
            {
                string error = value.ToString();
                switch (error)
                {
                    case "success":
                        gridRow.Cells["IMAGE"].Appearance = MSuccessAppearance;
                        break;
                    case "error":
                        gridRow.Cells["IMAGE"].Appearance = MErrorAppearance;
                        break;
                }
            }
        }

        public override void Draw(Allabex.Core.Views.ViewStates.IViewState viewState)
        {
            // The grid is configured on each Draw before the base view draws.
            Configure();
            base.Draw(viewState);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills an anchored panel, and the Close button is anchored bottom-right beneath
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = @"SvodShowExportProtocolUI";
            this.buttonClose = new System.Windows.Forms.Button();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(350, 290);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ksPanel1
            // 
            this.ksPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.grid);
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(429, 285);
            this.ksPanel1.TabIndex = 2;
            // 
            // grid
            // 
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(429, 285);
            this.grid.TabIndex = 5;
            // 
            // ShowProtocolViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Caption = "Протокол";
            this.ClientSize = new System.Drawing.Size(429, 317);
            this.Controls.Add(this.ksPanel1);
            this.Controls.Add(this.buttonClose);
            this.Name = "ShowProtocolViewUI";
            this.Text = "Протокол";
            this.ksPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Loads the two status images once for the whole type.
        /// </summary>
        static SvodShowExportProtocolUI()
        {
            var successAppearance = new Infragistics.Win.Appearance();
            successAppearance.Image = ResourceProvider.LoadImage("galka");
            successAppearance.ImageHAlign = HAlign.Center;
            successAppearance.ImageVAlign = VAlign.Middle;
            MSuccessAppearance = successAppearance;

            var errorAppearance = new Infragistics.Win.Appearance();
            errorAppearance.Image = ResourceProvider.LoadImage("failed");
            errorAppearance.ImageHAlign = HAlign.Center;
            errorAppearance.ImageVAlign = VAlign.Middle;
            MErrorAppearance = errorAppearance;
        }
    }

}
