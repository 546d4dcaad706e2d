/*
 * Presenter that returns preview data.
 */
using CYMENEX.DataAccess.Wizard;

namespace CYMENEX.DataAccess.Native.Sql.QueryBuilder
{
    public interface IParametersPresenter
    {
        PreviewData GetPreviewData();
    }
}
