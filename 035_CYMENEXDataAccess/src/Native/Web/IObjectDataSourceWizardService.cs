/*
 * Builds an object data source from a model, optionally into an existing instance, and lists the
 * available object descriptions for a context string.
 */
#nullable enable

using CYMENEX.DataAccess.ObjectBinding;

namespace CYMENEX.DataAccess.Native.Web {
    public interface IObjectDataSourceWizardService {
        ObjectDataSource DeserializeObjectDataSource(ObjectDataSourceModel request, ObjectDataSource? objectDataSource = null);
        ObjectDataSourceDescriptionsResponse GetAvailableObjectDescriptions(string context);
    }
}
