/*
 * Parameterless callback that returns an array of strings.
 */
namespace CYMENEX.DataAccess.Native.Sql{
    public delegate string[] GetItemsListDelegate();
}
