/*
 * A document edit form for a summary report that adds an attributes grid below the base form and
 * tracks unsaved edits with an asterisk in the window title. Draw runs Configure before the base
 * drawing, and Configure binds the grid to tables in the model's RelationalOutcome data set. For a
 * new document the grid edits the ATTRIBUTES table, whose ExtendedProperties hold per-column
 * settings keyed by column name. For an existing document it shows a read-only row parsed from the
 * report's ATTRIBUTE_LABEL text. Grid events open linked dictionaries, limit typed values, and
 * feed SetEditState, which enables the save button and marks the title.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Data;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainObjects;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Utils;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;
using ApplicationContext = Allabex.Core.ApplicationContext;
using Control = System.Windows.Forms.Control;

namespace Allabex.Smeta.WinViews.UI
{
    public class SvodEditView : DocumentEditView, ISvodEditView
    {
        /// <summary>
        /// Maps short attribute names found in ATTRIBUTE_LABEL to longer header captions; names not
        /// in the map are used as they are.
        /// </summary>
        private readonly Dictionary<string, string> m_dictShortName;

        private Appearance m_boldAppearance;
        /// <summary>
        /// Starts true, so edit tracking is on unless a subclass turns it off through IsEdit.
        /// </summary>
        private bool m_isEdit = true;

        private System.ComponentModel.IContainer components;
        private UltraGrid GridAttributes;
        private UltraLabel LabelAttributes;

        public SvodEditView(KSWinControlBuilder ksWinControlBuilder) : base(ksWinControlBuilder)
        {
            InitializeComponent();

            m_dictShortName = new Dictionary<string, string>
            {
                { "УТВЧ", "Утвержденная численность" },
                { "ВД", "Вид деятельности" },
                { "ВЗ", "Вид задолженности" },
                { "ПРЦ", "Процент исполнения менее" },
                { "ПРП", "Признак платежа" },
                { "Лиц.счет", "Лицевой счет" },
                { "Тип", "Тип информации" },
                { "Возврат БО", "Расчет возвратов БО" },
                { "ДАТА", "Дата(декада)" },
                { "Код СБУ", "Код счёта бюджетного учёта" },
                { "Номер обращения", "Номер обращения за выделением необходимых средств на выплату страхового возмещения" },
                { "ВидФинОб", "Вид финансового обеспечения" },
                { "Наименование", "Наименование финансового обеспечения" },
                { "АДМ", "Справочник администраторов" }
            };
        }

        /// <summary>
        /// Created once on first use and then shared by every code column, so all of them point to
        /// the same Appearance object.
        /// </summary>
        private Appearance BoldAppearance => m_boldAppearance ?? (m_boldAppearance = new Appearance { FontData = { Bold = DefaultableBoolean.True } });
        protected bool IsEdit
        {
            get { return m_isEdit; }
            set { m_isEdit = value; }
        }

        /// <summary>
        /// Raised for any column change in the bound ATTRIBUTES table, so every cell edit marks the
        /// document as edited.
        /// </summary>
        private void gridSource_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            SetEditState( true );
        }

        /// <summary>
        /// DataTable.GetChanges returns null when nothing has changed. In that case the whole
        /// ATTRIBUTES_TASK table is returned; otherwise only the changed rows are.
        /// </summary>
        public DataTable GetReportAttr()
        {
            DataTable changedTask = ((RelationalOutcome)Model.Outcome).Data.Tables["ATTRIBUTES_TASK"].GetChanges();
            return changedTask ?? ((RelationalOutcome)Model.Outcome).Data.Tables["ATTRIBUTES_TASK"];
        }

        /// <summary>
        /// When IsEdit is false, nothing happens. When the save button does not exist or is hidden,
        /// the title is left unchanged too.
        /// </summary>
        public virtual void SetEditState(bool edited)
        {
            if ( !IsEdit )
                return;

            if ( ToolbarView == null )
                throw new Exception("Не задан менеджер панелей инструментов с кнопкой сохранения.");

            if ( !SetEnable("SVOD_LIST_BUTTON_SAVE", edited) )
                return;

            SetText(edited);
        }

        /// <summary>
        /// Returns true only when the tool exists and is visible, so a hidden button is never
        /// enabled.
        /// </summary>
        private bool SetEnable(string key, bool enable)
        {
            if ( UltraToolbarsManager.Tools.Exists( key ) && UltraToolbarsManager.Tools[key].SharedProps.Visible )
            {
                UltraToolbarsManager.Tools[key].SharedProps.Enabled = enable;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The title is a control property, so a call from another thread is passed to the UI
        /// thread with Invoke.
        /// </summary>
        private void SetText(bool edited)
        {
            if ( InvokeRequired )
            {
                Action<bool> setTextInternalDelegate = SetTextInternal;
                Invoke(setTextInternalDelegate, edited);
                return;
            }

            SetTextInternal( edited );
        }

        /// <summary>
        /// Adds or removes at most one trailing asterisk, so repeated calls with the same flag
        /// change nothing.
        /// </summary>
        private void SetTextInternal( bool edited )
        {
            if ( edited && !Text.EndsWith("*", StringComparison.InvariantCultureIgnoreCase) )
                Text = Text + "*";

            else if ( !edited && Text.EndsWith("*", StringComparison.InvariantCultureIgnoreCase) )
                Text = Text.Substring( 0, Text.Length - 1 );
        }

        /// <summary>
        /// Needs Model.Outcome to be set already, because CreateFormAttributeTable reads its tables
        /// at the end.
        /// </summary>
        public void Configure()
        {
            GridUtils.Configure( GridAttributes );
            GridAttributes.Visible = true;
            GridAttributes.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            GridAttributes.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

            GridAttributes.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
            GridAttributes.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
            GridAttributes.DisplayLayout.Bands[0].ColHeaderLines = 1;
            GridAttributes.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.False;
            GridAttributes.DisplayLayout.EmptyRowSettings.ShowEmptyRows = false;
            // Handlers are added on each call, so calling Configure twice would make each event
            // fire twice.
            GridAttributes.DoubleClickCell += gridAttributes_DoubleClickCell;
            GridAttributes.BeforeExitEditMode += gridAttributes_BeforeExitEditMode;
            GridAttributes.MouseDown += gridAttributes_MouseDown;

            CreateFormAttributeTable();
        }

        /// <summary>
        /// Only data cells in dictionary-linked columns react to a double-click;
        /// CreateFormAttributeTable gives those columns an editor component and ActivateOnly.
        /// </summary>
        private void gridAttributes_DoubleClickCell( object sender, DoubleClickCellEventArgs e )
        {
            if ( !e.Cell.IsDataCell || e.Cell.Column.CellActivation == Activation.NoEdit || e.Cell.Column.EditorComponent == null )
                return;

            SelectDiction( e.Cell );
        }

        private void gridAttributes_MouseDown( object sender, MouseEventArgs e )
        {
            // Uses the element last entered by the mouse to find which cell was clicked.
            UIElement uiElement = ((UltraGrid)sender).DisplayLayout.UIElement.LastElementEntered;
            if ( uiElement == null )
                return;

            if ( !( uiElement.GetContext( typeof( UltraGridCell ) ) is UltraGridCell cell ) || !cell.IsDataCell || cell.Column.CellActivation == Activation.NoEdit || cell.Column.EditorComponent == null )
                return;

            UIElement cellElement = cell.GetUIElement();
            if ( cellElement == null )
                return;

            int left = cellElement.RectInsideBorders.X;
            int top = cellElement.RectInsideBorders.Y;
            // Opens the dictionary only for clicks in the rightmost 16 pixels of the cell, the
            // width of the editor button. For example, with left 100 and width 80, X from 165 to
            // 180 counts as a button click.
            if ( left <= e.X && e.X <= left + cell.Width && top <= e.Y && e.Y <= top + cell.Height && e.X > left + cell.Width - 16 )
            {
                SelectDiction( cell );
            }
        }

        /// <summary>
        /// The column's settings come from the bound table's ExtendedProperties under the column
        /// key. A DBNull LINK_DICTION means the column has no dictionary, and nothing is raised.
        /// </summary>
        private void SelectDiction(UltraGridCell cell)
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)((DataTable)cell.Band.Layout.Grid.DataSource).ExtendedProperties[cell.Column.Key];
            if ( !Allabex.Utilities.Utils.IsDBNull( dict["LINK_DICTION"] ) )
            {
                DictionaryArguments args = new DictionaryArguments
                {
                    DictionaryCode = dict["LINK_DICTION"].ToString(),
                    DictionaryName = cell.Column.Key,
                    ShowSelectForm = true,
                    ControlStateInfo = new ControlStateInfo
                    {
                        State = ControlState.Search
                    },
                    DoNotAnimate = true
                };

                // Passes the dictionary code and the column key, in search state, to the shared
                // dictionary handler.
                DictionaryCallEventHandler( null, args );
            }
        }

        /// <summary>
        /// Builds a read-only text editor with one 16-pixel image button on the right. Users pick
        /// values through the dictionary instead of typing them.
        /// </summary>
        public static UltraTextEditor GetControl()
        {
            UltraTextEditor utxtDictionary = new UltraTextEditor
            {
                ShowOverflowIndicator = false,
                ReadOnly = true,
                BorderStyle = UIElementBorderStyle.Solid,
            };
            EditorButton button = new EditorButton
            {
                Appearance = new Appearance { Image = ResourceProvider.LoadImage( "get_dictionary", null ), ImageHAlign = HAlign.Center, ImageVAlign = VAlign.Middle },
                Width = 16,
                Text = null
            };
            utxtDictionary.ButtonsRight.Add( button );

            return utxtDictionary;
        }

        /// <summary>
        /// Checks the typed text only when the column's TYPE_ATTRIBUTE is 0. TYPE_DATA 0 is treated
        /// as a number and 1 as text; other types pass unchecked.
        /// </summary>
        private static void gridAttributes_BeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
        {
            UltraGridCell cell = ((UltraGrid)sender).ActiveCell;
            if ( cell == null || !cell.IsDataCell )
                return;

            DataRow rowCells = GridUtils.GetDataRow( cell.Row );
            Dictionary<string, object> dict = (Dictionary<string, object>)rowCells.Table.ExtendedProperties[cell.Column.Key];

            if ( Convert.ToInt32( dict["TYPE_ATTRIBUTE"] ) != 0 )
                return;

            int lengthData = Convert.ToInt32( dict["LENGTH"] );
            string value = cell.Text;

            switch ( Convert.ToInt32( dict["TYPE_DATA"] ) )
            {
                case 0:
                    decimal temp;
                    // Text that does not parse as a decimal is replaced by 0 after a warning.
                    if ( !decimal.TryParse( value, out temp ) )
                    {
                        ChooseBox.Show( "Введенное значение не является числом", ApplicationContext.Current.ConnectionSettings.ComplexName,
                            ChooseIcons.Warning );
                        cell.Value = 0;
                        return;
                    }
                    // Counts decimals after a comma. With LENGTH 2, "3,14159" is cut to "3,14".
                    var valueParts = value.Split( ',' );
                    if ( valueParts.Length > 1 && valueParts[1].Length > lengthData )
                    {
                        ChooseBox.Show( "Количество знаков после запятой должно быть меньше " + ( lengthData + 1 ), ApplicationContext.Current.ConnectionSettings.ComplexName,
                            ChooseIcons.Warning );
                        cell.Value = valueParts[0] + "," + valueParts[1].Substring( 0, lengthData );
                        return;
                    }
                    break;
                case 1:
                    // With LENGTH 5, "abcdefg" becomes "abcde" after the warning.
                    if ( value.Length > lengthData )
                    {
                        ChooseBox.Show( "Количество символов должно быть меньше " + ( lengthData + 1 ), ApplicationContext.Current.ConnectionSettings.ComplexName,
                            ChooseIcons.Warning );
                        cell.Value = value.Substring( 0, lengthData );
                    }
                    break;
            }
        }

        public void CreateFormAttributeTable()
        {
            DataTable table = ((RelationalOutcome)Model.Outcome).Data.Tables["ATTRIBUTES"];

            // A new document gets an editable grid only when ATTRIBUTES_FORM has rows; otherwise
            // the grid and its label are hidden.
            if ( Model.IsNewDocument )
            {
                if ( ((RelationalOutcome)Model.Outcome).Data.Tables["ATTRIBUTES_FORM"].Rows.Count == 0 )
                {
                    GridAttributes.Visible = false;
                    LabelAttributes.Visible = false;
                    return;
                }

                // Removing the handler before adding it keeps it attached once if this method runs
                // again for the same table.
                table.ColumnChanged -= gridSource_ColumnChanged;
                table.ColumnChanged += gridSource_ColumnChanged;

                GridAttributes.DataSource = table;

                foreach ( UltraGridColumn column in GridAttributes.DisplayLayout.Bands[0].Columns )
                {
                    var tableColumn = (Dictionary<string, object>)table.ExtendedProperties[column.Key];
                    // Columns linked to a dictionary can be activated but not typed into; values
                    // come from the button editor. All other columns allow direct edits.
                    if ( !Allabex.Utilities.Utils.IsDBNull( tableColumn["LINK_DICTION"] ) )
                    {
                        column.CellClickAction = CellClickAction.CellSelect;
                        column.CellActivation = Activation.ActivateOnly;
                        column.Style = ColumnStyle.EmbeddableEditor;
                        column.ButtonDisplayStyle = ButtonDisplayStyle.Always;
                        column.EditorComponent = GetControl();
                    }
                    else
                        column.CellActivation = Activation.AllowEdit;

                    // IS_CODE is cast straight to bool, so every column's settings must hold a
                    // non-null boolean under that key.
                    if ( (bool)tableColumn["IS_CODE"] )
                        column.CellAppearance = BoldAppearance;
                }
            }
            else
            {
                // An existing document reads its attributes from the first cREPORTS row as
                // comma-separated "name=value" pairs.
                string attributeLabel = ((RelationalOutcome)Model.Outcome).Data.Tables["cREPORTS"].Rows[0]["ATTRIBUTE_LABEL"].ToString();
                if ( attributeLabel != "" )
                {
                    DataTable tableLabel = new DataTable();
                    // For example, "ВД=12,ПРЦ=Пусто" gives one row with the mapped headers, value
                    // "12" in the first and an empty string in the second, because the Пусто
                    // marker is shown as blank.
                    foreach ( string pair in attributeLabel.Split( ',' ) )
                    {
                        string nameHeader = pair.Substring( 0, pair.IndexOf( '=' ) );
                        if ( m_dictShortName.ContainsKey( nameHeader ) )
                            nameHeader = m_dictShortName[nameHeader];
                        tableLabel.Columns.Add( nameHeader );
                        // The single data row is added once, after the first column exists, and
                        // each later pair fills its own column in that row.
                        if ( tableLabel.Rows.Count == 0 )
                        {
                            tableLabel.Rows.Add();
                        }
                        if ( pair.Substring( pair.IndexOf( '=' ) + 1, pair.Length - pair.IndexOf( '=' ) - 1 ) != "Пусто" )
                            tableLabel.Rows[0][nameHeader] = pair.Substring( pair.IndexOf( '=' ) + 1, pair.Length - pair.IndexOf( '=' ) - 1 );
                        else
                            tableLabel.Rows[0][nameHeader] = "";
                    }
                    GridAttributes.DataSource = tableLabel;
                    // Clicks select the whole row, because this table is only for viewing.
                    GridAttributes.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                }
                else
                {
                    GridAttributes.Visible = false;
                    LabelAttributes.Visible = false;
                    return;
                }
                GridUtils2.AutoSizeColumnsByTextLength( GridAttributes, true );
                // Sets the grid height to the bottom of its only row plus a 20-pixel margin. This
                // needs a row to exist, which the empty-label branch above ensures by returning
                // early.
                GridAttributes.Height = GridAttributes.Rows[0].GetUIElement().Rect.Bottom + 20;

            }
        }

        /// <summary>
        /// Configuring first puts the grid in place before the base form draws, and
        /// SetEnableControl runs last because it needs the panel's controls already built.
        /// </summary>
        public override void Draw(IViewState viewState)
        {
            Configure();

            base.Draw(viewState);

            SetEnableControl();
        }

        /// <summary>
        /// Locks the report status control on new documents; the control is found in ksPanel1 by
        /// its key.
        /// </summary>
        public void SetEnableControl()
        {
            if ( Model.IsNewDocument )
            {
                this.ksPanel1.Controls["REPORT_SMETA_TEMPL_STATUS#Статус отчета"].Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the container from InitializeComponent before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the attributes grid and its label in ksPanel1 at fixed positions at the same
        /// height, with the grid stretching horizontally when the panel is resized.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "SvodEditView";

            GridAttributes = new UltraGrid();
            ((System.ComponentModel.ISupportInitialize)GridAttributes).EndInit();
            ksPanel1.Controls.Add(GridAttributes);
            GridAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            GridAttributes.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            GridAttributes.Location = new System.Drawing.Point(160, 165);
            GridAttributes.Name = "GridAttributes";
            GridAttributes.Size = new System.Drawing.Size(723, 63);
            GridAttributes.TabIndex = 77;
            GridAttributes.Text = "ultraGrid1";

            Appearance labelAppearance = new Appearance();
            labelAppearance.BackColorAlpha = Alpha.Transparent;
            labelAppearance.FontData.BoldAsString = "True";
            labelAppearance.TextVAlignAsString = "Middle";

            LabelAttributes = new UltraLabel();
            LabelAttributes.Appearance = labelAppearance;
            LabelAttributes.Font = new System.Drawing.Font("Arial", 9f);
            LabelAttributes.AutoSize = true;
            LabelAttributes.Location = new System.Drawing.Point(11, 165);
            LabelAttributes.Name = "LabelAttributes";
            LabelAttributes.Size = new System.Drawing.Size(57, 14);
            LabelAttributes.TabIndex = 78;
            LabelAttributes.Text = "Атрибуты";
            ksPanel1.Controls.Add(LabelAttributes);
        }
    }
}
