/*
 * Places fixed-height horizontal bars in rows: the index calculator gives each info a row number
 * (FirstIndexPosition), and the offset is that row times the bar height plus the gap.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System.Threading;

	public class HorizontalAppointmentFixedHeightRelativePositionsCalculator {
		int gapBetweenAppointments;
        protected internal int GapBetweenAppointments { get { return gapBetweenAppointments; } }

        public HorizontalAppointmentFixedHeightRelativePositionsCalculator(int gapBetweenAppointments) {
            this.gapBetweenAppointments = gapBetweenAppointments;
        }

        protected internal virtual void CalculateAppointmentRelativePositions(AppointmentIntermediateViewInfoCollection viewInfos, CancellationToken token) {
            AppointmentIndexesCalculator calculator = new AppointmentIndexesCalculator();
            calculator.CalculateAppointmentIndexes(token, viewInfos);
            int count = viewInfos.Count;
            for (int i = 0; i < count; i++) {
                if(token.IsCancellationRequested)
                    return;
                AppointmentIntermediateViewInfo info = viewInfos[i];
                // E.g. Height 18, gap 2 and row 3 give 60. A cancellation mid-loop leaves the
                // remaining infos with their previous positions.
                info.RelativePosition = (info.Height + GapBetweenAppointments) * info.FirstIndexPosition;
            }
        }
    }
}
