/*
 * Reuses the shared JSON-source dialog flow and, when it succeeds, returns the custom source's
 * Json text.
 */
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.UI.Design;
using CYMENEX.Data.Utils;

namespace CYMENEX.DataAccess.UI.Native.Json {
    public class JsonSourceJsonEditor : JsonSourceJsonUriEditor {
        protected override object GetNewEditValue(JsonSourceBase jsonSource) {
            return ((CustomJsonSource)jsonSource).Json;
        }
    }
}
