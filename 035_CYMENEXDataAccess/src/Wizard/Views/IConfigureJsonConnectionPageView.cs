/*
 * JSON connection editor initialized from a JsonDataConnection; it exposes the user name, password
 * and header parameters as read-only values.
 */
using CYMENEX.DataAccess.Json;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IConfigureJsonConnectionPageView
    {
        void Initialize(JsonDataConnection dataConnection);

        string UserName { get; }
        string Password { get; }
        HeaderParameterCollection HeaderParameters { get; }
    }
}
