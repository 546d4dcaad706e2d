/*
 * Keeps a strong reference to every callback wrapper added, so each one lives as long as the
 * owner.
 */
using System.Collections.Generic;

namespace P7ZipSharp {
    public class InterfaceCallbackOwner : IInterfaceCallbackOwner
    {
        private List<IUnknown_Callback> callbacks = new List<IUnknown_Callback>();

        public void AddInterfaceCallback(IUnknown_Callback unknownCallback)
        {
            callbacks.Add(unknownCallback);
        }
    }
}
