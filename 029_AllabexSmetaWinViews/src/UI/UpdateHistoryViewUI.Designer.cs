using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.Utils;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.UI;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities;

namespace Allabex.Smeta.WinViews.UI
{
    public class UpdateHistoryViewUI : DocumentListView, Smeta.Views.UI.IUpdateHistoryView
    {
        private System.ComponentModel.IContainer components;

        #region Constructors
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="UpdateHistoryViewUI"/>.
        /// </summary>
        public UpdateHistoryViewUI()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        public override void Draw(IViewState viewState)
        {
            UltraGrid grid = Grid.UltraGrid;
            grid.InitializeRow += HistoryGrid_InitializeRow;
            grid.MouseDown += HistoryGrid_MouseDown;
            base.Draw(viewState);
            grid.DisplayLayout.Bands[0].Columns["COMMENT"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
        }

        public override async Task RefreshViewAsync(IViewState viewState, CancellationToken cancellationToken = new CancellationToken())
        {
            await base.RefreshViewAsync(viewState, cancellationToken);
            Grid.UltraGrid.DisplayLayout.Bands[0].Columns["COMMENT"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
        }
        #endregion

        #region Private methods

        private void HistoryGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            UltraGrid sourceGrid = (UltraGrid)sender;
            // Подобрать cell
            UIElement elementClicked = sourceGrid.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            UltraGridCell cell = (UltraGridCell)elementClicked.GetContext(typeof(UltraGridCell));
            if (cell == null) return;
            if (!cell.IsDataCell) return; // Выполняется только для ячеек данных
            // Подобрать кнопку
            EditorButton button = (EditorButton)elementClicked.GetContext(typeof(EditorButton));
            if (button != null && button.Key.Equals(@"HTML") && !Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(cell.Row.Cells["HTML_LINK"].Value))
            {
                string file = cell.Row.Cells["HTML_LINK"].Value.ToString();

                try
                {
                    Process process = new Process { StartInfo = new ProcessStartInfo(file) };
                    process.Start();
                }
                catch (Exception ex)
                {
                    ErrorHelper.LogError(ex.Message, ex);
                }
            }
        }

        private void HistoryGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            UltraGridRow row = e.Row;
            if (!row.IsDataRow) return;
            if (row.Band.Columns.Exists("HTML_LINK") &&
                row.Band.Columns.Exists("COMMENT") &&
                !Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(row.Cells["HTML_LINK"].Value))
            {
                row.Cells["COMMENT"].EditorComponent = GridUtils2.GetButtons(new string[] { @"html" }, null);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "UpdateHistoryViewUI";
        }
    }
}
