/*
 * A modal WinForms dialog lets the user edit query parameters in an inherited grid and reports the
 * outcome through Ok and Cancel events. The constructor wires each button either to the grid or to
 * those events. It also routes any exception thrown by the preview to an exception handler,
 * creating a default one when none is passed. Start shows the dialog modally over the stored owner
 * window and Stop closes it. GetResult converts the grid's current parameters into QueryParameter
 * values, so it should be read before the form is disposed.
 */
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder.Legacy;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    public class QueryParametersView : ParametersGridFormBase, IQueryParametersView
    {
        private readonly IWin32Window owner;
        private readonly IServiceProvider propertyGridServices;
        private readonly IRepositoryItemsProvider repositoryItemsProvider;
        private readonly IExceptionHandler loaderExceptionHandler;
        private readonly bool legacyExpressionEditor;
        private readonly bool isFixedParameters;
        private IParametersPresenter presenter;
        private IContainer components;

        /// <summary>
        /// This overload passes false for isFixedParameters, so the Add and Remove buttons are
        /// kept.
        /// </summary>
        public QueryParametersView(IWin32Window owner, UserLookAndFeel lookAndFeel, IServiceProvider propertyGridServices, IExceptionHandler loaderExceptionHandler, IParameterService parameterService, IRepositoryItemsProvider repositoryItemsProvider, bool legacyExpressionEditor) : this(owner, lookAndFeel, propertyGridServices, loaderExceptionHandler, parameterService, repositoryItemsProvider, legacyExpressionEditor, false)
        {
        }

        public QueryParametersView(IWin32Window owner, UserLookAndFeel lookAndFeel, IServiceProvider propertyGridServices, IExceptionHandler loaderExceptionHandler, IParameterService parameterService, IRepositoryItemsProvider repositoryItemsProvider, bool legacyExpressionEditor, bool isFixedParameters) : base(lookAndFeel, parameterService, repositoryItemsProvider)
        {
            this.owner = owner;
            this.propertyGridServices = propertyGridServices;
            this.repositoryItemsProvider = repositoryItemsProvider;
            this.legacyExpressionEditor = legacyExpressionEditor;
            this.isFixedParameters = isFixedParameters;
            // When no handler is supplied, a LoaderExceptionHandler tied to the same owner and
            // look-and-feel is created, so preview failures always have somewhere to go.
            this.loaderExceptionHandler = loaderExceptionHandler ?? new LoaderExceptionHandler(owner, lookAndFeel);
            InitializeComponent();
            btnOk.Click += (sender, args) => RaiseOk();
            btnCancel.Click += (sender, args) => RaiseCancel();
            btnAdd.Click += (sender, args) => parametersGrid.ClickAdd();
            btnRemove.Click += (sender, args) => parametersGrid.ClickRemove();
            // The exception is captured and handled after the try block instead of propagating out
            // of the click handler, so a failing preview leaves the dialog open.
            btnPreview.Click += (sender, args) =>
            {
                Exception exception = null;
                try
                {
                    parametersGrid.ShowPreview();
                }
                catch (Exception e)
                {
                    exception = e;
                }

                if (exception != null && this.loaderExceptionHandler != null)
                    this.loaderExceptionHandler.HandleException(exception);
            };
            // Any close raises Cancel, including a close through Stop or through the window's
            // close button, so a listener may receive Cancel even after Ok.
            FormClosed += (sender, args) => RaiseCancel();

            // HideAddRemove is called only here, at construction, and the flag is not consulted
            // again.
            if (isFixedParameters)
            {
                HideAddRemove();
            }
        }

        public event EventHandler Ok;
        public event EventHandler Cancel;

        protected IServiceProvider PropertyGridServices
        {
            get { return propertyGridServices; }
        }

        protected IRepositoryItemsProvider RepositoryItemsProvider
        {
            get { return repositoryItemsProvider; }
        }

        protected IExceptionHandler Handler
        {
            get { return loaderExceptionHandler; }
        }

        protected bool LegacyExpressionEditor
        {
            get { return legacyExpressionEditor; }
        }


        #region Implementation of IView

        /// <summary>
        /// BeginUpdate and EndUpdate must be called in pairs; EndUpdate passes true so that pending
        /// layout is performed at once.
        /// </summary>
        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout(true);
        }

        public void RegisterPresenter(IParametersPresenter presenter)
        {
            this.presenter = presenter;
        }

        public void Start()
        {
            // ShowDialog blocks until the form closes, so Start returns only after Stop or a user
            // close has ended the dialog.
            ShowDialog(owner);
        }

        public void Stop()
        {
            Close();
        }

        public void Warning(string message)
        {
            XtraMessageBox.Show(LookAndFeel, this, message, DataAccessUILocalizer.GetString(DataAccessUIStringId.Caption), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Implementation of IParametersView

        public IEnumerable<QueryParameter> GetResult()
        {
            // Select is lazy, so each enumeration converts the grid's parameters as they are at
            // that moment.
            return parametersGrid.Parameters.Select(QueryParameter.FromIParameter);
        }

        #endregion

        protected virtual void RaiseOk()
        {
            // Copying the delegate to a local keeps the null check and the invocation on the same
            // value if a subscriber detaches in between.
            var handler = Ok;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void RaiseCancel()
        {
            var handler = Cancel;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The container created in InitializeComponent is disposed only on explicit disposal,
        /// before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Only the component container and font-based scaling are set up here; the buttons and
        /// parametersGrid are not created in this class.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
