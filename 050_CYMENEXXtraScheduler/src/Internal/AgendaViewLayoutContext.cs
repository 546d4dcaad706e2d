/*
 * Lays out the agenda view in one step that spans a copy of its whole view interval.
 */
namespace CYMENEX.XtraScheduler.Internal {
	public class AgendaViewLayoutContext : IntervalLayoutContextBase {
		public AgendaViewLayoutContext(AgendaView view) : base(view) {
		}
		protected override TimeInterval CalculateStepInterval(TimeInterval viewInterval) {
			return viewInterval.Clone(false);
		}
	}
}
