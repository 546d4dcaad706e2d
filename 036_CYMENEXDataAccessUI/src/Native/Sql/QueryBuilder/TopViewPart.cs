/*
 * A check button in the query builder layout that toggles whether the SQL text may be edited. The
 * constructor places the button in the given layout item, and Initialize sets its text, image and
 * style. A toggle by the user raises a cancelable Changed event and is reverted when a handler
 * cancels it. Setting AllowEditSql from code changes the state without raising that event.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraLayout;

    [ToolboxItem(false)]
    public class TopViewPart : CheckButton, ITopViewPart {
        private readonly IStyleController styleController;

        /// <summary>
        /// Assigning item.Control puts this button into the layout item at once, before Initialize
        /// runs.
        /// </summary>
        public TopViewPart(LayoutControlItem item, IStyleController styleController) {
            item.Control = this;
            this.styleController = styleController;
        }

        #region ISupportInitialize

        public void BeginInit() { }
        public void EndInit() { }

        #endregion

        #region ITopViewPart

        public Control AsControl { get { return this; } }
        public void Initialize() {
            //
            // chbAllowEditSql
            //
            AutoSizeInLayoutControl = true;
            base.AutoWidthInLayoutControl = true;
            this.Name = "chbAllowEditSql";
            this.Text = CYMENEX.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(
                Localization.DataAccessUIStringId.MQAllowEditSqlText);
            PaintStyle = CYMENEX.XtraEditors.Controls.PaintStyles.Light;
            StyleController = styleController;
            AllowFocus = false;
            base.ImageOptions.Location = ImageLocation.BeforeText;
            this.ImageOptions.SvgImage = ImageHelper.GetSvgImage("ManageQueries_EditSQL");
            ImageOptions.SvgImageSize = new Size(16, 16);
            CheckedChanged += chbAllowEditSql_CheckedChanged;
        }

        /// <summary>
        /// The handler is detached around the assignment, so a state set from code raises neither
        /// this class's CheckedChanged handling nor Changed.
        /// </summary>
        public bool AllowEditSql {
            get { return Checked; }
            set {
                CheckedChanged -= chbAllowEditSql_CheckedChanged;
                Checked = value;
                CheckedChanged += chbAllowEditSql_CheckedChanged;
            }
        }

        public event CancelEventHandler Changed;

        #endregion

        /// <summary>
        /// When a handler sets Cancel, the state is flipped back through AllowEditSql. That setter
        /// detaches this handler first, so the undo does not loop.
        /// </summary>
        private void chbAllowEditSql_CheckedChanged(object sender, EventArgs e) {
            if(Changed != null) {
                var args = new CancelEventArgs();
                Changed(this, args);
                if(!args.Cancel)
                    return;
            }
            AllowEditSql = !AllowEditSql;
        }
    }
}
