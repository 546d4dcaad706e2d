/*
 * Supplies a context wrapper whose Post takes a callback and the state to pass it.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface ISynchronizationContextProvider
    {
        ISynchronizationContextWrapper GetSynchronizationContext();
    }

    internal interface ISynchronizationContextWrapper
    {
        void Post(Action<object> d, object state);
    }
}
