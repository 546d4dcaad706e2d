/*
 * Supplies the federated query builder with a Windows Forms view. The runner stores the owner
 * window, look-and-feel and exception handler given to its constructor, and each CreateView call
 * builds a QueryBuilderViewForm owned by that window. The form's look-and-feel is chained to the
 * stored one, and the form is initialized with the view model and the stored handler before it is
 * returned.
 */
using CYMENEX.DataAccess.Native.DataFederation.QueryBuilder;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Native.DataFederation;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.DataFederation {

    public class FederatedQueryBuilderRunner : FederatedQueryBuilderRunnerBase {
        readonly System.Windows.Forms.IWin32Window owner;
        readonly CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel;
        protected IExceptionHandler LoaderExceptionHandler { get; }
        public FederatedQueryBuilderRunner(IFederatedDataSourceProvider dataSourcesProvider, IExceptionHandler loaderExceptionHandler, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel, System.Windows.Forms.IWin32Window owner) : base(dataSourcesProvider)
        {
            this.LoaderExceptionHandler = loaderExceptionHandler;
            this.owner = owner;
            this.lookAndFeel = lookAndFeel;
        }
        protected override IQueryBuilderView CreateView(IQueryBuilderUIViewModel model) {
            var form = new QueryBuilderViewForm(owner);
            form.LookAndFeel.ParentLookAndFeel = lookAndFeel;
            form.Initialize(model, this.LoaderExceptionHandler);
            return form;
        }
    }
}
