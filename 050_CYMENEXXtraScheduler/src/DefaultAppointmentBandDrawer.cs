/*
 * Builds the default appointment band drawer: a painter colored by the view through a skin cache
 * set to the control's DPI scale and unlabeled-coloring option, plus a view info bound to that
 * painter.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using System.Drawing;
using System.Windows.Forms;
namespace CYMENEX.XtraScheduler {
	public class DefaultAppointmentBandDrawer : AppointmentBandDrawerBase {
		public DefaultAppointmentBandDrawer(CYMENEX.XtraScheduler.Drawing.IAppointmentView view, SchedulerControl owner) : base(view, owner) { }
		/// <summary>
		/// The cast expects Painter to come from CreatePainter below; any other painter type throws
		/// InvalidCastException.
		/// </summary>
		DefaultAppointmentBandDrawerPainter DefaultPainter { get { return (DefaultAppointmentBandDrawerPainter)Painter; } }
		protected override AppointmentBandDrawerViewInfoBase CreateViewInfo() {
			return new DefaultAppointmentBandDrawerViewInfo(this, View, DefaultPainter);
		}
		protected override AppointmentBandDrawerPainterBase CreatePainter() {
			ColoredSkinElementCache skinCache = new ColoredSkinElementCache();
			skinCache.ScaleDPI = ScaleDPI;
			skinCache.ColorizeNoneLabel = this.ColorizeUnlabeledAppointments;
			// The cache is configured first so the view receives those settings when it picks the
			// color.
			Color color = View.CheckAppointmentColor(skinCache, this.LookAndFeel);
			// The same cache is handed to the painter.
			return new DefaultAppointmentBandDrawerPainter(this.LookAndFeel, color, this.AdjustForeColorMode, ScaleDPI) { SkinCache = skinCache };
		}
	}
}
