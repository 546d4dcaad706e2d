/*
 * Enumerations for a date-time range client: vertical label placement and the measure unit from
 * Hour up to Year, plus the delegate for custom label drawing.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Accessibility;
using CYMENEX.LookAndFeel;
using System.Drawing.Text;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors {
	#region enums
	public enum DateTimeRangeClientLabelVerticalAlignment { Default, Top, Bottom }
	public enum DateTimeRangeClientMeasureType { Hour, Day, Week, Month, Year }
	#endregion enums
	#region delegates
	public delegate void DateTimeRangeClientCustomDrawLabelEventHandler(object sender, DateTimeRangeClientCustomDrawLabelEventArgs e);
	#endregion delegates
}
