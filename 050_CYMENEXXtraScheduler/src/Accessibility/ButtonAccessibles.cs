/*
 * Accessible elements for the scheduler's navigation buttons and more buttons. Each keeps only
 * identifying data (resource, direction or interval) and looks up the live button in the view's
 * layout on every query. So bounds, owner and actions follow the current layout and fall back to
 * empty or no-op when the button is gone. Pressing a button either goes through the scheduler's
 * mouse handler or runs a navigation command directly.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Extensions;
	using CYMENEX.Accessibility;
	using System.Drawing.Design;
	using CYMENEX.XtraScheduler.Commands;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraScheduler.Native;
	using CYMENEX.UIAutomation;

	public class NavigationButtonAccessible : BaseSchedulerElementAccessible {
		Resource resource;
		bool isNext;
		public NavigationButtonAccessible(SchedulerViewBase view, Resource resource, bool isNext)
			: base(view) {
			this.isNext = isNext;
			this.resource = resource;
		}

		public Resource Resource { get { return resource; } }
		public bool IsNext { get { return isNext; } }

		/// <summary>
		/// Matches by direction and by resource reference. It returns null when the layout has no
		/// such button.
		/// </summary>
		NavigationButton GetButton() {
			return View?.ViewInfo?.NavigationButtons.Find(b => (IsNext ? b is NavigationButtonNext : b is NavigationButtonPrev) && b.Resource == Resource);
		}
		public override object GetOwner() {
			return GetButton();
		}
		public override Rectangle ClientBounds {
			get { return GetButton()?.Bounds ?? Rectangle.Empty; }
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		/// <summary>
		/// The caption comes from the control's navigation button options and is prefixed by the
		/// resource caption, for example "Room A " followed by the next caption.
		/// </summary>
		protected override string GetName() {
			if (View?.Control == null) return null;
			string navName = IsNext ? View.Control.OptionsView.NavigationButtons.NextCaption : View.Control.OptionsView.NavigationButtons.PrevCaption;
			if (Resource?.HasCaption() == true)
				navName = Resource.Caption + " " + navName;
			return navName;
		}
		protected override string GetDefaultAction() {
			return "Press";
		}
		protected override void DoDefaultAction() {
			NavigationButton button = GetButton();
			if (button is null)
				return;
			// In the default mouse state the press goes through the same handler as a real click.
			// In any other state the view jumps straight to a clone of the button's interval, and
			// the clone keeps its AllDay flag.
			if (Scheduler?.MouseHandler?.State is DefaultMouseHandlerWinState) {
				((DefaultMouseHandlerWinState)Scheduler.MouseHandler.State).OnNavigationButtonClick(button);
			} else {
				if (button.Interval is not null)
					View?.GotoTimeInterval(button.Interval.Clone(button.Interval.AllDay));
			}
		}
		public override void Dispose() {
			if (!IsDisposed) {
				resource = null;
				base.Dispose();
			}
		}
	}
	public class MoreButtonAccessible : BaseSchedulerElementAccessible {
		Resource resource;
		TimeInterval interval;
		public MoreButtonAccessible(SchedulerViewBase view, Resource resource, TimeInterval interval)
			: base(view) {
			this.resource = resource;
			this.interval = interval;
		}
		public Resource Resource { get { return resource; } }
		public TimeInterval Interval { get { return interval; } }
		/// <summary>
		/// Matches by resource reference and interval equality, so a layout change that shifts the
		/// interval leaves the element unmatched.
		/// </summary>
		MoreButton GetButton() {
			if (View?.ViewInfo != null) {
				foreach (var b in View.ViewInfo.GetMoreButtons()) {
					if (b.Resource == Resource && b.Interval.Equals(Interval))
						return b;
				}
			}
			return null;
		}
		public override object GetOwner() {
			return GetButton();
		}
		public override Rectangle ClientBounds {
			get { return GetButton()?.Bounds ?? Rectangle.Empty; }
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
		protected override string GetName() {
			if (Interval is null)
				return null;
			// Example: an interval starting on 5 March gives "March 05" followed by the button
			// text (empty if the button is gone), and a captioned resource is put in front.
			string name = $"{Interval.Start.ToString("MMMM dd")} {GetButton()?.Text}";
			if (Resource?.HasCaption() == true)
				name = Resource.Caption + " " + name;
			return name;
		}
		protected override string GetDefaultAction() {
			return "Press";
		}
		protected override void DoDefaultAction() {
			MoreButton button = GetButton();
			if (button is not null && Scheduler is not null) {
				NavigateMoreButtonCommand command;
				// DayView uses its own command type. Both commands receive the live button's
				// interval, resource and target view start, not the stored copies.
				if (View is DayView) {
					command = new NavigateMoreButtonDayViewWinCommand(Scheduler, button.Interval, button.Resource, button.TargetViewStart);
				} else {
					command = new NavigateMoreButtonWinCommand(Scheduler, button.Interval, button.Resource, button.TargetViewStart);
				}
				command.Execute();
			}
		}
		public override void Dispose() {
			if (!IsDisposed) {
				resource = null;
				interval = null;
				base.Dispose();
			}
		}
	}
}
