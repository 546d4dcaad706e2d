/*
 * Holds appearance name keys for year view month and week headers. Each constant equals its own
 * name, and each header has an alternate variant beside the regular one.
 */
#region Using Directives
using CYMENEX.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public static class YearViewAppearanceNames {
		public const string MonthHeaderCaption = "MonthHeaderCaption";
		public const string MonthAlternateHeaderCaption = "MonthAlternateHeaderCaption";
		public const string WeekHeaderCaption = "WeekHeaderCaption";
		public const string WeekAlternateHeaderCaption = "WeekAlternateHeaderCaption";
	}
}
