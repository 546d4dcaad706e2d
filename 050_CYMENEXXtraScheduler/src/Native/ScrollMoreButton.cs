/*
 * A more-button that requires a cell container, stores it, and reports its own hit-test kind.
 */
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public class ScrollMoreButton : MoreButton {
		/// <summary>
		/// Gives each visual state its own new appearance object when no appearances are supplied.
		/// </summary>
		public ScrollMoreButton(SchedulerViewCellContainer scrollContainer)
			: this(scrollContainer, new AppearanceObject(), new AppearanceObject()) {
		}
		public ScrollMoreButton(SchedulerViewCellContainer scrollContainer, AppearanceObject appearance, AppearanceObject appearanceHovered)
			: base(appearance, appearanceHovered) {
			// The container is checked for null before being stored.
			Guard.ArgumentNotNull(scrollContainer, "scrollContainer");
			ScrollContainer = scrollContainer;
		}
		public SchedulerViewCellContainer ScrollContainer { get; private set; }
		#region Overrides
		/// <summary>
		/// Lets hit testing tell this button apart from a plain more-button.
		/// </summary>
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.ScrollMoreButton; } }
		#endregion
	}
}
