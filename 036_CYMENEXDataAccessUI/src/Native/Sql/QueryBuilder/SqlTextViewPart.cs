/*
 * Wraps the SQL rich edit control as the query builder's SQL text view part. Initialize must run
 * once to lay out the editor, hook its events, turn on SQL coloring and create an empty document.
 * After that, the Enabled flag switches coloring, background and editing together. Changed fires
 * when focus leaves the editor, not on each keystroke.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout;
    using CYMENEX.IxriVik.API.Native;
    using CYMENEX.IxriVik.SyntaxEdit;

    public class SqlTextViewPart : SqlRichEditControl, ISqlTextViewPart {
        private bool enabled;

        public SqlTextViewPart(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : base(new SqlSyntaxColors(lookAndFeel)) { }

        #region ISqlTextViewPart

        public Control AsControl { get { return this; } }
        void IViewPart.Initialize() {
            //
            // sqlEditor
            //
            this.Location = new System.Drawing.Point(800, 41);
            this.Size = new System.Drawing.Size(452, 409);
            this.TabIndex = 19;
            this.ActiveViewType = CYMENEX.IxriVik.RichEditViewType.Draft;
            this.Name = "sqlEditor";
            this.Options.HorizontalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
            this.Options.HorizontalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Auto;
            this.Options.VerticalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Auto;
            this.LookAndFeel.ParentLookAndFeel = this.LookAndFeel;
            // The syntax helper is cleared here and a new one bound to this editor is assigned
            // only after the view options and colors are set.
            this.SyntaxHelper = null;
            this.Views.DraftView.AllowDisplayLineNumbers = true;
            this.Views.DraftView.Padding = new CYMENEX.Portable.PortablePadding(0);
            this.Views.DraftView.AllowDisplayLineNumbers = false;
            this.InitializeDocument += new EventHandler(this.reSql_InitializeDocument);
            this.Leave += new EventHandler(this.reSql_Leave);

            SyntaxColors.SqlEnabled = true;
            ActiveView.BackColor = SyntaxColors.BackgroundColor;
            ReadOnly = false;
            Dock = DockStyle.Fill;
            AllowDrop = true;
            SyntaxHelper = new SyntaxHelper(this);

            // Runs last, after the InitializeDocument and Leave handlers are attached.
            CreateNewDocument(false);
        }

        /// <summary>
        /// Disabling leaves the text visible but read-only. The background is read again from
        /// SyntaxColors after SqlEnabled changes, so it shows whatever color SyntaxColors gives for
        /// the new state.
        /// </summary>
        bool ISqlTextViewPart.Enabled {
            get { return enabled; }
            set {
                enabled = value;
                SyntaxColors.SqlEnabled = value;
                ActiveView.BackColor = SyntaxColors.BackgroundColor;
                ReadOnly = !value;
            }
        }

        public event EventHandler Changed;

        #endregion

        /// <summary>
        /// Applies one font, Courier New at 10 pt, to the whole document range. EndUpdateCharacters
        /// must follow BeginUpdateCharacters with the same properties object.
        /// </summary>
        private void reSql_InitializeDocument(object sender, EventArgs e) {
            var document = Document;
            var range = document.Range;
            var properties = document.BeginUpdateCharacters(range);
            properties.FontName = "Courier New";
            properties.FontSize = 10;
            document.EndUpdateCharacters(properties);
        }

        /// <summary>
        /// Edits are reported once per loss of focus; with no subscriber nothing happens.
        /// </summary>
        private void reSql_Leave(object sender, EventArgs e) {
            if (Changed != null) {
                Changed(this, EventArgs.Empty);
            }
        }

        #region ISupportInitialize

        public void BeginInit() { }
        public void EndInit() { }

        #endregion
    }
}
