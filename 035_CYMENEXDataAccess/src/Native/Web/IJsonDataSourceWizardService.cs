/*
 * Declares the web wizard service for JSON sources: it gets a schema for a request synchronously
 * or asynchronously, validates a URI source, and saves the source a schema request describes.
 */
using System.Threading.Tasks;
using CYMENEX.DataAccess.Native.Web.DataContracts;

namespace CYMENEX.DataAccess.Native.Web {
    public interface IJsonDataSourceWizardService {
        JsonSchemaResponse GetJsonSchema(JsonSchemaRequest request);
        Task<JsonSchemaResponse> GetJsonSchemaAsync(JsonSchemaRequest request);
        JsonUriSourceValidationResponse ValidateUriJsonSource(JsonUriSourceValidationRequest request);
        void SaveJsonSource(JsonSchemaRequest request);
    }
}
