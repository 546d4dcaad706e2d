/*
 * Describes how an appointment's status strip is drawn: its status, the brush that fills it and a
 * border color, and it reports the Status hit-test type. The status and border color either come
 * in directly or are read from an appointment view info's status and appearance.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Drawing
{
    #region AppointmentStatusViewInfo
    public class AppointmentStatusViewInfo : BorderObjectViewInfo
    {
        Brush brush;
        readonly IAppointmentStatus status;
        Color borderColor;

        public AppointmentStatusViewInfo(IAppointmentStatus status, Color borderColor)
        {
            Guard.ArgumentNotNull(status, "status");

            this.status = status;
            this.borderColor = borderColor;
        }

        public AppointmentStatusViewInfo(AppointmentViewInfo viewInfo)
        {
            Guard.ArgumentNotNull(viewInfo, "viewInfo");
            this.status = viewInfo.Status;
            this.borderColor = viewInfo.Appearance.GetBorderColor();
        }

        /// <summary>
        /// The first read asks the status for a brush and caches it. Later reads return that brush
        /// until Brush or SetBrush replaces it.
        /// </summary>
        public Brush Brush { get { if (brush == null)
                                        brush = status.GetBrush();
                                    return brush; } set { brush = value; } }
        public IAppointmentStatus Status { get { return status; } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; } }
        public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.Status; } }

        internal Color ActualColor { get; set; }
        internal bool IsVerticalStatus { get; set; }

        /// <summary>
        /// Unlike the Brush getter, this does not cache: while no brush is assigned, it asks the
        /// status on every call.
        /// </summary>
        protected internal Brush GetBrush()
        {
            if (brush != null)
                return brush;
            return Status.GetBrush();
        }
        protected internal virtual void SetBrush(Brush brush)
        {
            this.brush = brush;
        }
    }
    #endregion

    #region AppointmentStatusViewInfoCollection
    public class AppointmentStatusViewInfoCollection : CYMENEX.Utils.DXCollection<AppointmentStatusViewInfo>
    {
    } 
    #endregion
}
