/*
 * A JSON container with enumerable properties and token selection by a string path.
 */
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Native.Json {
    public interface IJObject : IJContainer {
        IEnumerable<IJProperty> Properties();
        object SelectToken(string rootElement);
    }
}
