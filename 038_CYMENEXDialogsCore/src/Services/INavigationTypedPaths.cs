/*
 * Exposes typed paths as a string array.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    internal interface INavigationTypedPaths
    {
        string[] TypedPaths { get; }
    }
}
