/*
 * Represents a hit-test result as a chain of records linked through NextHitInfo and ending at the
 * shared None instance. Each record holds a view info, hit-test flags and an optional point. The
 * public constructors reject null arguments and store them through the virtual SetProperties.
 * FindHitInfo and Contains walk the chain from the current record until they reach None, testing
 * each record's flags with a bitwise AND.
 */
#region Using Directives

using CYMENEX.XtraScheduler.Native;
using System.Drawing;
using CYMENEX.Utils.Text.Internal;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHitInfo : ISchedulerHitInfo {
		/// <summary>
		/// Sentinel that ends every chain; its next link points to itself, so NextHitInfo never
		/// yields null, and loops stop by comparing against it by reference.
		/// </summary>
		static readonly SchedulerHitInfo none = new SchedulerHitInfo();

		public static SchedulerHitInfo None {
			get {
				return SchedulerHitInfo.none;
			}
		}

		SelectableIntervalViewInfo viewInfo;
		SchedulerHitTest hitTest;
		SchedulerHitInfo nextHitInfo;
		Point hitPoint;

		private SchedulerHitInfo() {
			this.viewInfo = SelectableIntervalViewInfo.Empty;
			this.hitTest = SchedulerHitTest.None;
			this.nextHitInfo = this;
			this.hitPoint = Point.Empty;
		}
		/// <summary>
		/// With no next record given, the chain ends right here at None.
		/// </summary>
		public SchedulerHitInfo(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest) : this(viewInfo, hitTest, SchedulerHitInfo.None) {
		}
		public SchedulerHitInfo(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest, SchedulerHitInfo nextHitInfo)
			: this(viewInfo, hitTest, nextHitInfo, Point.Empty)
		{
		}
		/// <summary>
		/// A chain with no further records must pass None rather than null, or construction throws.
		/// </summary>
		public SchedulerHitInfo(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest, SchedulerHitInfo nextHitInfo, Point hitPoint) {
			if (viewInfo == null)
				Exceptions.ThrowArgumentException("viewInfo", viewInfo);
			if (nextHitInfo == null)
				Exceptions.ThrowArgumentException("nextHitInfo", nextHitInfo);
			SetProperties(viewInfo, hitTest, nextHitInfo, hitPoint);
		}
		#region ISchedulerHitInfo Members
		Point ISchedulerHitInfo.HitPoint { get { return HitPoint; } }
		public Point HitPoint {
			get { return hitPoint; }
		}
		public SchedulerHitTest HitTest {
			get {
				return hitTest;
			}
		}
		public SelectableIntervalViewInfo ViewInfo {
			get {
				return this.viewInfo;
			}
			protected set {
				this.viewInfo = value;
			}
		}
		ISelectableIntervalViewInfo ISchedulerHitInfo.ViewInfo { get { return ViewInfo; } }
		public SchedulerHitInfo NextHitInfo { get { return nextHitInfo; } }
		ISchedulerHitInfo ISchedulerHitInfo.NextHitInfo { get { return NextHitInfo; } }

		#endregion

		internal StringBlock HyperlinkBlock { get; set; }

		/// <summary>
		/// This overload resets the hit point to Point.Empty instead of keeping the previous one.
		/// </summary>
		protected internal virtual void SetProperties(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest, SchedulerHitInfo nextHitInfo) {
			SetProperties(viewInfo, hitTest, nextHitInfo, Point.Empty);
		}
		protected internal virtual void SetProperties(SelectableIntervalViewInfo viewInfo, SchedulerHitTest hitTest, SchedulerHitInfo nextHitInfo, Point hitPoint) {
			this.viewInfo = viewInfo;
			this.hitTest = hitTest;
			this.nextHitInfo = nextHitInfo;
			this.hitPoint = hitPoint;
		}
		public virtual SchedulerHitInfo FindHitInfo(SchedulerHitTest types) {
			return FindHitInfo(types, SchedulerHitTest.None);
		}
		ISchedulerHitInfo ISchedulerHitInfo.FindHitInfo(SchedulerHitTest types) {
			return FindHitInfo(types);
		}
		/// <summary>
		/// Returns the first record whose flags overlap types. If a record that only matches
		/// stopTypes comes first, the search ends with None. Example: for a chain A(X) -&gt; B(Y)
		/// -&gt; None, FindHitInfo(Y, X) stops at A and returns None, while FindHitInfo(Y) returns
		/// B.
		/// </summary>
		public SchedulerHitInfo FindHitInfo(SchedulerHitTest types, SchedulerHitTest stopTypes) {
			// Overlapping masks are rejected, because a flag in both sets could not both match and
			// stop.
			if ((types & stopTypes) != 0)
				Exceptions.ThrowArgumentException("stopTypes", stopTypes);
			// The loop finishes only if following NextHitInfo eventually reaches None.
			for (SchedulerHitInfo hit = this; hit != SchedulerHitInfo.None; hit = hit.NextHitInfo) {
				if ((hit.HitTest & types) != 0)
					return hit;
				if ((hit.HitTest & stopTypes) != 0)
					return SchedulerHitInfo.None;
			}
			return SchedulerHitInfo.None;
		}
		ISchedulerHitInfo ISchedulerHitInfo.FindHitInfo(SchedulerHitTest types, SchedulerHitTest stopTypes) {
			return FindHitInfo(types, stopTypes);
		}
		/// <summary>
		/// Searches with a fixed combined flag mask and no stop types.
		/// </summary>
		public virtual SchedulerHitInfo FindFirstLayoutHitInfo() {
			return FindHitInfo((SchedulerHitTest)0x18101E);
		}
		ISchedulerHitInfo ISchedulerHitInfo.FindFirstLayoutHitInfo() { return FindFirstLayoutHitInfo(); }
		/// <summary>
		/// Uses the same walk as FindHitInfo, but with no stop types, and only reports whether any
		/// record matches.
		/// </summary>
		public virtual bool Contains(SchedulerHitTest types) {
			for (SchedulerHitInfo hit = this; hit != SchedulerHitInfo.None; hit = hit.NextHitInfo) {
				if ((hit.HitTest & types) != 0)
					return true;
			}
			return false;
		}
	}
}
