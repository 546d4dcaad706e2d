/*
 * Connects a view's resource navigator to scheduler commands and to the view's resource scroll
 * position. Button types map to command ids in a table built at construction; each lookup asks the
 * inner control's command factory service for a new command, which is then queried for its enabled
 * state or executed. Scroll bar values flow into the view through DoScrollResources, and view
 * values flow back into the scroll bar through UpdateResourceNavigator, with a shared locker
 * stopping that write-back from triggering another scroll.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Services.Internal;
namespace CYMENEX.XtraScheduler.Native {
	#region ResourceScrollController
	public class ResourceScrollController {
		/// <summary>
		/// Held while UpdateResourceNavigator sets the scroll bar, so the value-changed
		/// notifications it raises are ignored.
		/// </summary>
		readonly SchedulerLocker scrollBarValueChangedLocker = new SchedulerLocker();
		public ResourceScrollController(SchedulerViewBase view) {
			if (view == null)
				Exceptions.ThrowArgumentException("view", view);
			this.View = view;
			CreateCommands();
		}
		internal SchedulerViewBase View { get; }
		protected internal Dictionary<NavigatorButtonType, SchedulerCommandId> Commands { get; private set; }
		internal void OnAction(ScrollNotifyAction action, ResourceNavigator resourceNavigator) {
			if (resourceNavigator != null)
				resourceNavigator.NavigatorControl.ScrollBar.OnAction(action);
		}
		/// <summary>
		/// Virtual and called from the constructor, so an override runs before a derived class's
		/// own constructor body.
		/// </summary>
		protected internal virtual void CreateCommands() {
			this.Commands = new Dictionary<NavigatorButtonType, SchedulerCommandId>();
			PopulateCommandTable();
		}
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so an override that adds a button type already
		/// in the table fails.
		/// </summary>
		protected internal virtual void PopulateCommandTable() {
			Commands.Add(NavigatorButtonType.Append, SchedulerCommandId.IncrementResourcePerPageCount);
			Commands.Add(NavigatorButtonType.Remove, SchedulerCommandId.DecrementResourcePerPageCount);
			Commands.Add(NavigatorButtonType.First, SchedulerCommandId.NavigateFirstResource);
			Commands.Add(NavigatorButtonType.PrevPage, SchedulerCommandId.NavigateResourcePageBackward);
			Commands.Add(NavigatorButtonType.Prev, SchedulerCommandId.NavigatePrevResource);
			Commands.Add(NavigatorButtonType.Next, SchedulerCommandId.NavigateNextResource);
			Commands.Add(NavigatorButtonType.NextPage, SchedulerCommandId.NavigateResourcePageForward);
			Commands.Add(NavigatorButtonType.Last, SchedulerCommandId.NavigateLastResource);
		}
		/// <summary>
		/// Returns null when the button type has no entry or the factory service is unavailable.
		/// </summary>
		protected internal virtual SchedulerCommand LookupCommand(NavigatorButtonType type) {
			SchedulerCommandId commandId;
			if (Commands.TryGetValue(type, out commandId))
				return View.Control.InnerControl.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(commandId);
			return null;
		}
		protected internal virtual bool IsResourceNavigatorActionEnabled(NavigatorButtonType type) {
			SchedulerCommand command = LookupCommand(type);
			if (command != null) {
				DefaultCommandUIState state = new DefaultCommandUIState();
				command.UpdateUIState(state);
				return state.Enabled;
			}
			// A button with no command counts as enabled.
			return true;
		}
		protected internal virtual void ExecuteResourceNavigatorAction(NavigatorButtonType type) {
			SchedulerCommand command = LookupCommand(type);
			if (command != null)
				command.Execute();
		}
		protected internal virtual void UpdateResourceNavigator(ResourceNavigator resourceNavigator) {
			ScrollBarBase scrollBar = resourceNavigator.NavigatorControl.ScrollBar;
			// All scroll bar properties are set within one BeginUpdate/EndUpdate pair; the finally
			// block ends the update even if a view getter throws.
			scrollBarValueChangedLocker.DoLockedAction(delegate () {
				scrollBar.BeginUpdate();
				try {
					scrollBar.Minimum = 0;
					scrollBar.Maximum = View.GetResourceScrollMaxValue();
					scrollBar.SmallChange = View.GetResourceSmallChange();
					scrollBar.LargeChange = View.GetResourceScrollLargeChange();
					scrollBar.Value = View.GetResourceScrollValue();
				}
				finally {
					scrollBar.EndUpdate();
				}
			});
		}
		protected internal virtual void ResourceNavigatorScrollValueChanged(ResourceNavigator resourceNavigator) {
			if (scrollBarValueChangedLocker.IsLocked)
				return;
			ScrollBarBase sb = resourceNavigator.NavigatorControl.ScrollBar;
			DoScrollResources(sb.Value, resourceNavigator);
		}
		/// <summary>
		/// Negative positions are clamped to zero before reaching the view.
		/// </summary>
		internal void DoScrollResources(int scrollPosition, ResourceNavigator resourceNavigator = null) {
			if (scrollPosition < 0)
				scrollPosition = 0;
			// In per-pixel mode, a navigator passed in is refreshed from the view's values after
			// the scroll value is set.
			if (View.IsPerPixelScroll()) {
				View.SetResourceScrollValue(scrollPosition);
				if (!(resourceNavigator is null))
					UpdateResourceNavigator(resourceNavigator);
			}
			else
				View.SetResourceScrollValue(scrollPosition);
		}
		/// <summary>
		/// Thumb dragging locks animations and the end of a scroll unlocks them; other scroll types
		/// leave the lock alone, and nothing happens without an animation service.
		/// </summary>
		protected internal void ResourceNavigatorScrollHappened(ScrollEventType type) {
			IAnimationService animationService = View.Control.GetService<IAnimationService>();
			if (animationService == null)
				return;
			if (type == ScrollEventType.ThumbTrack) animationService.Lock();
			if (type == ScrollEventType.EndScroll) animationService.Unlock();
		}
	}
	#endregion
}
