/*
 * Receives an event with its source, kind and argument object.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    public interface IEventListener
    {
        void OnEventFired(IEventSource source, EventType type, object args);
    }
}
