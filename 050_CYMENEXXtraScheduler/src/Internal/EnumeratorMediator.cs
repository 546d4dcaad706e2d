/*
 * Wraps an enumerator over a NotificationCollection of IN_T so that callers see each element as
 * OUT_T. Both Current getters cast with as, so an element that is not an OUT_T comes back as null
 * instead of throwing.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System.Collections;
    using System.Collections.Generic;
    using CYMENEX.Utils;

    public class EnumeratorMediator<IN_T, OUT_T> : IEnumerator<OUT_T> where IN_T : class where OUT_T : class {
        IEnumerator<IN_T> enumerator;

        public EnumeratorMediator(NotificationCollection<IN_T> items) {
            this.enumerator = items.GetEnumerator();
        }

        public OUT_T Current { get { return enumerator.Current as OUT_T; } }

        object IEnumerator.Current { get { return enumerator.Current as OUT_T; } }

        public void Dispose() {
            // Clearing the field makes a second Dispose call do nothing.
            if (enumerator != null) {
                this.enumerator.Dispose();
                this.enumerator = null;
            }
        }

        public bool MoveNext() {
            return enumerator.MoveNext();
        }

        public void Reset() {
            enumerator.Reset();
        }
    }
}
