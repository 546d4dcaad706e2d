/*
 * Handles an event from outside, given its source, kind and argument.
 */
namespace CYMENEX.Dialogs.Core.Services
{
    public interface IExternalEventsProcessor
    {
        void Process(IEventSource source, EventType type, object args);
    }
}
