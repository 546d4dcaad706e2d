/*
 * JSON source contract holding a JsonConnectionType, a field for each source kind (JSON text, URI
 * or file path), and path and query parameter collections.
 */
using CYMENEX.DataAccess.Json;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseJsonSourcePageView
    {
        JsonConnectionType ConnectionType { get; set; }

        string Json { get; set; }
        string Uri { get; set; }
        string FilePath { get; set; }
        PathParameterCollection PathParameters { get; set; }
        QueryParameterCollection QueryParameters { get; set; }

        event EventHandler Changed;

        /// <summary>
        /// Pushes a URI string into the implementation, separately from the read-write Uri
        /// property.
        /// </summary>
        void SetResultUri(string uri);
    }
}
