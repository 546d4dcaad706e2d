/*
 * Menu kinds carry explicit, non-sequential values: RulerMenu 19, AppointmentMenu 20, DefaultMenu
 * 21, DependencyMenu 42.
 */
#region Using Directives
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing.Design;
#endregion
namespace CYMENEX.XtraScheduler.Views {
	public enum SchedulerMenuType {
		AppointmentMenu = 20,
		RulerMenu = 19,
		DependencyMenu = 42,
		DefaultMenu = 21
	}
}
