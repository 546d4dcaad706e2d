/*
 * Where an accepted item lies: a normal location, an archive, or unknown.
 */
namespace CYMENEX.Dialogs.Core.View
{
    public enum AcceptContext
    {
        Normal,

        Archive,

        Undefined,
    }
}
