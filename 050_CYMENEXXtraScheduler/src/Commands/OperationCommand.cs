/*
 * Base for commands that run an operation: each execution builds a fresh IOperation through
 * CreateOperation, stores it in Operation and then starts it, so Operation stays null until the
 * first execution.
 */
#region using

using CYMENEX.XtraScheduler.Operations;

#endregion

namespace CYMENEX.XtraScheduler.Commands {
	public abstract class OperationCommand : SchedulerMenuItemWinSimpleCommand {
		private IOperation operation;
		protected OperationCommand(ISchedulerCommandTarget target) : base(target) { }
		internal IOperation Operation { get { return operation; } }
		protected internal override void ExecuteCore() {
			operation = CreateOperation();
			StartOperation();
		}
		protected internal abstract IOperation CreateOperation();
		protected internal virtual void StartOperation() {
			Operation.Start();
		}
	}
}
