/*
 * Lets item-deserialization event handlers read the event's root object as a diagram deserializing
 * items container.
 */
using CYMENEX.Diagram.Core.Native.Serialization;
using CYMENEX.Utils.Serializing;

namespace CYMENEX.Diagram.Core.Native {
    static class XtraItemEventArgsExtension {
        public static DiagramDeserializingItemsContainer DeserializingContainer(this XtraItemEventArgs arg) {
            // A direct cast throws if RootObject has another type, and passes null through.
            return (DiagramDeserializingItemsContainer) arg.RootObject;
        }
    }
}
