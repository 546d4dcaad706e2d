/*
 * Collects what QueryBuilderRunner's context-based constructor reads, building on UIRunnerContext,
 * which supplies the owner, the look and feel and the exception-handler factory used there. The
 * constructor installs a default repository items provider, result schema provider, validator and
 * extended schema provider. Every Boolean switch starts false.
 */
using System;
using CYMENEX.Data;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Native.ExpressionEditor;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Native;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.Utils.CommonDialogs;

namespace CYMENEX.DataAccess.UI.Sql
{
    public sealed class QueryBuilderEditQueryContext : UIRunnerContext
    {
        public IDBSchemaProviderEx DBSchemaProvider { get; set; }
        public IParameterService ParameterService { get; set; }
        public IResultSchemaProvider ResultSchemaProvider { get; set; }
        public IDisplayNameProvider DisplayNameProvider { get; set; }
        public ICustomQueryValidator CustomQueryValidator { get; set; }
        public IServiceProvider PropertyGridServices { get; set; }
        public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }
        /// <summary>
        /// The runner copies this straight into its EnableCustomSql, so custom SQL stays off unless
        /// it is set to true.
        /// </summary>
        public Boolean EnableCustomSql { get; set; }
        public Boolean QueryBuilderLight { get; set; }
        /// <summary>
        /// The runner stores this as its no-diagram-control flag.
        /// </summary>
        public Boolean QueryBuilderTreeListView { get; set; }
        public Boolean LegacyExpressionEditor { get; set; }
        /// <summary>
        /// The constructor does not set this, so the runner's base receives null unless the caller
        /// assigns a context.
        /// </summary>
        public CYMENEX.Data.Controls.ExpressionEditor.ExpressionEditorContext ExpressionEditorContext { get; set; }
        public IConnectionProviderService ConnectionProviderService { get; set; }

        public QueryBuilderEditQueryContext()

        {
            RepositoryItemsProvider = DefaultRepositoryItemsProvider.Instance;
            ResultSchemaProvider = new ResultSchemaProvider();
            CustomQueryValidator = new CustomQueryValidator();
            DBSchemaProvider=new DBSchemaProviderEx();
        }
    }
}
