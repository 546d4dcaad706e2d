/*
 * Holds the output of an appointment layout pass: the appointment view infos, the more-buttons and
 * a list of old view infos. Merge appends another result's three collections to this one, and
 * Clear empties only the view infos and the more-buttons.
 */
using System.Collections.Generic;
namespace CYMENEX.XtraScheduler.Drawing {
    public class AppointmentsLayoutResult : IAppointmentsLayoutResult {
        public AppointmentsLayoutResult() {
            AppointmentViewInfos = new AppointmentViewInfoCollection();
            MoreButtons = new MoreButtonCollection();
            OldAppointmentViewInfos = new List<AppointmentViewInfo>();
        }
        public AppointmentViewInfoCollection AppointmentViewInfos { get; set; }
        public MoreButtonCollection MoreButtons { get; set; }
        public List<AppointmentViewInfo> OldAppointmentViewInfos { get; set; }
        /// <summary>
        /// The interface exposes the concrete collection through its interface type.
        /// </summary>
        IAppointmentViewInfoCollection IAppointmentsLayoutResult.AppointmentViewInfos { get { return AppointmentViewInfos; } }
        public virtual void Merge(IAppointmentsLayoutResult baseLayoutResult) {
            AppointmentsLayoutResult customResult = baseLayoutResult as AppointmentsLayoutResult;
            // A result of any other IAppointmentsLayoutResult type is silently ignored.
            if (customResult != null) {
                MoreButtons.AddRange(customResult.MoreButtons);
                AppointmentViewInfos.AddRange(customResult.AppointmentViewInfos);
                OldAppointmentViewInfos.AddRange(customResult.OldAppointmentViewInfos);
            }
        }
        /// <summary>
        /// OldAppointmentViewInfos is left untouched here.
        /// </summary>
        public virtual void Clear() {
            MoreButtons.Clear();
            AppointmentViewInfos.Clear();
        }
    }
}
