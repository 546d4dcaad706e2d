/*
 * Carries the results of locating and clicking context items: a hit record with the point,
 * hit-test kind and matched view info, and event arguments for item clicks and value changes.
 * ContextItemClickEventArgs can convert an item's bounds to screen coordinates through the owning
 * control.
 */
using System;
namespace CYMENEX.Utils {
	public class ContextItemHitInfo {
		protected System.Drawing.Point fhitPoint;
		protected ContextItemHitTest fhitTest;
		protected ContextItemViewInfo fhitViewInfo;
		/// <summary>
		/// The hit test keeps its default value until SetHitTest is called.
		/// </summary>
		public ContextItemHitInfo(System.Drawing.Point hitPoint) {
			this.fhitPoint = hitPoint;
		}
		public ContextItemHitInfo(System.Drawing.Point hitPoint, ContextItemViewInfo hitViewInfo) {
			this.fhitPoint = hitPoint;
			this.fhitViewInfo = hitViewInfo;
		}
		public System.Drawing.Point HitPoint { get { return fhitPoint; } }
		public ContextItemHitTest HitTest { get { return fhitTest; } }
		public virtual ContextItemViewInfo HitViewInfo {
			get { return fhitViewInfo; }
			set { fhitViewInfo = value; }
		}
		protected internal virtual void SetHitPoint(System.Drawing.Point newValue) {
			fhitPoint = newValue;
		}
		protected internal virtual void SetHitTest(ContextItemHitTest newValue) {
			fhitTest = newValue;
		}
		protected internal virtual void Clear() {
			fhitTest = ContextItemHitTest.None;
			// Rather than keeping the last point, Clear stores a fixed, strongly negative
			// coordinate.
			fhitPoint = new System.Drawing.Point(-10000, -10000);
			fhitViewInfo = null;
		}
	}
	public class ContextItemClickEventArgs : EventArgs {
		public ContextItemClickEventArgs(ContextItem item, ContextItemViewInfo itemInfo) {
			Item = item;
			ItemInfo = itemInfo;
		}
		/// <summary>
		/// Runs the two-argument constructor first, then stores the extra data object.
		/// </summary>
		public ContextItemClickEventArgs(ContextItem item, ContextItemViewInfo itemInfo, object dataItem)
			: this(item, itemInfo) {
			DataItem = dataItem;
		}
		public ContextItem Item { get; private set; }
		public object DataItem { get; set; }
		[System.ComponentModel.BrowsableAttribute(false), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public ContextItemViewInfo ItemInfo { get; set; }
		/// <summary>
		/// Converts the item's control-relative Bounds to screen coordinates through the owning
		/// control; without ItemInfo it returns Rectangle.Empty.
		/// </summary>
		public System.Drawing.Rectangle ScreenBounds {
			get {
				if (ItemInfo != null)
					return ItemInfo.ViewInfo.OwnerControl.RectangleToScreen(ItemInfo.Bounds);
				return System.Drawing.Rectangle.Empty;
			}
		}
	}
	public class ContextButtonValueEventArgs : EventArgs {
		public ContextButtonValueEventArgs(ContextItem item, object newValue) {
			Item = item;
			Value = newValue;
		}
		public ContextItem Item { get; private set; }
		public object Value { get; private set; }
	}
}
