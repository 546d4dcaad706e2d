/*
 * Diagram control for the federated query builder; it adds nothing to QueryBuilderDiagramControl.
 */
using System.Windows.Forms;
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    public class FederatedQueryBuilderDiagramControl : QueryBuilderDiagramControl
    {
        public FederatedQueryBuilderDiagramControl() : base()
        {
        }
    }
}
