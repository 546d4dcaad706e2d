/*
 * Builds the header and border pieces of a day cell in a vertical single-week layout: the caption
 * comes from a provider template or a date fitted to the header width. The header type follows the
 * border calculation mode.
 */
using System;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.Utils.Drawing;
using System.Windows.Forms;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	#region VerticalSingleWeekCell
	public class VerticalSingleWeekCell : SingleWeekCellBase {
		#region Ctors
		public VerticalSingleWeekCell(BaseHeaderAppearanceContainer headerAppearance, bool enhancedBorderCalculation) 
			: base(headerAppearance, enhancedBorderCalculation){
		}
	   #endregion
		protected internal override void SetHeaderCaption(HeaderCaptionFormatProviderBase provider, GraphicsCache cache) {
			if (provider != null) {
				string template = provider.GetVerticalWeekCellHeaderCaption(Header);
				if (!String.IsNullOrEmpty(template)) {
					// The template is formatted with the cell's Date as argument zero, in the
					// preferred culture.
					Header.Caption = String.Format(DateTimeFormatHelper.PreferredDateTimeCulture, template, this.Date);
					return;
				}
			}
			// Used when there is no provider or the template is null or empty; the caption leaves
			// out the year and is fitted to the header text width.
			Header.Caption = DateTimeFormatHelperWin.DateToStringWithoutYearOptimal(cache.Graphics, Header.CaptionAppearance.Font, this.Date, Header.TextBounds.Width);
		}
		protected internal override DayHeader CreateHeaderInstance(BaseHeaderAppearance appearance, bool enhancedBorderCalculation) {
			// Only enhanced border calculation gets the month-view header type.
			if (!enhancedBorderCalculation)
				return new DayHeader(appearance);
			else
				return new MonthViewTimeCellHeader(appearance, enhancedBorderCalculation);
		}
		protected internal override Rectangle GetHighlightTodayRightBorderBounds(BorderObjectPainter painter) {
			// The today highlight's right border takes the whole cell bounds.
			return Bounds;
		}
	}
	#endregion
}
