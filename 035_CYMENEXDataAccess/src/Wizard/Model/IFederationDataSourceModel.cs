/*
 * Federation model with read-only Queries and Relations lists, whose contents can change but which
 * cannot be replaced, and a settable current QueryNode; each query is wrapped in a CheckItem.
 */
using CYMENEX.DataAccess.DataFederation;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IFederationDataSourceModel : IDataComponentModel
    {
        List<CheckItem<QueryNode>> Queries { get; }
        List<FederationMasterDetailInfo> Relations { get; }
        QueryNode Query { get; set; }
    }
}
