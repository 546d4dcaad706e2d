/*
 * Holds the state of a recurrence pattern appointment. It owns a recurrence chain that holds the
 * recurrence info and the exception occurrences. The chain's change events are re-raised as
 * RecurrenceInfo notifications on the owner, and the owner's reminders are updated. The query
 * interval spans the whole series and is cached until the chain changes. Initialize must run
 * before RecurrenceChain is used, because the chain is created there. Deleting the pattern or
 * switching it to Normal removes its exceptions first.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Native {
	public class InnerPatternAppointment : InnerAppointment {
		#region Fields
		IRecurrenceChain recurrenceChain;
		/// <summary>
		/// These are cached query bounds; null means they are not computed yet or were cleared by
		/// ResetQueryTime.
		/// </summary>
		DateTime? recurrenceStart;
		DateTime? recurrenceEnd;
		#endregion
		public InnerPatternAppointment(Appointment owner)
			: base(owner) {
		}
		#region Properties
		public override AppointmentType Type {
			get { return AppointmentType.Pattern; }
		}
		public override IRecurrenceChain RecurrenceChain { get { return recurrenceChain; } }
		public override DateTime QueryStart {
			get {
				// The first read computes and stores the value, and later reads reuse it. For
				// example, if the series starts at 9:00 and one exception was moved to 8:00,
				// QueryStart is 8:00.
				return recurrenceStart ?? (recurrenceStart = CalcRecurrenceStart()).Value;
			}
		}
		public override DateTime QueryEnd {
			get {
				return recurrenceEnd ?? (recurrenceEnd = CalcRecurrenceEnd()).Value;
			}
		}
		/// <summary>
		/// Both the exceptions and the recurrence info come from the chain, so these properties
		/// throw if Initialize has not run.
		/// </summary>
		protected internal override AppointmentBaseCollection PatternExceptions { get { return RecurrenceChain.RecurrenceExceptions; } }
		protected internal override IRecurrenceInfo InnerRecurrenceInfo { get { return RecurrenceChain.RecurrenceInfo; } }
		protected internal override IRecurrenceInfo RecurrenceInfo { get { return InnerRecurrenceInfo; } }
		#endregion
		public override bool CanChangeType(AppointmentType newType) {
			return newType == AppointmentType.Normal;
		}
		public override void Initialize() {
			base.Initialize();
			recurrenceChain = CreateRecurrenceChain();
			SubscribeRecurrenceChainEvents();
		}
		public override void BeforeChangeAppointmentType() {
			// Exceptions have no meaning without a pattern, so they are removed before the type
			// changes.
			RecurrenceChain.DeleteExceptions();
		}
		public override void SetRecurrenceInfo(IRecurrenceInfo recurrenceInfo) {
			Guard.ArgumentNotNull(recurrenceInfo, "recurrenceInfo");
			// Chain handlers are detached while the info is replaced, so this assignment raises no
			// RecurrenceInfo notifications; the finally block reattaches them even if the setter
			// throws.
			UnsubscribeRecurrenceChainEvents();
			try {
				RecurrenceChain.RecurrenceInfo = recurrenceInfo;
			}
			finally {
				SubscribeRecurrenceChainEvents();
			}
		}
		public override IAppointmentReminders CreateReminders(bool appendSingleReminderByDefault, DstBehaviorType dstBehaviorType) {
			return new DefaultPatternAppointmentReminders(Owner, appendSingleReminderByDefault, dstBehaviorType);
		}
		public override void AfterChangeAppointmentType(InnerAppointment previousInnerAppointment) {
			base.AfterChangeAppointmentType(previousInnerAppointment);
			// Unlike the normal variant, this always copies the previous reminders and has no null
			// check.
			CreateRemindersFromCollection(previousInnerAppointment.AppointmentReminders.Reminders, true);
		}
		protected internal virtual IRecurrenceChain CreateRecurrenceChain() {
			return new DefaultRecurrenceChain(Owner);
		}
		protected internal virtual void SubscribeRecurrenceChainEvents() {
			RecurrenceChain.NotifyPropertyChanging += new PropertyChangingEventHandler(OnRecurrenceChainNotifyPropertyChanging);
			RecurrenceChain.PropertyChanging += new CancellablePropertyChangingEventHandler(OnRecurrenceChainChanging);
			((INotifyPropertyChanged)RecurrenceChain).PropertyChanged += new PropertyChangedEventHandler(OnRecurrenceChainChanged);
		}
		protected internal virtual void UnsubscribeRecurrenceChainEvents() {
			RecurrenceChain.NotifyPropertyChanging -= new PropertyChangingEventHandler(OnRecurrenceChainNotifyPropertyChanging);
			RecurrenceChain.PropertyChanging -= new CancellablePropertyChangingEventHandler(OnRecurrenceChainChanging);
			((INotifyPropertyChanged)RecurrenceChain).PropertyChanged -= new PropertyChangedEventHandler(OnRecurrenceChainChanged);
		}
		protected internal virtual void OnRecurrenceChainChanging(object sender, CancellablePropertyChangingEventArgs e) {
			// The change is cancelled when the owner's listeners refuse the "RecurrenceInfo"
			// change.
			e.Cancel = !RaisePropertyChanging<object>("RecurrenceInfo", e.OldValue, e.NewValue);
		}
		protected internal virtual void OnRecurrenceChainChanged(object sender, EventArgs e) {
			// The cache is cleared before notifying, so listeners that read QueryStart or QueryEnd
			// get recomputed bounds.
			ResetQueryTime();
			RaisePropertyChanged("RecurrenceInfo");
			((IInternalAppointment)Owner).UpdateReminders();
		}
		protected internal override void OnResourceIdsChanging(object sender, CancellablePropertyChangingEventArgs e) {
			e.Cancel = !RaisePropertyChanging<object>("Resources", e.OldValue, e.NewValue);
		}
		protected internal override bool CanDelete() {
			// The owner's Deleting event can veto first; the chain is asked only if that passes.
			if (!((IInternalPersistentObject)Owner).RaiseDeleting())
				return false;
			return RecurrenceChain.CanDeleteExceptions();
		}
		protected internal override void Delete() {
			IInternalAppointment pattern = (IInternalAppointment)Owner;
			// Exceptions are removed before the pattern itself is marked Deleted.
			RecurrenceChain.DeleteExceptions();
			((IInternalPersistentObject)pattern).RaiseStateChanged(PersistentObjectState.Deleted);
		}
		protected override void Dispose(bool disposing) {
			try {
				// The null check lets Dispose run before Initialize or more than once. Handlers
				// are removed before the chain is disposed.
				if (recurrenceChain != null) {
					UnsubscribeRecurrenceChainEvents();
					((IDisposable)recurrenceChain).Dispose();
					recurrenceChain = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		protected void OnRecurrenceChainNotifyPropertyChanging(object sender, PropertyChangingEventArgs e) {
			BaseAppointment.RaiseNotifyPropertyChanging(e.PropertyName);
		}
		protected internal override void ResetQueryTime() {
			recurrenceStart = null;
			recurrenceEnd = null;
		}
		DateTime CalcRecurrenceStart() {
			// The result is the earliest of the recurrence start and every exception's start.
			DateTime start = RecurrenceInfo.Start;
			RecurrenceChain.RecurrenceExceptions.ForEach(e => {
				if (e.Start < start)
					start = e.Start;
			});
			return start;
		}
		DateTime CalcRecurrenceEnd() {
			OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(RecurrenceInfo);
			// The end of the calculated series interval is then extended by any exception that
			// ends later.
			DateTime end = calculator.CalcSequenceInterval(Owner).End;
			RecurrenceChain.RecurrenceExceptions.ForEach(e => {
				if (e.End > end)
					end = e.End;
			});
			return end;
		}
	}
}
