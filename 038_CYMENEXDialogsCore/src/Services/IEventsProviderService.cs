/*
 * Hub that joins event sources to listeners; sources and listeners are added and removed
 * separately.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    public interface IEventsProviderService : IDisposable
    {
        void AddListener(IEventListener listener);

        void RemoveListener(IEventListener listener);

        void AddSource(IEventSource source);

        void RemoveSource(IEventSource source);
    }
}
