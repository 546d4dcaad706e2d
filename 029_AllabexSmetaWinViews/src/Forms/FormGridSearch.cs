/*
 * Runs a find-next search over an UltraGrid's top-level rows and the rows of each row's first
 * child band, and activates the first later row that has a matching cell. The search position
 * lives in three index fields. RunSearch reads them to decide where to resume, and the grid's
 * AfterRowActivate handler rewrites them whenever a row becomes active, including rows that
 * RunSearch itself activates. When nothing further matches, the position resets so the next search
 * wraps to the top.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.Utils;
using Allabex.Utilities;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Allabex.Smeta.WinViews.Forms
{
    /// <summary>
    /// Поиск по таблице.
    /// </summary>
    public class FormGridSearch : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textEditorSearch;
        private Infragistics.Win.Misc.UltraButton buttonSearch;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor caseSense;

        /// <summary>
        /// When this is null, the constructor wires only the buttons, and RunSearch closes the
        /// form.
        /// </summary>
        private readonly UltraGrid m_grid;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionSet1;
        private Core.WinViews.Controls.KSPanel ksPanel1;
        private Infragistics.Win.Misc.UltraLabel labelFound;

        /// <summary>
        /// Index of the top-level row after which the search resumes; -1 means start from the first
        /// row.
        /// </summary>
        private int m_rowIndex = 0;
        /// <summary>
        /// Child row index, within the row at m_rowIndex, after which child rows are searched; -1
        /// means all of that row's child rows qualify.
        /// </summary>
        private int m_subRowIndex = 0;
        /// <summary>
        /// Band of the last active row; 1 marks a child row, which RunSearch turns back into a
        /// parent index plus m_subRowIndex.
        /// </summary>
        private int m_bandIndex = 0;

        public FormGridSearch()
        {
            InitializeComponent();
            FormUtils.ScaleForm(this);
            FormUtils.SetPlatformSpecificFont(this);
        }
        
        public FormGridSearch(UltraGrid grid)
        {
            this.InitializeComponent();
            // The direction group is hidden, and RunSearch never reads ultraOptionSet1, so the
            // search always moves forward.
            this.ultraGroupBox1.Visible = false;
            this.Icon = ResourceProvider.LoadImage("search").ToIcon();
            m_grid = grid;
            
            
            
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            // Without a grid, the row-activation and Enter-key handlers are not attached.
            if (m_grid == null)
                return;

            m_grid.AfterRowActivate += new System.EventHandler(this.grid_AfterRowActivate);

            m_rowIndex = -1;
            m_bandIndex = 0;

            
            textEditorSearch.KeyPress += new KeyPressEventHandler(textEditorSearch_KeyPress);

            ultraOptionSet1.CheckedIndex = 1;
            labelFound.Text = string.Empty;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        void textEditorSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char) 13)
                RunSearch();
        }


        /// <summary>
        /// Запуск поиска
        /// </summary>
        private void RunSearch()
        {
            if (m_grid == null || m_grid.Rows == null)
            {
                Close();
                return;
            }

            m_subRowIndex = -1;
            // The last found value is kept so that a hit with the same text on the already active
            // row is skipped.
            string prevVal = labelFound.Text;
            labelFound.Text = string.Empty;
            textEditorSearch.Text = textEditorSearch.Text.Replace('(', ' ');
            textEditorSearch.Text = textEditorSearch.Text.Replace(')', ' ');
            textEditorSearch.Text = textEditorSearch.Text.Trim();
            // After escaping, only * stays special and becomes (.*). The pattern is unanchored, so
            // for example ab*cd becomes ab(.*)cd, which matches "xxab12cdyy".
            Regex regex = new Regex(Regex.Escape(textEditorSearch.Text).Replace(@"\*", @"(.*)")
                , caseSense.Checked ? RegexOptions.None : RegexOptions.IgnoreCase);

            // A child row is active, so its parent's index and its own index become the resume
            // point, and the siblings after it are searched next.
            if (m_bandIndex == 1 && m_grid.ActiveRow != null)
            {
                m_bandIndex = 0;
                m_subRowIndex = m_grid.ActiveRow.Index;
                m_rowIndex = m_grid.ActiveRow.ParentRow.Index;
            }

            foreach (UltraGridRow row in m_grid.Rows)
            {
                if (row.Index > m_rowIndex)
                {
                    foreach (UltraGridCell cell in row.Cells)
                    {
                        // Integer columns and null, DBNull or empty values are never matched.
                        if (cell.Column.DataType != typeof(int) 
                            && !cell.Value.IsNullOrDBNullOrEmpty()
                            && regex.IsMatch(cell.Value.ToString()))
                        {
                            if (row != m_grid.ActiveRow ||
                                (row == m_grid.ActiveRow && prevVal != cell.Value.ToString()))
                            {
                                labelFound.Text = cell.Value.ToString();
                                // Activating the row fires AfterRowActivate, which moves
                                // m_rowIndex to this row so the next search starts after it.
                                m_grid.ActiveRow = row;
                                return;
                            }
                        }
                    }
                }

                // The children of the row at m_rowIndex are searched even though that row's own
                // cells were skipped, so they come before later top-level rows.
                if (row.ChildBands != null)
                {
                    foreach (UltraGridRow subRow in row.ChildBands[0].Rows)
                    {
                        if (row.Index > m_rowIndex
                            || (m_rowIndex == row.Index && ((subRow.Index > m_subRowIndex && m_subRowIndex != -1) 
                            || m_subRowIndex == -1)
                            ))
                        {
                            foreach (UltraGridCell cell in subRow.Cells)
                            {
                                if (cell.Column.DataType != typeof(int)
                                    && !cell.Value.IsNullOrDBNullOrEmpty()
                                    && regex.IsMatch(cell.Value.ToString())
                                    && m_grid.ActiveRow != subRow)
                                {
                                    labelFound.Text = cell.Value.ToString();
                                    m_grid.ActiveRow = subRow;
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // No match was found after the resume point, so the position resets to the first row
            // and the next search wraps around.
            labelFound.Text = string.Empty;
            ChooseBox.Show("Поиск завершен", "Внимание", ChooseIcons.Warning);
            m_rowIndex = -1;
            m_bandIndex = 0;
        }


        /// <summary>
        /// Перемещение поиска
        /// </summary>
        private void grid_AfterRowActivate(object sender, System.EventArgs e)
        {
            UltraGridRow row = m_grid.ActiveRow;

            // A missing or non-data row resets the search to the start.
            m_rowIndex = (row == null || !row.IsDataRow) ? -1 : row.Index;
            m_bandIndex = (row == null || !row.IsDataRow) ? 0 : row.Band.Index;
        }


        /// <summary>
        /// Запуск поиска
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            RunSearch();
        }

        
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        private void InitializeComponent()
        {

            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.textEditorSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.buttonSearch = new Infragistics.Win.Misc.UltraButton();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.caseSense = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionSet1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ksPanel1 = new Allabex.Core.WinViews.Controls.KSPanel();
            this.labelFound = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.textEditorSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseSense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).BeginInit();
            this.ksPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textEditorSearch
            // 
            this.textEditorSearch.Location = new System.Drawing.Point(12, 13);
            this.textEditorSearch.Name = "textEditorSearch";
            this.textEditorSearch.Size = new System.Drawing.Size(258, 21);
            this.textEditorSearch.TabIndex = 0;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(286, 13);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(99, 23);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Найти далее";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(286, 42);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(99, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Отмена";
            // 
            // caseSense
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.caseSense.Appearance = appearance3;
            this.caseSense.BackColor = System.Drawing.Color.Transparent;
            this.caseSense.BackColorInternal = System.Drawing.Color.Transparent;
            this.caseSense.Location = new System.Drawing.Point(12, 46);
            this.caseSense.Name = "caseSense";
            this.caseSense.Size = new System.Drawing.Size(120, 20);
            this.caseSense.TabIndex = 3;
            this.caseSense.Text = "С учетом регистра";
            // 
            // ultraGroupBox1
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.ultraGroupBox1.Appearance = appearance4;
            this.ultraGroupBox1.Controls.Add(this.ultraOptionSet1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(149, 46);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(121, 44);
            this.ultraGroupBox1.TabIndex = 4;
            this.ultraGroupBox1.Text = "Направление";
            // 
            // ultraOptionSet1
            // 
            this.ultraOptionSet1.BackColor = System.Drawing.Color.Transparent;
            this.ultraOptionSet1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraOptionSet1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Вверх";
            valueListItem2.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Вниз";
            this.ultraOptionSet1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.ultraOptionSet1.ItemSpacingVertical = 4;
            this.ultraOptionSet1.Location = new System.Drawing.Point(6, 19);
            this.ultraOptionSet1.Name = "ultraOptionSet1";
            this.ultraOptionSet1.Size = new System.Drawing.Size(109, 17);
            this.ultraOptionSet1.TabIndex = 0;
            // 
            // ksPanel1
            // 
            this.ksPanel1.AutoScroll = false;
            this.ksPanel1.Controls.Add(this.labelFound);
            this.ksPanel1.Controls.Add(this.textEditorSearch);
            this.ksPanel1.Controls.Add(this.ultraGroupBox1);
            this.ksPanel1.Controls.Add(this.buttonSearch);
            this.ksPanel1.Controls.Add(this.caseSense);
            this.ksPanel1.Controls.Add(this.buttonCancel);
            this.ksPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksPanel1.Location = new System.Drawing.Point(0, 0);
            this.ksPanel1.Name = "ksPanel1";
            this.ksPanel1.Size = new System.Drawing.Size(397, 124);
            this.ksPanel1.TabIndex = 5;
            // 
            // labelFound
            // 
            this.labelFound.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.labelFound.Appearance = appearance1;
            this.labelFound.Location = new System.Drawing.Point(12, 72);
            this.labelFound.Name = "labelFound";
            this.labelFound.Size = new System.Drawing.Size(373, 36);
            this.labelFound.TabIndex = 5;
            this.labelFound.Text = "Найденный текст";
            // 
            // FormGridSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(397, 124);
            this.Controls.Add(this.ksPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormGridSearch";
            this.Text = "Поиск";
            ((System.ComponentModel.ISupportInitialize)(this.textEditorSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.caseSense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionSet1)).EndInit();
            this.ksPanel1.ResumeLayout(false);
            this.ksPanel1.PerformLayout();
            this.ResumeLayout(false);
        }        
    }
}
