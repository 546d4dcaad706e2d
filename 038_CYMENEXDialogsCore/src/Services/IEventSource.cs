/*
 * Raises EventFired for its events.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    public interface IEventSource
    {
        event EventHandler<EventSourceEventFiredEventArgs> EventFired;
    }
}
