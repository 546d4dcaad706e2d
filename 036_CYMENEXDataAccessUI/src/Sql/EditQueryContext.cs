/*
 * Carries the services and options that a query editor reads, building on EditContextBase. The
 * parameterless constructor supplies a default repository items provider, result schema provider
 * and validator, with no wizard options. The internal copy constructor passes the source to the
 * base and then copies the reference members one at a time, so the copy shares the source's
 * service instances instead of cloning them.
 */
using System;
using System.ComponentModel;
using CYMENEX.Data;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.Sql
{
    public sealed class EditQueryContext : EditContextBase, IEditContext
    {
        /// <summary>
        /// The schema providers, parameter service, display names and property grid services stay
        /// null here for the caller to supply.
        /// </summary>
        public EditQueryContext()
        {
            this.RepositoryItemsProvider = DefaultRepositoryItemsProvider.Instance;
            this.ResultSchemaProvider = new ResultSchemaProvider();
            this.QueryValidator = new CustomQueryValidator();
            this.Options = SqlWizardOptions.None;
        }

        /// <summary>
        /// ConnectionProviderService is not copied, so a copy starts with it null and the caller
        /// must assign it again if it is needed.
        /// </summary>
        internal EditQueryContext(EditQueryContext other)
            : base(other)
        {
            this.DBSchemaProvider = other.DBSchemaProvider;
            this.DBSchemaProviderEx = other.DBSchemaProviderEx;
            this.ResultSchemaProvider = other.ResultSchemaProvider;
            this.ParameterService = other.ParameterService;
            this.RepositoryItemsProvider = other.RepositoryItemsProvider;
            this.PropertyGridServices = other.PropertyGridServices;
            this.QueryValidator = other.QueryValidator;
            this.Options = other.Options;
            this.DisplayNameProvider = other.DisplayNameProvider;
        }

        /// <summary>
        /// Hidden from IntelliSense and help output; the extended provider below has no such
        /// attribute.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
        public IDBSchemaProvider DBSchemaProvider { get; set; }
        public IDBSchemaProviderEx DBSchemaProviderEx { get; set; }
        public IResultSchemaProvider ResultSchemaProvider { get; set; }
        public IParameterService ParameterService { get; set; }
        public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }
        public IServiceProvider PropertyGridServices { get; set; }
        public ICustomQueryValidator QueryValidator { get; set; }
        public SqlWizardOptions Options { get; set; }
        public IDisplayNameProvider DisplayNameProvider { get; set; }
        public IConnectionProviderService ConnectionProviderService { get; set; }
    }
}
