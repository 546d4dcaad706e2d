/*
 * Band drawer contract: CalculateViewInfo and DrawBand each take a GraphicsCache and
 * AppointmentBandDrawArgs, and Bounds is read-only.
 */
namespace CYMENEX.XtraScheduler {
    using System.Drawing;
    using CYMENEX.Utils.Drawing;

    public interface IAppointmentBandDrawer {

        Rectangle Bounds { get; }

        void DrawBand(GraphicsCache cache, AppointmentBandDrawArgs drawArgs);

        void CalculateViewInfo(GraphicsCache cache, AppointmentBandDrawArgs drawArgs);
        
    }

}
