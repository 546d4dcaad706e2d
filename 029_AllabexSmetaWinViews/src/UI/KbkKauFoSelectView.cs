/*
 * Lets the user pick one row from KBK, KFO and KAU lookup grids that are built from the document
 * schema, and passes the picked record back through the dictionary arguments when the dialog
 * closes. Draw keeps the view state and wires every grid for read-only, filterable use with
 * double-click acceptance. OnShown binds the grids only after the form is on screen. The
 * dictionary toolbar button switches the table views between unfiltered and filtered. On closing,
 * the result is written into the arguments: the cancel flag, plus the selected records from
 * GetSelectedRecords when the form was accepted.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Data;
using Allabex.Core.DomainObjects;
using Allabex.Core.Utilities;
using Allabex.Core.ViewDebugging;
using Allabex.Core.ViewDebugging.Utilities;
using Allabex.Core.ViewDebugging.WinTools.ViewAbout;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.WinViews.UltraExtenders;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.ViewStates;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading.Tasks;
using Allabex.Core.ViewDebugging.WinTools.Debugger;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainModels;
using Allabex.Core.Views.Events;
using Allabex.Core.Utilities.Printing.PrintAdapters;
using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews.Personalization;
using Allabex.Utilities;
using Allabex.Smeta.DomainControllers.Presenters;

namespace Allabex.Smeta.WinViews.UI {
    /// <summary>
    /// Вид выбора КБК, КФО, КАУ
    /// </summary>
    public class KbkKauFoSelectView : DocumentEditView, IKbkKauFoSelectView {
        /// <summary>Состояние вида</summary>
        private KbkKauFoSelectViewState m_viewState;
        /// <summary>
        /// Held apart from the view state so that the closing code can still fill the selection
        /// result, and only replaced when Draw receives a state of the expected type.
        /// </summary>
        private DictionaryArguments m_dictionaryArguments;

        /// <summary>DataSet</summary>
        private DataSet Data { get { return ((RelationalOutcome)Model.Outcome).Data; } }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ksWinControlBuilder"></param>
        public KbkKauFoSelectView(KSWinControlBuilder ksWinControlBuilder) :
            base(ksWinControlBuilder) {
            // Builds the bottom panel. The OK and Cancel buttons carry DialogResult values that
            // OnFormViewClosingAsync later reads.
            InitializeComponent();
        }

        /// <summary>
        /// Задать иконку формы.
        /// Перегружается в формах
        /// </summary>
        protected override void SetIcon() {
            // The icon comes from a named image resource and is converted to a form icon.
            Icon = ResourceProvider.LoadImage(@"get_dictionary").ToIcon();
        }

        /// <summary>
        /// Событие - Нажата кнопка на панели инструментов
        /// </summary>
        protected override async Task OnToolClickAsync(object sender, ToolbarEventArgs e) {
            // Every other toolbar key goes to the base handler; only this key toggles filtering.
            if (e.ToolKey == "BUTTON_DICTIONARY") {
                // Сброс фильтров, либо возврат к сохранённому состоянию
                var checkedState = !e.ToolChecked;
                // Row 0 of table 0 names the table behind the mode-specific grid, so table 0 must
                // have at least one row with a "mode" column.
                var modeTableName = Data.Tables[0].Rows[0]["mode"].ToString();
                // When the tool reports itself unchecked, both views lose their filters. When it
                // reports checked, the presenter filter and the HIDDEN filter are applied again.
                if (checkedState) {
                    Data.Tables[1].DefaultView.RowFilter = null;
                    Data.Tables[modeTableName].DefaultView.RowFilter = null;
                } else {
                    var filter = KbkKauFoSelectPresenter.GetFilter(Model, m_viewState);
                    if (!string.IsNullOrEmpty(filter)) {
                        // An empty presenter filter leaves table 1's current filter in place
                        // rather than clearing it.
                        Data.Tables[1].DefaultView.RowFilter = filter;
                    }
                    // The HIDDEN=0 filter is applied only when that column exists, because a
                    // RowFilter on an unknown column would fail.
                    if (Data.Tables[modeTableName].Columns.Contains("HIDDEN")) {
                        Data.Tables[modeTableName].DefaultView.RowFilter = "HIDDEN=0";
                    }
                }

                // Whether the alias "2" grid shows the empty-data message depends on the row count
                // of table 1's filtered view.
                var grid4 = GetGridControlByAlias("2");
                if (grid4 != null) {
                    if (Data.Tables[1].DefaultView.Count == 0) {
                        grid4.ShowNullText(m_viewState.DictionaryArguments.AlternativeEmptyDataMessage, m_viewState.DictionaryArguments.ShowEmptyMessageAsLink);
                    } else {
                        grid4.HideNullText();
                    }
                }

                // The as-cast gives null when no grid exists for the mode table, and the
                // empty-message update is then skipped.
                var gridModeTable = GetGridControl(modeTableName) as KSGrid2;
                if (gridModeTable != null) {
                    if (Data.Tables[modeTableName].DefaultView.Count == 0) {
                        gridModeTable.ShowNullText(m_viewState.DictionaryArguments.AlternativeEmptyDataMessage, m_viewState.DictionaryArguments.ShowEmptyMessageAsLink);
                    } else {
                        gridModeTable.HideNullText();
                    }
                }
            } else
                await base.OnToolClickAsync(sender, e);
        }

        /// <summary>
        /// Перерисовать вид
        /// </summary>
        /// <param name="viewState"></param>
        public override void Draw(IViewState viewState) {
            /* запоминаем состояние вида */
            m_viewState = viewState as KbkKauFoSelectViewState;
            // A state of another type leaves m_viewState null but keeps the previous dictionary
            // arguments.
            if (m_viewState != null) {
                m_dictionaryArguments = m_viewState.DictionaryArguments;
            }

            // The grids are created by the base Draw, so they can be found only after this call.
            base.Draw(viewState);
           
            // Необходимо переопределить действия двойного клика в гридах
            foreach (Control c in ControlUtils.FindControls(this, c => c is KSGrid2, true, true)) {
                var grid = (KSGrid2)c;
                // Double-clicking a data cell accepts the dialog. The handler is removed again in
                // OnFormViewClosed.
                grid.UltraGrid.DoubleClickCell += grid_DoubleClickCell;

                grid.UltraGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
                // Row filtering in the grid is enabled but kept separate from group filtering.
                grid.SyncFilterWithGroup = false;

                GridUtils.SubscribeToKeyPress(grid.UltraGrid);
            }           
        }

        /// <summary>
        /// Подготовить контрол к работе
        /// </summary>
        protected override void PrepareControl(IKSControl control, DocumentSchemaOutcome2 documentSchema) {
            // Every grid is read-only because the view is used only to pick a row.
            if (control is KSGrid2) {
                ((KSGrid2)control).ReadOnly = true;
            }
            if (control is KSTabControl) {
                ((KSTabControl)control).SelectedTabChanged += tabControl_SelectedTabChanged;
            }

            // Grids and tab controls are adjusted before the base preparation runs.
            base.PrepareControl(control, documentSchema);
        }

        protected override void OnShown(EventArgs e) {
            // привязка данных к гриду после отмалвания вида
            // если привязать дату до, то выбранное значение в гриде позиция в гриде не подсветится/не будет активной
            // так же вторая причина это то что цифры в гриде после формы выравниваются по центру, почему то
            var grid4 = GetGridControlByAlias("2");
            if (grid4 != null) {
                // Setting DataSource to the DefaultView ties the grid to RowFilter, so the filters
                // changed in OnToolClickAsync show at once.
                grid4.UltraGrid.ResetBindings();
                grid4.UltraGrid.DataSource = (object)Data.Tables[grid4.GridSchema.TableName].DefaultView;  
                if (Data.Tables[grid4.GridSchema.TableName].DefaultView.Count == 0) {
                    grid4.ShowNullText(m_viewState.DictionaryArguments.AlternativeEmptyDataMessage, m_viewState.DictionaryArguments.ShowEmptyMessageAsLink);
                }
            }

            // The mode table name is read the same way as in OnToolClickAsync, with the same
            // precondition on table 0.
            var modeTableName = Data.Tables[0].Rows[0]["mode"].ToString();
            var gridModeTable = GetGridControl(modeTableName) as KSGrid2;
            if (gridModeTable != null) {
                gridModeTable.UltraGrid.ResetBindings();
                gridModeTable.UltraGrid.DataSource = (object)Data.Tables[modeTableName].DefaultView;
                if (Data.Tables[gridModeTable.GridSchema.TableName].DefaultView.Count == 0) {
                    gridModeTable.ShowNullText(m_viewState.DictionaryArguments.AlternativeEmptyDataMessage, m_viewState.DictionaryArguments.ShowEmptyMessageAsLink);
                }
            }

            // Both grids are bound before the base OnShown runs.
            base.OnShown(e);

            // Если таблица - КФО пустая либо отключено условие отбора, то ставим фокус на первую вкладку
            if (grid4 != null) {
                // The tab is switched when grid "2" has no rows, or when table 0 has a CONF_OFF
                // column whose value in row 0 is "1". A null or empty value does not count.
                if (Data.Tables[grid4.GridSchema.TableName].DefaultView.Count == 0 || (
                    Data.Tables[0].Columns.IndexOf("CONF_OFF") >= 0 && 
                    !Data.Tables[0].Rows[0]["CONF_OFF"].IsNullOrDBNullOrEmpty() && 
                    Data.Tables[0].Rows[0]["CONF_OFF"].ToString() == "1")) {
                    var kSTabControl = DataPanel.Controls.OfType<KSTabControl>().FirstOrDefault();
                    if (kSTabControl != null && kSTabControl.Tabs.Count > 0) {
                        // Only tabs with Index greater than 0 that are visible can match, so the
                        // tab at index 0 is never chosen. When none matches, FirstOrDefault yields
                        // null.
                        kSTabControl.SelectedTab = kSTabControl.Tabs.OfType<UltraTab>().FirstOrDefault(t => t.Index > 0 && t.Visible);
                    }
                }
            }
        }

        #region Обработчики
        private void grid_DoubleClickCell(object sender, DoubleClickCellEventArgs e) {
            // Clicks on headers or other non-data cells are ignored.
            if (e != null && e.Cell != null) {
                if (e.Cell.IsDataCell) {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    // A modal form closes by itself once DialogResult is set; a form shown
                    // modelessly has to be closed explicitly.
                    if(!IsModal)
                    Close();
                }
            }
        }

        /// <summary>
        /// Undoes the handlers added in Draw and PrepareControl, searching the same control tree.
        /// </summary>
        protected override void OnFormViewClosed(FormClosedEventArgs e) {
            
            // Отписка от событий
            foreach (Control c in ControlUtils.FindControls(this, c => c is KSGrid2, true, true)) {
                var grid = (KSGrid2)c;
                grid.UltraGrid.DoubleClickCell -= grid_DoubleClickCell;
            }

            // Отписка от событий
            foreach (Control c in ControlUtils.FindControls(this, c => c is KSTabControl, true, true)) {
                var tab = (KSTabControl)c;
                tab.SelectedTabChanged -= tabControl_SelectedTabChanged;
            }

            base.OnFormViewClosed(e);
        }

        private void tabControl_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e) {
            var ctl = (UltraGrid)((UltraTabControl)sender).SelectedTab.TabPage.Controls.OfType<KSGrid2>().FirstOrDefault();
            ctl.Focus();
        }


        protected override async Task OnFormViewClosingAsync(FormClosingEventArgs e) {
            // The base closing logic runs first and may cancel the close.
            await base.OnFormViewClosingAsync(e);

            // Проверяем у формы ИД. Если закрылась из-за ошибки в коде - ИД = null
            if (e.Cancel) {
                // A cancelled close leaves the dictionary arguments untouched.
                return;
            }
            // если вид принят обработался как диалоговое окно, передаем выбраные записи
            if (m_dictionaryArguments != null) {
                // Any result other than OK, for example from Cancel or the window close button,
                // marks the following steps to be skipped and clears the selection.
                m_dictionaryArguments.CancelNextPlugins = DialogResult != DialogResult.OK;
                m_dictionaryArguments.SelectedRecords = m_dictionaryArguments.CancelNextPlugins ? null : GetSelectedRecords();
            }
        }

        /// <summary>
        /// Starts from the default grid. If that grid is hidden, it switches to the first visible
        /// grid in the linear control list. Returns null when there is no grid at all.
        /// </summary>
        private List<Dictionary<string, object>> GetSelectedRecords() {
            var gridControl = GetGridControl();
            if (gridControl != null && !gridControl.Visible) {
                foreach (IKSControl c in m_linearControlsCollection) {
                    if (c is KSGrid2 && ((KSGrid2)c).Visible) {
                        gridControl = (KSGrid2)c;
                        break;
                    }
                }
            }
            if (gridControl != null) {
                var selectedRecords = new List<Dictionary<string, object>>();
                // Only single-record selection fills the list. Any other selection mode returns an
                // empty list.
                if (m_viewState.Selection == Selection.SingleRecord) {
                    // A negative Index (for example on a special row) adds nothing, so the list
                    // stays empty.
                    if (gridControl.UltraGrid.ActiveRow != null && gridControl.UltraGrid.ActiveRow.Index >= 0) {
                        var dataRow = GridUtils.GetDataRow(gridControl.UltraGrid.ActiveRow);
                        selectedRecords.Add(MacroUtils.BuildDictionaryRecordResult(dataRow));
                    }
                    // When the pick comes from a grid other than alias "2", the presenter clears
                    // the mapping in the arguments.
                    if (gridControl.TableAlias != "2") {
                        KbkKauFoSelectPresenter.ClearMapping(m_dictionaryArguments);
                    } else if (selectedRecords.Count == 1) {
                        // A single pick from grid "2" is tagged with a MAIN_TABLE key so the
                        // receiver can tell it came from that grid.
                        selectedRecords[0].Add("MAIN_TABLE", "MAIN_TABLE");
                    }
                }
                return selectedRecords;
            }
            return null;
        }
        #endregion

        #region Designer

        /// <summary>
        /// Components container that Dispose releases. The designer code here creates no components
        /// in it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public Allabex.Core.WinViews.Controls.KSPanel panelSelectable;
        private Infragistics.Win.Misc.UltraButton ubCancel;
        private Infragistics.Win.Misc.UltraButton ubOK;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only managed components are released, and only when disposing explicitly.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelSelectable = new Allabex.Core.WinViews.Controls.KSPanel();
            this.ubCancel = new Infragistics.Win.Misc.UltraButton();
            this.ubOK = new Infragistics.Win.Misc.UltraButton();
            this.panelSelectable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelSelectable
            // 
            this.panelSelectable.AutoScroll = false;
            this.panelSelectable.Controls.Add(this.ubCancel);
            this.panelSelectable.Controls.Add(this.ubOK);
            this.panelSelectable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSelectable.Location = new System.Drawing.Point(0, 294);
            this.panelSelectable.Name = "panelSelectable";
            this.panelSelectable.Size = new System.Drawing.Size(599, 34);
            this.panelSelectable.TabIndex = 22;
            this.panelSelectable.UseBeginInvokeOnSizeChanged = false;
            // 
            // ubCancel
            // 
            this.ubCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ubCancel.Location = new System.Drawing.Point(516, 6);
            this.ubCancel.Name = "ubCancel";
            this.ubCancel.Size = new System.Drawing.Size(75, 23);
            this.ubCancel.TabIndex = 3;
            this.ubCancel.Text = "Отмена";
            this.ubCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // ubOK
            // 
            this.ubOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ubOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ubOK.Location = new System.Drawing.Point(435, 6);
            this.ubOK.Name = "ubOK";
            this.ubOK.Size = new System.Drawing.Size(75, 23);
            this.ubOK.TabIndex = 2;
            this.ubOK.Text = "ОК";
            this.ubOK.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // KbkKauFoSelectView
            // 
            this.AcceptButton = this.ubOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ubCancel;
            this.ClientSize = new System.Drawing.Size(599, 328);
            this.Controls.Add(this.panelSelectable);
            this.Name = "KbkKauFoSelectView";
            this.Text = "KbkKauFoSelectView";
            this.panelSelectable.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        #endregion
    }
}
