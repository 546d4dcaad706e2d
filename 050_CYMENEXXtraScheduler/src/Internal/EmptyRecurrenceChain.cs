/*
 * Implements the recurrence-chain contract as a no-op. Every query returns false or null, and
 * every mutation does nothing. Callers can invoke the chain without null checks, but nothing they
 * register, create or delete is kept. A later lookup of the same occurrence or exception therefore
 * still returns null.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using CYMENEX.XtraScheduler;
    using CYMENEX.XtraScheduler.Internal.Native;
    using CYMENEX.XtraScheduler.Native;
    using System;
    using System.ComponentModel;

    internal class EmptyRecurrenceChain : IRecurrenceChain, INotifyPropertyChanged, IDisposable {
        /// <summary>
        /// The three events are raised only through the protected Raise helpers below, and no
        /// member of this class calls those helpers.
        /// </summary>
        public event CancellablePropertyChangingEventHandler PropertyChanging;

        public event PropertyChangingEventHandler NotifyPropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Both Can checks return false, so callers that check first never reach the delete methods
        /// through this chain.
        /// </summary>
        public bool CanDeleteExceptions() {
            return false;
        }

        public bool CanDeleteOccurrence(Appointment occurrence) {
            return false;
        }

        public Appointment CreateException(AppointmentType type, int recurrenceIndex) {
            return null;
        }

        public Appointment CreateOccurrence(int recurrenceIndex) {
            return null;
        }

        public Appointment CreateOccurrence(DateTime start) {
            return null;
        }

        public Appointment CreateOccurrence(DateTime start, int recurrenceIndex) {
            return null;
        }

        public void DeleteExceptions() {
        }

        public void DeleteOccurrence(Appointment occurrence) {
        }

        public void Dispose() {
        }

        public Appointment FindException(int recurrenceIndex) {
            return null;
        }

        public Appointment GetOccurrence(int recurrenceIndex) {
            return null;
        }

        public void RegisterException(Appointment exception) {
        }

        public void RegisterOccurrenceCache(OccurrenceCache cache) {
        }

        protected void RaisePropertyChanged(string propertyName) {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanging(string propertyName) {
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, new CancellablePropertyChangingEventArgs(propertyName, null, null));
        }

        protected void RaiseNotifyPropertyChanging(string propertyName) {
            if (this.NotifyPropertyChanging != null)
                this.NotifyPropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        public Appointment RecurrencePattern { get { return null; } }

        public IRecurrenceInfo RecurrenceInfo {
            get { return null; }
            // The setter discards the value, so the getter still returns null right after an
            // assignment.
            set { }
        }

        /// <summary>
        /// Builds a new empty collection on every read, so items a caller adds are lost and two
        /// reads never return the same instance.
        /// </summary>
        public AppointmentBaseCollection RecurrenceExceptions { get { return new AppointmentBaseCollection(); } }
    }
}
