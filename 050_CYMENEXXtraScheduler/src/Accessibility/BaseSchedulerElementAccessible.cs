/*
 * Common base for scheduler accessibility elements. It holds the view, derives the owning control
 * from it, computes screen bounds from each subclass's ClientBounds clipped to the view's layout
 * bounds, and maps those bounds to visibility states.
 */
namespace CYMENEX.XtraScheduler.Accessibility {
	using System.Drawing;
	using System.Windows.Forms;
	using CYMENEX.Accessibility;
	using CYMENEX.XtraScheduler.Internal.Implementations;

	public abstract class BaseSchedulerElementAccessible : BaseAccessible {
		SchedulerViewBase view;
		protected BaseSchedulerElementAccessible(SchedulerViewBase view) {
			this.view = view;
		}
		public SchedulerControl Scheduler { get { return View?.Control; } }
		public SchedulerViewBase View { get { return view; } }
		public override Control GetOwnerControl() {
			return Scheduler;
		}
		/// <summary>
		/// Disposed elements and elements with empty client bounds are Invisible. A zero-size
		/// screen rectangle is Offscreen. Example: an element at y 500–520 in a view 400 high
		/// intersects to an empty rectangle, so it is Offscreen.
		/// </summary>
		protected override AccessibleStates GetState() {
			if (IsDisposed || ClientBounds == Rectangle.Empty)
				return AccessibleStates.Invisible;
			Rectangle rect = ScreenBounds;
			if (rect.Width == 0 || rect.Height == 0)
				return AccessibleStates.Offscreen;
			return AccessibleStates.None;
		}
		/// <summary>
		/// Client bounds are clipped to the view's layout bounds and then converted to screen
		/// coordinates. The result is empty when there is no owner control or no layout.
		/// </summary>
		public override Rectangle ScreenBounds { 
			get {
				Rectangle rect = ClientBounds;
				Control parent = GetOwnerControl();
				if (rect != Rectangle.Empty && parent != null) {
					if (View?.ViewInfo != null) {
						View.ViewInfo.Bounds.IntersectsWith(rect);
						rect.Intersect(View.ViewInfo.Bounds);
						return parent.RectangleToScreen(rect);
					}
				}
				return Rectangle.Empty;
			}
		}
		public override void Dispose() {
			if (!IsDisposed) {
				view = null;
				base.Dispose();
			}
		}
	}
	internal static class AccessibilityExtensions {
		/// <summary>
		/// EmptyResource counts as having no caption even if its Caption is set.
		/// </summary>
		internal static bool HasCaption(this Resource resource) {
			return !(resource is EmptyResource) && !string.IsNullOrEmpty(resource.Caption);
		}
	}
}
