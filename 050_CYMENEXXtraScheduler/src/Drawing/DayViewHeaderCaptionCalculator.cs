/*
 * Sets captions and tooltips for day headers. The abstract base names three steps. The concrete
 * calculator builds a year-less list of date formats once in its constructor. It measures the
 * header's start date against the given text width with those formats, then uses the measured text
 * as the caption. The tooltip text is the long form of the start date.
 */
using System.Drawing;
using System.Collections.Specialized;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	#region DayViewHeaderCaptionCalculator (abstract class)
	public abstract class DayViewHeaderCaptionCalculator {
		public abstract void CalculateFixedHeaderCaption(DayHeader header);
		public abstract void CalculateOptimalHeaderCaption(DayHeader header, Graphics gr, Size textSize);
		public abstract void CalculateHeaderToolTip(DayHeader header);
	}
	#endregion
	#region DayViewOptimalHeaderCaptionCalculator
	public class DayViewOptimalHeaderCaptionCalculator : DayViewHeaderCaptionCalculator {
		StringCollection formats;
		public DayViewOptimalHeaderCaptionCalculator() {
			this.formats = DateTimeFormatHelper.GenerateFormatsWithoutYear();
		}
		public StringCollection Formats { get { return formats; } }
		/// <summary>
		/// This does nothing here, so the header caption is set only by the optimal calculation.
		/// </summary>
		public override void CalculateFixedHeaderCaption(DayHeader header) {
		}
		public override void CalculateOptimalHeaderCaption(DayHeader header, Graphics gr, Size textSize) {
			StringOptimalMeasurement measurement = DateTimeFormatHelperWin.DateToStringOptimalMeasurement(gr, header.CaptionAppearance.Font, header.Interval.Start, textSize.Width, formats);
			header.Caption = measurement.Text;
			// This flags a tooltip only when the measured text was shortened, so the long date
			// from CalculateHeaderToolTip covers what the caption dropped.
			header.ShouldShowToolTip = measurement.Abbreviated;
		}
		public override void CalculateHeaderToolTip(DayHeader header) {
			header.ToolTipText = DateTimeFormatHelper.DateToLongDateString(header.Interval.Start);
		}
	}
	#endregion
}
