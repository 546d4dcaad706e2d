/*
 * An event delegate whose argument type is contravariant, because of the in modifier.
 */
namespace CYMENEX.Dialogs.Core.Collections.Old
{
    internal delegate void EventHandlerEx<in T>(object sender, T args);
}
