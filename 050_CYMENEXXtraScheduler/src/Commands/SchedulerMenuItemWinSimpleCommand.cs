/*
 * Base for menu commands that need the Windows SchedulerControl. The constructor takes it from the
 * inner control's owner and calls ThrowArgumentException when the owner is not one. Image
 * resources are read from the executing assembly.
 */
using System.Reflection;
namespace CYMENEX.XtraScheduler.Commands {
	public abstract class SchedulerMenuItemWinSimpleCommand : SchedulerMenuItemSimpleCommand {
		readonly SchedulerControl control;
		protected SchedulerMenuItemWinSimpleCommand(ISchedulerCommandTarget target)
			: base(target) {
			this.control = InnerControl.Owner as SchedulerControl;
			if (this.control == null)
				Native.Exceptions.ThrowArgumentException("target", target);
		}
		protected internal SchedulerControl SchedulerControl { get { return this.control; } }
		protected override System.Reflection.Assembly ImageResourceAssembly { get { return Assembly.GetExecutingAssembly(); } }
	}
}
