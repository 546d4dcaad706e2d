/*
 * Builds the memo print layout for the one appointment taken from the print style at construction.
 * The appointment is added to the inherited table, the table is measured against the page width
 * and arranged inside the page, and the table itself is returned as the view info.
 */
using System.Drawing;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler.Printing.Native {
	internal class RibbonFormPreviewMemoPrintViewInfoBuilder : MemoPrintViewInfoBuilder {
		Appointment appointment;
		public RibbonFormPreviewMemoPrintViewInfoBuilder(RibbonFormPreviewMemoPrintStyle printStyle, SchedulerControl control, GraphicsInfo gInfo)
			: base(printStyle, control, gInfo) {
			this.appointment = printStyle.Appointment;
		}
		public override IPrintableObjectViewInfo CreateViewInfo(Rectangle pageBounds) {
			AddAppointment(appointment);
			// Measures one pixel narrower than the page, then arranges inside a rectangle shrunk
			// by one pixel on each side. For example, a 500x700 page measures at width 499 and
			// arranges in 498x698 at offset (1,1).
			Table.Measure(GInfo.Cache, pageBounds.Width - 1);
			Rectangle bounds = pageBounds;
			bounds.Inflate(new Size(-1, -1));
			Table.Arrange(bounds);
			return Table;
		}
	}
}
