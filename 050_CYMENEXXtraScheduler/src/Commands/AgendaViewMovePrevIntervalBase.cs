/*
 * Shared base for the agenda-view previous and next interval commands. It fixes a one-day step,
 * builds a day time scale from that step with a zero offset, and exposes the view typed as the
 * inner agenda view.
 */
using System;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public abstract class AgendaViewMovePrevIntervalBase : SelectionCommand {
		TimeSpan timeScaleDuration = TimeSpan.FromDays(1d);
		protected AgendaViewMovePrevIntervalBase(ISchedulerCommandTarget target) : base(target) { }
		protected TimeSpan TimeScaleDuration { get { return timeScaleDuration; } }
		/// <summary>
		/// The explicit cast throws InvalidCastException if the base view is not an
		/// InnerAgendaView.
		/// </summary>
		protected internal InnerAgendaView View { get { return ((InnerAgendaView)base.View); } }
		protected internal override VisibleIntervalsChangeType MoveSelectionIntoHoleVisibleIntervalsChangeType { get { return VisibleIntervalsChangeType.Leftwards; } }
		protected internal override TimeScale CreateScale() {
			return new DayViewTimeScale(TimeScaleDuration, TimeSpan.Zero);
		}
	}
}
