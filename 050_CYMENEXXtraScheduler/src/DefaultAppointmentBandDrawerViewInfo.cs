/*
 * Lays out one appointment band for drawing. It places the subject text inside the band, clear of
 * the status band and the skin's content padding, and sizes the left and right borders from the
 * painter's minimum border sizes. Each override reads the base class's Bounds and StatusBandRect
 * and measures with the supplied GraphicsCache.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Text;
using CYMENEX.XtraScheduler.Drawing;
using System;
using System.Drawing;

namespace CYMENEX.XtraScheduler {
	#region DefaultAppointmentBandDrawerViewInfo
	public class DefaultAppointmentBandDrawerViewInfo : AppointmentBandDrawerViewInfoBase {
		public DefaultAppointmentBandDrawerViewInfo(AppointmentBandDrawerBase owner, AppointmentViewInfo appointmentViewInfo, DefaultAppointmentBandDrawerPainter painter)
			: base(owner, appointmentViewInfo, painter) {
		}
		/// <summary>
		/// Returns an empty rectangle when there is no subject. Otherwise the text is measured
		/// against the available width, by the HTML string painter or by plain appearance
		/// measuring, and the result is then clamped and centred vertically.
		/// </summary>
		protected override Rectangle CalcSubjectBounds(GraphicsCache cache, AppointmentBandDrawArgs drawArgs) {
			if (string.IsNullOrEmpty(drawArgs.Subject))
				return Rectangle.Empty;
			SkinPaddingEdges padding = Painter.ContentPadding;
			int subjectTextHeight;
			if (drawArgs.AllowHtmlText)
				subjectTextHeight = StringPainter.Default.Calculate(cache, drawArgs.SubjectAppearance, drawArgs.Subject, Bounds.Width - padding.Width).Bounds.Height;
			else
				subjectTextHeight = drawArgs.SubjectAppearance.CalcTextSize(cache, drawArgs.Subject, Bounds.Width - padding.Width - StatusBandRect.Width).ToSize().Height;
			// Without auto height the text is clipped to the padded band: with band height 40,
			// padding height 8 and text height 50, the subject gets 32.
			int subjectHeight = drawArgs.SubjectAutoHeight ? subjectTextHeight : Math.Min(subjectTextHeight, Bounds.Height - padding.Height);
			Rectangle r = Bounds;
			// In right-to-left layout the subject starts after the right padding and the status
			// band width comes off the far side; otherwise it starts after the status band and the
			// left padding.
			r.X += DrawArgs.RightToLeft ? padding.Right : StatusBandRect.Width + padding.Left;
			r.Width -= DrawArgs.RightToLeft ? (StatusBandRect.Width + padding.Left) : StatusBandRect.Width + padding.Right;
			r.Height = subjectHeight;
			int bandHeight = drawArgs.SubjectAutoHeight ? CalculateBandAutoHeight(subjectTextHeight, Bounds.Height) : Bounds.Height;
			// Centres the text in the band: (40 - 32) / 2 moves it down 4 pixels.
			r.Y += (bandHeight - subjectHeight) / 2;
			return r;
		}		
		protected override Rectangle CalcLeftBorderBounds(GraphicsCache cache) {
			Size appointmentLeftBorderMinSize = Painter.GetAppointmentLeftBorderMinBounds(cache).Size;
			return Bounds.WithWidth(appointmentLeftBorderMinSize.Width);
		}
		protected override Rectangle CalcRightBorderBounds(GraphicsCache cache) {
			Size appointmentRightBorderMinSize = Painter.GetAppointmentRightBorderMinBounds(cache).Size;
			return Bounds.RightBoundRect(appointmentRightBorderMinSize.Width);			
		}
	}
	#endregion	
}
