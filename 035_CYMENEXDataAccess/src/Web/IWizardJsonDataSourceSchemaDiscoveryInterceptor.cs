/*
 * Single hook given a JsonDataSource; it returns nothing, so any customization must change that
 * instance.
 */
using CYMENEX.DataAccess.Json;

namespace CYMENEX.DataAccess.Web
{
    public interface IWizardJsonDataSourceSchemaDiscoveryInterceptor
    {
        void Customize(JsonDataSource ds);
    }
}
