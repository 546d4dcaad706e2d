/*
 * Decides whether access is granted to a given protected range.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout {
    public interface IProtectedRangeResolver {
        bool IsAccessGranted(ModelProtectedRange protectedRange);
    }
}
