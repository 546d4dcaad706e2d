/*
 * Exposes a single settable DataSourceType.
 */
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseDataSourceTypePageView
    {
        DataSourceType DataSourceType { get; set; }
    }
}
