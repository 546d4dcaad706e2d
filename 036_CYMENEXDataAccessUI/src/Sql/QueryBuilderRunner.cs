/*
 * Configures a query builder runner by supplying the WinForms view that its base class uses. Each
 * constructor ends by passing the schema provider, schema, connection, parameter service,
 * validator and expression-editor context to the base, and stores the UI settings in read-only
 * fields. The two obsolete overloads chain to the full flat constructor, creating a new
 * expression-editor context from the look and feel. The last constructor instead reads everything
 * from a QueryBuilderEditQueryContext. CreateView later passes all the stored values to
 * QueryBuilderView.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Sql
{
    public class QueryBuilderRunner : QueryBuilderRunnerBase
    {
        private readonly IWin32Window owner;
        private readonly UserLookAndFeel lookAndFeel;
        /// <summary>
        /// These three flags are set once by a constructor and are read only when the view is
        /// created.
        /// </summary>
        private readonly Boolean light;
        private readonly Boolean noDiagramControl;
        private readonly Boolean legacyExpressionEditor;
        private readonly IDisplayNameProvider displayNameProvider;
        private readonly IServiceProvider propertyGridServices;
        /// <summary>
        /// This is null when the first obsolete overload is used, because that overload passes null
        /// for the handler.
        /// </summary>
        private readonly IExceptionHandler loaderExceptionHandler;
        private readonly IRepositoryItemsProvider repositoryItemsProvider;

        /// <summary>
        /// Keeps the older signature by passing null for both the loader exception handler and the
        /// repository items provider, and by building a fresh expression-editor context from the
        /// given look and feel.
        /// </summary>
        [Obsolete("This constructor has become obsolete. Use another constructor instead."), EditorBrowsable(EditorBrowsableState.Never)]
        public QueryBuilderRunner(IDBSchemaProviderEx schemaProvider, DBSchema dbSchema, SqlDataConnection connection, IWin32Window owner, UserLookAndFeel lookAndFeel, Boolean noCustomSql, Boolean light, Boolean noDiagramControl, Boolean legacyExpressionEditor, IDisplayNameProvider displayNameProvider, IParameterService parameterService, IServiceProvider propertyGridServices, ICustomQueryValidator customQueryValidator)
            : this(schemaProvider, dbSchema, connection, owner, lookAndFeel, noCustomSql, light, noDiagramControl, legacyExpressionEditor, displayNameProvider, parameterService, propertyGridServices, customQueryValidator, null, ExpressionEditorContextHelperUI.CreateContext(lookAndFeel), null)
        {
        }

        /// <summary>
        /// Works like the previous overload but forwards the caller's loader exception handler; the
        /// repository items provider is still null.
        /// </summary>
        [Obsolete("This constructor has become obsolete. Use another constructor instead."), EditorBrowsableAttribute(EditorBrowsableState.Never)]
        public QueryBuilderRunner(IDBSchemaProviderEx schemaProvider, DBSchema dbSchema, SqlDataConnection connection, IWin32Window owner, UserLookAndFeel lookAndFeel, Boolean noCustomSql, Boolean light, Boolean noDiagramControl, Boolean legacyExpressionEditor, IDisplayNameProvider displayNameProvider, IParameterService parameterService, IServiceProvider propertyGridServices, ICustomQueryValidator customQueryValidator, IExceptionHandler loaderExceptionHandler)
            : this(schemaProvider, dbSchema, connection, owner, lookAndFeel, noCustomSql, light, noDiagramControl, legacyExpressionEditor, displayNameProvider, parameterService, propertyGridServices, customQueryValidator, loaderExceptionHandler, ExpressionEditorContextHelperUI.CreateContext(lookAndFeel), null)
        {
        }

        /// <summary>
        /// Both obsolete overloads end up here, and the context constructor below sets the same
        /// fields on its own. A new setting therefore has to be added here and there.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public QueryBuilderRunner(IDBSchemaProviderEx schemaProvider, DBSchema dbSchema, SqlDataConnection connection, IWin32Window owner, UserLookAndFeel lookAndFeel, Boolean noCustomSql, Boolean light, Boolean noDiagramControl, Boolean legacyExpressionEditor, IDisplayNameProvider displayNameProvider, IParameterService parameterService, IServiceProvider propertyGridServices, ICustomQueryValidator customQueryValidator, IExceptionHandler loaderExceptionHandler, ExpressionEditorContext context, IRepositoryItemsProvider repositoryItemsProvider)
            : base(schemaProvider, dbSchema, connection, parameterService, customQueryValidator, context)
        {
            this.owner = owner;
            this.lookAndFeel = lookAndFeel;
            // Stores the negation of noCustomSql. For example, noCustomSql true gives
            // EnableCustomSql false, and CreateView negates it back to true for the view.
            EnableCustomSql = !noCustomSql;
            this.light = light;
            this.noDiagramControl = noDiagramControl;
            this.legacyExpressionEditor = legacyExpressionEditor;
            this.displayNameProvider = displayNameProvider;
            this.propertyGridServices = propertyGridServices;
            this.loaderExceptionHandler = loaderExceptionHandler;
            this.repositoryItemsProvider = repositoryItemsProvider;
        }

        /// <summary>
        /// Maps context properties onto the same fields. Unlike the flat form, the context creates
        /// a loading-kind exception handler here instead of receiving one. context must not be
        /// null, because the base call already reads its members.
        /// </summary>
        public QueryBuilderRunner(DBSchema dbSchema, SqlDataConnection sqlDataConnection, QueryBuilderEditQueryContext context) : base(context.DBSchemaProvider,dbSchema, sqlDataConnection,context.ParameterService,context.CustomQueryValidator,context.ExpressionEditorContext)
        {
            this.owner = context.Owner;
            this.lookAndFeel = context.LookAndFeel;
            // Copied without negation, because the context already holds the enabled form of the
            // flag.
            EnableCustomSql = context.EnableCustomSql;
            this.light = context.QueryBuilderLight;
            // The context's tree-list-view switch becomes the no-diagram-control flag.
            this.noDiagramControl = context.QueryBuilderTreeListView;
            this.legacyExpressionEditor = context.LegacyExpressionEditor;
            this.displayNameProvider = context.DisplayNameProvider;
            this.propertyGridServices = context.PropertyGridServices;
            // The context creates a new handler for the loading kind; the flat constructor instead
            // stores the handler the caller passes.
            this.loaderExceptionHandler = context.CreateExceptionHandler(ExceptionHandlerKind.Loading);
            this.repositoryItemsProvider = context.RepositoryItemsProvider;
        }

        /// <summary>
        /// These read-only accessors let derived runners reach the stored settings, for example
        /// when they override CreateView.
        /// </summary>
        protected IWin32Window Owner
        {
            get { return this.owner; }
        }

        protected UserLookAndFeel LookAndFeel
        {
            get { return this.lookAndFeel; }
        }

        protected IServiceProvider PropertyGridServices
        {
            get { return this.propertyGridServices; }
        }

        protected IDisplayNameProvider DisplayNameProvider
        {
            get { return this.displayNameProvider; }
        }

        protected IExceptionHandler LoaderExceptionHandler
        {
            get { return this.loaderExceptionHandler; }
        }

        protected IRepositoryItemsProvider RepositoryItemsProvider
        {
            get { return this.repositoryItemsProvider; }
        }

        protected Boolean Light
        {
            get { return this.light; }
        }

        protected Boolean NoDiagramControl
        {
            get { return this.noDiagramControl; }
        }

        protected Boolean LegacyExpressionEditor
        {
            get { return this.legacyExpressionEditor; }
        }

        /// <summary>
        /// Overrides the base view factory. It combines the given view model with every stored
        /// setting and the base's ParameterService.
        /// </summary>
        protected override IQueryBuilderView CreateView(QueryBuilderViewModel queryBuilderViewModel)
        {
            // EnableCustomSql is negated again, so the view receives the same "no custom SQL"
            // sense the flat constructor took. Several Boolean arguments sit next to each other
            // here, and swapping two of them would still compile, so keep their positions intact.
            return new QueryBuilderView(queryBuilderViewModel, this.Owner, this.LookAndFeel, this.ParameterService, this.PropertyGridServices, !this.EnableCustomSql, this.Light, this.DisplayNameProvider, this.NoDiagramControl, this.LegacyExpressionEditor, this.LoaderExceptionHandler, this.RepositoryItemsProvider);
        }
    }
}
