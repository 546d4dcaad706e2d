/*
 * Three painting states, ordered Unpainted, Painting, Painted, valued 0 to 2.
 */
namespace CYMENEX.XtraScheduler.Drawing
{
    public enum AppointmentPaintingState { Unpainted, Painting, Painted }
}
