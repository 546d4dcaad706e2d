/*
 * Builds a horizontal single-month cell whose header is a YearViewCellHeader, captioned with the
 * day number of the cell's interval start.
 */
#region Using Directives

using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Services.Internal;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	#region HorizontalSingleMonthCell
	public class HorizontalSingleMonthCell : SingleMonthCellBase {
		public HorizontalSingleMonthCell(BaseHeaderAppearanceContainer headerAppearance, bool enhancedBorderCalculation)
			: base(headerAppearance, enhancedBorderCalculation) {
		}
		protected internal override DayHeader CreateHeaderInstance(BaseHeaderAppearance appearance, bool enhancedBorderCalculation) {
			return new YearViewCellHeader(appearance, enhancedBorderCalculation);
		}
		/// <summary>
		/// Ignores the provider and cache; for an interval starting on the 7th, the caption is "7",
		/// with no leading zero.
		/// </summary>
		protected internal override void SetHeaderCaption(HeaderCaptionFormatProviderBase provider, GraphicsCache cache) {
			Header.Caption = Interval.Start.Day.ToString();
		}
	}
	#endregion
}
