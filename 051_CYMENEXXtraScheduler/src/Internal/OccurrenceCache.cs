/*
 * Keeps generated recurrence occurrences in a two-level map, from recurrence-info id to recurrence
 * index to appointment, and reports additions and removals through two events. Every access to the
 * map locks the outer dictionary, which is created on first use. RemoveOccurrence and RemoveAll
 * raise OccurrenceRemoved for each entry they drop, while Clear and RemoveOccurrences discard
 * entries without raising events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal {
    public class OccurrenceCache {
        Dictionary<object, Dictionary<int, Appointment>> cache;

        Dictionary<object, Dictionary<int, Appointment>> Cache { get { return cache ?? (cache = new Dictionary<object, Dictionary<int, Appointment>>()); } }
        public event EventHandler<OccurrenceCacheEventArgs> OccurrenceAdded;
        public event EventHandler<OccurrenceCacheEventArgs> OccurrenceRemoved;

        public void AddOccurrence(Appointment occurrence) {
            // Only appointments of type Occurrence are cached; anything else is ignored and no
            // event is raised.
            if (occurrence.Type != AppointmentType.Occurrence)
                return;
            // The inner dictionary for a recurrence id is created with its first occurrence, and
            // an occurrence whose index is already present replaces the cached one.
            lock (Cache)
                Cache.GetOrAdd(occurrence.RecurrenceInfo.Id, () => { return new Dictionary<int, Appointment>(); }).Set(occurrence.RecurrenceIndex, occurrence);
            // Raised after the lock is released, and raised even when the add replaced an existing
            // entry.
            RaiseOccurrenceAdded(occurrence);
        }
        public void RemoveOccurrence(Appointment occurrence) {
            if (occurrence.RecurrenceInfo == null)
                return;
            RemoveOccurrenceCore(occurrence, occurrence.RecurrenceInfo.Id, occurrence.RecurrenceIndex);  
        }
        public void RemoveOccurrence(object recurrenceInfoId, int occurrenceIndex) {
            RemoveOccurrenceCore(null, recurrenceInfoId, occurrenceIndex);
        }
        public void RemoveAll() {
            // Checks the field rather than the property, so an unused cache is not created just to
            // be emptied.
            if (cache == null)
                return;
            lock (Cache) {
                foreach (Appointment occ in (from entry in Cache.Values from occurence in entry.Values select occurence)) {
                    // Handlers run while the cache lock is still held.
                    RaiseOccurrenceRemoved(occ);
                }
                Cache.Clear();
            }
        }
        public Appointment GetOccurrence(object recurrenceInfoId, int occurrenceIndex) {
            lock (Cache) {
                Dictionary<int, Appointment> dic = Cache.Get(recurrenceInfoId);
                if (dic == null)
                    return null;
                return dic.Get(occurrenceIndex);
            }
        }
        public void Clear() {
            if (cache != null)
                lock (cache)
                    cache.Clear();
        }
        public void RemoveOccurrences(object recurrenceInfoId) {
            lock (Cache)
                Cache.Remove(recurrenceInfoId);
        }
        void RemoveOccurrenceCore(Appointment occurrence, object recurrenceInfoId, int occurrenceIndex) {
            if (recurrenceInfoId == null)
                return;
            lock (Cache) {
                Dictionary<int, Appointment> dic = Cache.Get(recurrenceInfoId);
                if (dic == null)
                    return;
                // When only an id and index are given, the cached appointment is fetched first so
                // the event can carry it; the event fires only if that index was actually present.
                Appointment occ = occurrence ?? dic.Get(occurrenceIndex);
                if (dic.Remove(occurrenceIndex))
                    RaiseOccurrenceRemoved(occ);
            }
        }
        void RaiseOccurrenceAdded(Appointment occurrence) {
            if (OccurrenceAdded != null)
                OccurrenceAdded(this, new OccurrenceCacheEventArgs(occurrence));
        }
        void RaiseOccurrenceRemoved(Appointment occurrence) {
            if (OccurrenceRemoved != null)
                OccurrenceRemoved(this, new OccurrenceCacheEventArgs(occurrence));
        }
    }
    public class OccurrenceCacheEventArgs : EventArgs {
        public OccurrenceCacheEventArgs(Appointment occurrence) {
            Occurrence = occurrence;
        }

        public Appointment Occurrence { get; internal set; }
    }
}
