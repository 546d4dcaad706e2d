/*
 * Shows diagnostic rows in a read-only grid under Show All, Update, Reset and auto-update
 * controls, leaving the data and its handling to subclasses. The constructor builds the layout,
 * binds the grid to GetDataSource and sizes three columns. Every refresh goes through
 * DoUpdateData, which calls OnUpdate; it runs on load, on Update, on toggling Show All and on each
 * 250 ms timer tick while auto-update is checked.
 */
namespace CYMENEX.XtraEditors.Internal
{
    using CYMENEX.Utils;
    using CYMENEX.LookAndFeel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    [ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
    public abstract class ucDiagnosticBase : XtraUserControl
    {
        /// <summary>
        /// Raised only around timer-driven refreshes, so InAutoUpdate lets OnUpdate tell them from
        /// manual ones.
        /// </summary>
        private int autoUpdating;
        private IContainer components;
        /// <summary>
        /// When false, DoUpdateData skips OnUpdate but still restores scrolling and redraw.
        /// </summary>
        protected bool canUpdate = true;
        protected DataGridView dataGridView;
        private DataGridViewCellStyle dataGridViewCellStyle1;
        private DataGridViewCellStyle dataGridViewCellStyle2;
        private CheckEdit showAllCheck;
        private SimpleButton btnUpdate;
        private SimpleButton btnReset;
        private CheckEdit ceAutoUpdate;
        private Timer autoUpdateTimer;

        /// <summary>
        /// GetDataSource and the virtual hooks called from InitializeComponent run here, before a
        /// derived constructor body, so their overrides cannot rely on fields that body sets.
        /// </summary>
        public ucDiagnosticBase()
        {
            this.InitializeComponent();
            this.dataGridView.DataSource = this.GetDataSource();
            this.SetUpColumns();
            this.autoUpdateTimer.Enabled = false;
            this.autoUpdateTimer.Interval = 250;
            this.autoUpdateTimer.Tick += new System.EventHandler(this.autoUpdateTimer_Tick);
        }

        /// <summary>
        /// Swaps the fixed system colours from InitializeComponent for their look-and-feel
        /// equivalents.
        /// </summary>
        protected override void OnLookAndFeelChanged()
        {
            base.OnLookAndFeelChanged();

            this.dataGridViewCellStyle1.BackColor = (Color)LookAndFeelHelper.GetSystemColor(this.LookAndFeel,
                SystemColors.ControlLight);
            this.dataGridView.BackgroundColor = (Color)LookAndFeelHelper.GetSystemColor(this.LookAndFeel,
                SystemColors.Window);
            this.dataGridViewCellStyle2.BackColor = (Color)LookAndFeelHelper.GetSystemColor(this.LookAndFeel,
                SystemColors.Window);
            this.dataGridViewCellStyle2.ForeColor = (Color)LookAndFeelHelper.GetSystemColor(this.LookAndFeel,
                SystemColors.ControlText);
        }

        /// <summary>
        /// Needs at least three columns in the bound data; columns 1 and 2 are right-aligned.
        /// </summary>
        protected virtual void SetUpColumns()
        {
            this.dataGridView.Columns[0].Width = ScaleUtils.ScaleValue(150, false);
            this.dataGridView.Columns[1].Width = ScaleUtils.ScaleValue(50, false);
            this.dataGridView.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.dataGridView.Columns[2].Width = ScaleUtils.ScaleValue(80, false);
            this.dataGridView.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            this.DoUpdateData(true);
        }

        private void autoUpdate_CheckedChanged(object sender, System.EventArgs e)
        {
            // While auto-update is on, the timer replaces the manual Update button.
            this.btnUpdate.Enabled = ! this.ceAutoUpdate.Checked;
            this.autoUpdateTimer.Enabled = this.ceAutoUpdate.Checked;

        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad (e);

            // With no subclass value, auto-update starts on only if Ctrl is held at load.
            this.ceAutoUpdate.Checked = this.AutoUpdateInitialState ?? ((Control.ModifierKeys & Keys.Control) == Keys.Control);

            this.DoUpdateData();
        }

        virtual protected bool? AutoUpdateInitialState
        {
            get { return null; }
        }

        private void showAllCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            this.DoUpdateData();
        }

        private void autoUpdateTimer_Tick(object sender, System.EventArgs e)
        {
            this.autoUpdating++;

            this.DoUpdateData(true);

            this.autoUpdating--;
        }

        private void reset_Click(object sender, System.EventArgs e)
        {
            this.OnReset ();
        }

        protected void DoUpdateData()
        {
            this.DoUpdateData (false);
        }

        protected void DoUpdateData(bool preserveScrollPos)
        {
            ControlUtils.SuspendRedraw(this.dataGridView);

            // -1 means no row was shown, so scrolling is not restored.
            int firstDisplayedScrollingRow = this.dataGridView.FirstDisplayedScrollingRowIndex;
            try
            {
                if (this.canUpdate)
                    this.OnUpdate();
            }
            finally
            {
                // Clamps to the new last row: a view at row 40 whose data shrinks to 30 rows
                // scrolls to row 29. Being in finally, redraw resumes even if OnUpdate throws.
                if (preserveScrollPos
                    && firstDisplayedScrollingRow != -1 && this.dataGridView.RowCount > 0)
                    this.dataGridView.FirstDisplayedScrollingRowIndex = Math.Min(firstDisplayedScrollingRow, this.dataGridView.RowCount - 1);

                ControlUtils.ResumeRedraw(this.dataGridView);
            }
        }

        protected bool ShowAll
        {
            get { return this.showAllCheck.Checked; }
        }

        protected abstract object GetDataSource();

        protected abstract void OnUpdate();

        protected abstract void OnReset();

        protected bool InAutoUpdate
        {
            get { return (this.autoUpdating > 0); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// The 60-pixel top padding reserves the strip for the buttons and check boxes, so the
        /// Fill-docked grid starts below them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.dataGridView = new DataGridView();
            this.autoUpdateTimer = new Timer(this.components);
            this.ceAutoUpdate = new CheckEdit();
            this.btnReset = new SimpleButton();
            this.showAllCheck = new CheckEdit();
            this.btnUpdate = new SimpleButton();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            ((ISupportInitialize)(this.ceAutoUpdate.Properties)).BeginInit();
            ((ISupportInitialize)(this.showAllCheck.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridViewCellStyle1.BackColor = SystemColors.ControlLight;
            this.dataGridView.AlternatingRowsDefaultCellStyle = this.dataGridViewCellStyle1;
            this.dataGridView.BackgroundColor = SystemColors.Window;
            this.dataGridView.BorderStyle = BorderStyle.None;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ColumnHeadersVisible = false;
            this.dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewCellStyle2.BackColor = SystemColors.Window;
            this.dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            this.dataGridViewCellStyle2.SelectionBackColor = Color.FromArgb(255, 192, 192);
            this.dataGridViewCellStyle2.SelectionForeColor = Color.Blue;
            this.dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 60);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.ScrollBars = ScrollBars.Vertical;
            this.dataGridView.Size = new System.Drawing.Size(298, 524);
            this.dataGridView.TabIndex = 4;
            // 
            // ceAutoUpdate
            // 
            this.ceAutoUpdate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.ceAutoUpdate.Location = new System.Drawing.Point(3, 33);
            this.ceAutoUpdate.Name = "checkEdit1";
            this.ceAutoUpdate.Properties.Caption = "Update Automatically";
            this.ceAutoUpdate.Size = new System.Drawing.Size(190, 19);
            this.ceAutoUpdate.TabIndex = 11;
            this.ceAutoUpdate.CheckedChanged += new System.EventHandler(this.autoUpdate_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnReset.Location = new System.Drawing.Point(215, 2);
            this.btnReset.Name = "resetBtn";
            this.btnReset.Size = new System.Drawing.Size(80, 26);
            this.btnReset.TabIndex = 10;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.reset_Click);
            // 
            // showAllCheck
            // 
            this.showAllCheck.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.showAllCheck.Location = new System.Drawing.Point(3, 5);
            this.showAllCheck.Name = "showAllCheck";
            this.showAllCheck.Properties.Caption = this.GetShowAllCaption ();
            this.showAllCheck.Size = new System.Drawing.Size(169, 19);
            this.showAllCheck.TabIndex = 9;
            this.showAllCheck.CheckedChanged += new System.EventHandler(this.showAllCheck_CheckedChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(215, 30);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(80, 26);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // ucDiagnosticBase
            // 
            this.InitializeAdditionalComponents();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ceAutoUpdate);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.showAllCheck);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.dataGridView);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucDiagnonstic";
            this.Padding = new System.Windows.Forms.Padding(0, 60, 0, 0);
            this.Size = this.GetInitialSize();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceAutoUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showAllCheck.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs before the standard controls are added, letting subclasses add their own.
        /// </summary>
        protected virtual void InitializeAdditionalComponents()
        {
        }

        protected virtual string GetShowAllCaption()
        {
            return "Show All Counters";
        }

        /// <summary>
        /// The default is the 60-pixel top strip plus the 524-pixel grid.
        /// </summary>
        protected virtual Size GetInitialSize()
        {
            return new Size(298, 584);
        }
    }
}
