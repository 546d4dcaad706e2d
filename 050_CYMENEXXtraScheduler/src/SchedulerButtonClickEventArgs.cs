/*
 * Cancelable event data that carries the resource and resource category tied to a scheduler button
 * click; both values are fixed at construction.
 */
using System.ComponentModel;

namespace CYMENEX.XtraScheduler {
    internal class SchedulerButtonClickEventArgs : CancelEventArgs {
        internal SchedulerButtonClickEventArgs(Resource resource, ResourceCategory category)
            : base() {
            Resource = resource;
            ResourceCategory = category;
        }
        public Resource Resource { get; }
        public ResourceCategory ResourceCategory { get; }
    }
}
