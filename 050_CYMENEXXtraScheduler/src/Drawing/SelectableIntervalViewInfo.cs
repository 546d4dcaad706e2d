/*
 * Base view info for a selectable time interval on a resource. It holds the interval, the
 * resource, a selection flag, tooltip settings and bounds, and it answers hit tests. Bounds is
 * stored in OriginalBounds, and ScrollBounds derives a copy shifted up by ScrollOffset for
 * painting inside a scrolled view. CalculateHitInfo takes part in a chain of hit infos: a hit
 * wraps the incoming result in a new one, and a miss passes it through unchanged. Empty is a
 * shared instance whose hit-test type is None.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraScheduler.Internal;
    using CYMENEX.XtraScheduler.Internal.Implementations;
    using CYMENEX.XtraScheduler.Native;
    using CYMENEX.Utils.Extensions;

    public abstract class SelectableIntervalViewInfo : ObjectInfoArgs, ISelectableIntervalViewInfo {
        /// <summary>
        /// One shared instance serves as a placeholder wherever no real interval view info exists.
        /// </summary>
        public static SelectableIntervalViewInfo Empty { get; } = new EmptySelectableIntervalViewInfo();

        internal sealed class EmptySelectableIntervalViewInfo : SelectableIntervalViewInfo {
            public override SchedulerHitTest HitTestType {
                get {
                    return SchedulerHitTest.None;
                }
            }

            public EmptySelectableIntervalViewInfo() {
            }
        }
        
        public string ToolTipText { get; set; } = string.Empty;


        bool selected;
        TimeInterval interval = TimeInterval.Empty;
        Resource resource = ResourceBase.Empty;

        protected SelectableIntervalViewInfo() {
        }

        public virtual int ScrollOffset { get; set; }

        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never) ]
        public virtual Rectangle ScrollBounds {
            get {
                // The offset moves the rectangle up. With a Y of 100 and a ScrollOffset of 30,
                // ScrollBounds has a Y of 70 and keeps the same size.
                return Bounds.WithOffset(0, -ScrollOffset);
            }
        }

        public override Rectangle Bounds {
            get {
                return OriginalBounds;
            }
            set {
                OriginalBounds = value;
            }
        }

        /// <summary>
        /// Defaults to Bounds; subclasses can override it to make the clickable area differ from
        /// the painted area.
        /// </summary>
        public virtual Rectangle HitTestBounds {
            get {
                return Bounds;
            }
        }

        public virtual TimeInterval Interval {
            get {
                return interval;
            }
            set {
                interval = value;
            }
        }
        public virtual bool Selected {
            get {
                return selected;
            }
            set {
                // OnSelectionChanged fires only on a real change, so setting the same value again
                // does nothing.
                if(selected == value)
                    return;
                selected = value;
                OnSelectionChanged();
            }
        }
        public virtual Resource Resource {
            get {
                return resource;
            }
            set {
                // A null resource is rejected with an argument exception; ResourceBase.Empty
                // stands for no resource instead.
                if(value == null)
                    Exceptions.ThrowArgumentException("Resource", resource);
                resource = value;
            }
        }
        public bool ShouldShowToolTip { get; set; }

        internal bool HotTrackedInternal { get; set; } = false;
        internal ResourceCategory ResourceCategory { get; set; } = null;

        protected internal Rectangle OriginalBounds { get; set; } = new Rectangle();
        protected internal virtual bool AllowHotTrack { get { return false; } }
        public abstract SchedulerHitTest HitTestType { get; }
        SchedulerHitTest ISelectableIntervalViewInfo.HitTestType { get { return HitTestType; } }

        /// <summary>
        /// When the point is inside HitTestBounds, the hit info passed in becomes the NextHitInfo
        /// of the new result, so an inner element's result ends up linked to the outer one.
        /// </summary>
        public virtual SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
            if(HitTestBounds.Contains(pt))
                return new SchedulerHitInfo(this, HitTestType, nextHitInfo, pt);
            return nextHitInfo;
        }
        [Obsolete("You should use the 'CalculateHitInfo' instead"), EditorBrowsable(EditorBrowsableState.Never)]
        public void CalcHitInfo(SchedulerHitInfo info, Point pt) {
            // Starts a fresh chain from SchedulerHitInfo.None, then copies the result's fields
            // into the caller's object.
            SchedulerHitInfo hi = CalculateHitInfo(pt, SchedulerHitInfo.None);
            info.SetProperties(hi.ViewInfo, hi.HitTest, hi.NextHitInfo, hi.HitPoint);
        }
        protected virtual void OnSelectionChanged() { }
    }
}
