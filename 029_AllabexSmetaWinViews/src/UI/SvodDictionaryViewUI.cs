/*
 * Shows a dictionary grid bound to the cAlias table of the model's relational outcome and reports
 * the chosen entry through the SaveSelection event. Draw runs Configure before the base draw: it
 * enables OK, binds the grid, hooks SaveResult to the OK click and lays out the columns. The model
 * must therefore already be an IDocumentListModel whose Outcome is a RelationalOutcome. A click on
 * OK sends the active row's LINK_DICTION_ROW value, while SaveOtbor sends its CODE value. OK and
 * Cancel carry the OK and Cancel dialog results, and resizing keeps the grid 80 pixels shorter
 * than the form.
 */
namespace Allabex.Smeta.WinViews.UI
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;
    using Allabex.Core.Data;
    using Allabex.Core.DomainModels.Documents;
    using Allabex.Core.DomainObjects.Settings;
    using Allabex.Core.Utils;
    using Allabex.Core.Views.Events;
    using Allabex.Core.Views.ViewStates;
    using Allabex.Core.WinViews.UI;
    using Allabex.Core.WinViews.Utils;
    using Allabex.Smeta.DomainModels;
    using Allabex.Smeta.Utils.Print;
    using Allabex.Smeta.Views.UI;
    using Allabex.Smeta.WinViews.Utils;
    using Allabex.Smeta.WinViews.Utils.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SvodDictionaryViewUI : BaseDocumentView, ISvodDictionaryView, Allabex.Core.Views.IDocumentView, Allabex.Core.Views.UI.Abstract.IView, Allabex.Core.Views.UI.IToolbarHostView, Allabex.Core.Views.ICanShowProtocol
    {
        private const int CHECKED_ROWS = 0;
        private System.ComponentModel.IContainer components;
        private UltraButton m_btnOk;
        private UltraButton m_btnCnc;
        private UltraGrid m_grid;
        public SvodDictionaryViewUI()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts with OK enabled; throws if the button was never created.
        /// </summary>
        private void SetOKButtonState()
        {
            if (m_btnOk == null)
            {
                throw new Exception("Необходимо указать кнопку \"ОК\"");
            }
            m_btnOk.Enabled = true;
        }

        public event ViewEventHandler<ISvodDictionaryView, SvodDictionaryEventArgs> SaveSelection;

        private void Configure()
        {
            SetOKButtonState();
            // If the model or its Outcome has another type, the casts throw InvalidCastException;
            // if no table is named cAlias, the Tables indexer gives null, and the grid gets no
            // rows.
            m_grid.DataSource = ((RelationalOutcome)((IDocumentListModel)base.Model).Outcome).Data.Tables["cAlias"];
            m_btnOk.Click += SaveResult;
            ConfigureGrid();
        }

        public override void Draw(IViewState viewState)
        {
            Configure();
            base.Draw(viewState);
        }

        private void ConfigureGrid()
        {
            GridUtils.SetColumnProperties(m_grid, false, true);
            GridUtils.SetAppearance(m_grid, 0);
            // Sets the header captions for CHECKED, CODE and COL1; CHECKED gets a one-letter
            // caption because its column is locked to a narrow width below.
            GridUtils2.ApplyVisualSchema(m_grid.DisplayLayout, new Dictionary<string, string> {
                { "CHECKED", "М" },
                { "CODE", "Код" },
                { "COL1", "Наименование" }
            }, 0);
            m_grid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            UltraGridColumn column = m_grid.DisplayLayout.Bands[0].Columns["CHECKED"];
            // CHECKED turns into an editable checkbox that a single click edits, with a width
            // locked at 30 pixels (0x1e), hidden from the column chooser and excluded from row
            // filtering.
            column.Style = ColumnStyle.CheckBox;
            column.CellClickAction = CellClickAction.Edit;
            column.CellActivation = Activation.AllowEdit;
            column.Width = 0x1e;
            column.AllowRowFiltering = DefaultableBoolean.False;
            column.LockedWidth = true;
            column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            column.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
            GridUtils.AutoSizeColumnsByTextLen(m_grid);
        }

        public void SaveResult(object sender, EventArgs e)
        {
            // The code is read from the active row's LINK_DICTION_ROW column; if GetActiveLink
            // returns null, ?. makes SelectedCode null and avoids a throw.
            ViewEventUtils.Fire(SaveSelection, this, new SvodDictionaryEventArgs { SelectedCode = GridUtils.GetActiveLink(m_grid, "LINK_DICTION_ROW")?.ToString() });
        }

        public void SaveOtbor()
        {
            // Works like SaveResult but reads the CODE column, so listeners get the code shown in
            // the grid and not the link value.
            ViewEventUtils.Fire(SaveSelection, this, new SvodDictionaryEventArgs { SelectedCode = GridUtils.GetActiveLink(m_grid, "CODE")?.ToString() });
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls in code instead of from a designer resource. OK stands to the left
        /// of Cancel, yet Cancel has the lower TabIndex, so the Tab key reaches Cancel first. The
        /// form has a fixed single border and a 610x380 minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "Выбор ";
            this.m_btnOk = new UltraButton();
            this.m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOk.DialogResult = DialogResult.OK;
            this.m_btnOk.Location = new Point(85, 220);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new Size(75, 23);
            this.m_btnOk.TabIndex = 3;
            this.m_btnOk.Text = "ОК";
            this.m_btnOk.UseOsThemes = DefaultableBoolean.True;
            base.Controls.Add(m_btnOk);
            this.m_btnCnc = new UltraButton();
            this.m_btnCnc.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCnc.DialogResult = DialogResult.Cancel;
            this.m_btnCnc.Location = new Point(180, 220);
            this.m_btnCnc.Name = "m_btnCnc";
            this.m_btnCnc.Size = new Size(75, 23);
            this.m_btnCnc.TabIndex = 2;
            this.m_btnCnc.Text = "Отмена";
            this.m_btnCnc.UseOsThemes = DefaultableBoolean.True;
            base.Controls.Add(m_btnCnc);
            this.m_grid = new UltraGrid();
            m_grid.Location = new Point(5, 5);
            m_grid.Size = new Size(600, 305);
            m_grid.Height = 305;
            base.Controls.Add(m_grid);
            Size = new Size(610, 380);
            MinimumSize = new Size(610, 380);
            Resize += SvodDictionaryViewUI_Resize;
            AutoScaleMode = AutoScaleMode.Font;
            m_grid.Dock = DockStyle.Top;
            FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        private void SvodDictionaryViewUI_Resize(object sender, EventArgs e)
        {
            // The grid fills the form's full width and leaves room below it; for example, a
            // 610x380 form gives a 610x300 grid.
            m_grid.Size = new Size(Width, Height - 80);
        }
    }
}
