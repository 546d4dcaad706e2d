/*
 * Commands that scroll the active view's logical grid by an offset and report how far it actually
 * moved. Callers use the static Execute helpers. These get a command from the command factory
 * service, set PhysicalOffset and StartPoint, run it and read back ScrolledOffset. The scrolling
 * happens in ForceExecute, which the base leaves empty. The base keeps the commands always visible
 * and enabled, with no menu id.
 */
#region using
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using System.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.Commands {
	public abstract class ScrollByPhysicalOffsetCommandBase : SchedulerCommand {
		protected ScrollByPhysicalOffsetCommandBase(ISchedulerCommandTarget target) : base(target) { }
		public override SchedulerMenuItemId MenuId { get { return (SchedulerMenuItemId)(-1); } }
		public override Localization.SchedulerStringId DescriptionStringId { get { return Localization.SchedulerStringId.Description_ScrollByPhysicalOffsetCommand; } }
		public override Localization.SchedulerStringId MenuCaptionStringId { get { return Localization.SchedulerStringId.Description_ScrollByPhysicalOffsetCommand; } }
		public int PhysicalOffset { get; set; }
		/// <summary>
		/// Result written by ForceExecute from the grid's return value; it keeps its old value when
		/// no grid can be built.
		/// </summary>
		public int ScrolledOffset { get; set; }
		internal Point StartPoint { get; set; }
		public override void ForceExecute(ICommandUIState state) { }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Visible = true;
			state.Enabled = true;
		}
	}
	public class ScrollHorizontallyByPhysicalOffsetCommand : ScrollByPhysicalOffsetCommandBase {
		internal static int Execute(SchedulerControl scheduler, int physicalOffset, Point startPoint) {
			ScrollByPhysicalOffsetCommandBase command = scheduler.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(Commands.SchedulerCommandId.ScrollHorizontallyByPhysicalOffset) as ScrollByPhysicalOffsetCommandBase;
			// Returns 0 when no factory service is registered or the factory gives a command of
			// another type, so callers see this as no scroll.
			if (command == null) return 0;
			command.PhysicalOffset = physicalOffset;
			command.StartPoint = startPoint;
			command.Execute();
			return command.ScrolledOffset;
		}
		public ScrollHorizontallyByPhysicalOffsetCommand(ISchedulerCommandTarget target) : base(target) { }
		public override void ForceExecute(ICommandUIState state) {
			ViewLogicalGrid grid = ViewLogicalGrid.Create(((SchedulerControl)Control.Owner).ActiveView);
			// When the active view yields no grid, nothing scrolls and ScrolledOffset is left
			// unchanged.
			if (grid == null) return;
			ScrolledOffset = grid.ScrollHorizontal(PhysicalOffset);
		}
	}
	public class ScrollVerticallyByPhysicalOffsetCommand : ScrollByPhysicalOffsetCommandBase {
		internal static int Execute(SchedulerControl scheduler, int physicalOffset, Point startPoint) {
			ScrollByPhysicalOffsetCommandBase command = scheduler.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(Commands.SchedulerCommandId.ScrollVerticallyByPhysicalOffset) as ScrollByPhysicalOffsetCommandBase;
			if (command == null) return 0;
			command.PhysicalOffset = physicalOffset;
			command.StartPoint = startPoint;
			command.Execute();
			return command.ScrolledOffset;
		}
		public ScrollVerticallyByPhysicalOffsetCommand(ISchedulerCommandTarget target) : base(target) { }
		public override void ForceExecute(ICommandUIState state) {
			ViewLogicalGrid grid = ViewLogicalGrid.Create(((SchedulerControl)Control.Owner).ActiveView);
			if (grid == null) return;
			// Only the vertical command initializes the grid at StartPoint before scrolling; the
			// horizontal command ignores StartPoint.
			grid.Initialize(StartPoint);
			ScrolledOffset = grid.ScrollVertical(PhysicalOffset);
		}
	}
}
