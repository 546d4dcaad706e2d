/*
 * Marker types for resource parameters; neither declares any members.
 */
namespace CYMENEX.Web.Internal {
    public class ResourceUICultureParameter : ResourceParameter {
    }
    public abstract class ResourceParameter {
    }
}
