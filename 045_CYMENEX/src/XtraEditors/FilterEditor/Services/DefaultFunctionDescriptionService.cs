/*
 * Looks up the custom function registered with CriteriaOperator under the operator's string form
 * and returns its Description when that function is browsable, otherwise null. The constructor is
 * private, so callers share Instance.
 */
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;

namespace CYMENEX.XtraEditors.FilterEditor.Services {
    internal sealed class DefaultFunctionDescriptionService : IOperatorDescriptionService {
        DefaultFunctionDescriptionService() { }
        public readonly static IOperatorDescriptionService Instance = new DefaultFunctionDescriptionService();
        string IOperatorDescriptionService.GetDescription(object @operator) {
            ICustomFunctionOperatorBrowsable foperator = CriteriaOperator.GetCustomFunction(@operator?.ToString()) as ICustomFunctionOperatorBrowsable;
            return foperator ?.Description;
        }
    }
}
