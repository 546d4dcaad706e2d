/*
 * Wraps the expression editor form so that a presenter can drive it through IExpressionEditorView.
 * The presenter registers itself, sets the starting text and calls Start to show the form modally.
 * The nested editor logic fills the pick lists with parameter and column names taken from the
 * presenter's context. When the entered text passes validation, the view raises Ok instead of
 * closing, and any close of the form raises Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.Data.ExpressionEditor;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Design;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    public class ExpressionEditorView : ExpressionEditorForm, IExpressionEditorView
    {
        string initialValue;
        EditorLogic logic;
        IExpressionEditorPresenter presenter;

        protected override ExpressionEditorLogic CreateExpressionEditorLogic()
        {
            // Created once and cached, so the ExpressionString setter can reach the same instance
            // later.
            return logic ?? (logic = new EditorLogic(this, ContextInstance, this));
        }
        protected override string CaptionName {
            get { return "$this.Text"; }
        }
        public event EventHandler Ok;
        public event EventHandler Cancel;
        #region IExpressionEditorView implementation
        public void BeginUpdate()
        {
            SuspendLayout();
        }
        public void EndUpdate()
        {
            ResumeLayout();
        }
        public void RegisterPresenter(IExpressionEditorPresenter presenter)
        {
            this.presenter = presenter;
        }
        public void Start()
        {
            ShowDialog(Owner);
        }
        public void Stop()
        {
            Close();
        }
        public void Warning(string message)
        {
            XtraMessageBox.Show(LookAndFeel, this, message, DataAccessUILocalizer.GetString(DataAccessUIStringId.ExpressionEditorDialogCaption), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        string IExpressionEditorView.ExpressionString
        {
            get { return Expression; }
            set {
                // The text is kept here because the logic reads it back through
                // GetExpressionMemoEditText. If the logic already exists, the memo is reset so
                // that the new value shows.
                initialValue = value;
                if(logic != null) {
                    logic.ResetMemoText();
                }
            }
        }
        #endregion
        void RaiseOk()
        {
            if(Ok != null)
                Ok(this, EventArgs.Empty);
        }
        void RaiseCancel()
        {
            if(Cancel != null)
                Cancel(this, EventArgs.Empty);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Subscribed on load, so every later close raises Cancel, including a close through
            // Stop.
            Closed += (o, e2) => RaiseCancel();
        }
        class EditorLogic : ExpressionEditorLogic
        {
            readonly ExpressionEditorView owner;
            public EditorLogic(IExpressionEditor editor, object contextInstance, ExpressionEditorView owner)
                : base(editor, contextInstance)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Reads the owner's field on each call, so RegisterPresenter must run before the
            /// tables are filled.
            /// </summary>
            IExpressionEditorPresenter Presenter { get { return owner.presenter; } }
            protected internal override void FillParametersTable(Dictionary<string, string> itemsTable)
            {
                // A parameter named id is listed as ?id.
                FillItemsTableCore(itemsTable, Presenter.Context.Parameters.Select(p => "?" + p.Name));
            }
            protected internal override void FillFieldsTable(Dictionary<string, string> itemsTable)
            {
                // A column named Price is listed as [Price].
                FillItemsTableCore(itemsTable, Presenter.Context.Columns.Select(c => string.Format("[{0}]", c.Name)));
            }
            void FillItemsTableCore(Dictionary<string, string> itemsTable, IEnumerable<string> data)
            {
                // A null sequence leaves the table unchanged.
                if(data == null)
                    return;
                foreach(var item in data)
                    itemsTable.Add(item, string.Empty);
            }
            protected override object[] GetListOfInputTypesObjects()
            {
                return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text"), editor.GetResourceString("Parameters.Text") };
            }
            protected override string GetExpressionMemoEditText()
            {
                return owner.initialValue;
            }
            protected override bool ValidateExpression()
            {
                // Returning false even after success keeps the base from closing the form. Closing
                // is left to the handler of Ok, for instance through Stop.
                if(base.ValidateExpression())
                    owner.RaiseOk();
                return false;
            }
            protected override void ValidateExpressionEx(string expression)
            {
                // Null or empty text is rejected with ArgumentException; any other text passes
                // this check.
                if(string.IsNullOrEmpty(expression))
                    throw new ArgumentException("Expression text cannot be empty.");
            }
        }
    }
}
