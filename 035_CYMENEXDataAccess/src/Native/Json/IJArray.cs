/*
 * A JSON container whose child tokens can be enumerated.
 */
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Native.Json {
    public interface IJArray : IJContainer {
        IEnumerable<IJToken> Children();
    }
}
