/*
 * Declares lookup of a Bookmark in the model by its name string.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Services.Implementation
{
    public interface IBookmarkResolutionService
    {
        Bookmark FindBookmarkByName(string name);
    }
}
