/*
 * Connects a scroll-annotation source to cached annotation sets, one per ScrollAnnotationType.
 * DataChanged rebuilds the set for the event's type from the supplied values. QueryVisual lays
 * that set out along the scroll bar's Minimum–Maximum range within the track bounds and returns
 * rectangles. The event-argument classes carry the scroll bar, the annotation type, the values,
 * and bounds that are computed lazily.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Utils.ScrollAnnotations;
using CYMENEX.Utils.ValidationRules;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Annotations;
using CYMENEX.Utils;
using CYMENEX.Skins;

namespace CYMENEX.Utils.Behaviors {
    [DisplayName("Scroll Annotations")]
    public class ScrollAnnotationsBehavior : Behavior<IScrollAnnotationsBehaviorSource> {
        /// <summary>
        /// Keyed by the enum value cast to int; both events for one type share the same set.
        /// </summary>
        private readonly IDictionary<int, IScrollAnnotations> annotationsCache =
            new Dictionary<int, IScrollAnnotations>(2);

        public ScrollAnnotationsBehavior(Type behaviorSourceType) : base(behaviorSourceType) { }
        public ScrollAnnotationsBehavior(Type behaviorSourceType, ScrollAnnotationType type) : this(behaviorSourceType, type, null, null) { }
        /// <summary>
        /// The alignments array has one default-valued entry per color.
        /// </summary>
        public ScrollAnnotationsBehavior(Type behaviorSourceType, ScrollAnnotationType type, Color[] colors) : this(behaviorSourceType, type, colors, colors != null ? new ScrollAnnotationAlignment[colors.Length] : null) { }
        public ScrollAnnotationsBehavior(Type behaviorSourceType, ScrollAnnotationType type, Color[] colors, ScrollAnnotationAlignment[] alignments)
            : base(behaviorSourceType) {
            Properties.Assign(type, colors ?? EmptyArray<Color>.Instance, alignments ?? EmptyArray<ScrollAnnotationAlignment>.Instance);
        }
        public new ScrollAnnotationsBehaviorProperties Properties {
            get { return base.Properties as ScrollAnnotationsBehaviorProperties; }
        }
        protected override BehaviorProperties CreateProperties() {
            return new ScrollAnnotationsBehaviorProperties();
        }
        protected override Behavior Clone() {
            return new ScrollAnnotationsBehavior(BehaviorSourceType);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new static ScrollAnnotationsBehavior Create(Type behaviorSourceType, ScrollAnnotationType type, Color[] colors = null, ScrollAnnotationAlignment[] alignments = null) {
            return (ScrollAnnotationsBehavior)Behavior.Create(typeof(ScrollAnnotationsBehavior), behaviorSourceType,
                new object[] { type, colors, alignments });
        }
        /// <summary>
        /// The source is initialized with the properties before the handlers are subscribed.
        /// </summary>
        protected sealed override void AttachBehaviorSource(IScrollAnnotationsBehaviorSource source) {
            source.Initialize(Properties);
            source.DataChanged += OnDataChanged;
            source.QueryVisual += OnQueryVisual;
        }
        /// <summary>
        /// Unsubscribes in reverse order, then releases the source.
        /// </summary>
        protected sealed override void DetachBehaviorSource(IScrollAnnotationsBehaviorSource source) {
            source.QueryVisual -= OnQueryVisual;
            source.DataChanged -= OnDataChanged;
            source.Release();
        }
        /// <summary>
        /// Invalidation makes the source query visuals again, so new properties take effect.
        /// </summary>
        protected override void OnPropertiesChanged() {
            BehaviorSource.Invalidate();
        }
        /// <summary>
        /// Creates the set the first time a type is requested.
        /// </summary>
        IScrollAnnotations GetAnnotations(ScrollAnnotationsEventArgs e) {
            IScrollAnnotations annotations;
            if(!annotationsCache.TryGetValue((int)e.Type, out annotations))
                annotationsCache.Add((int)e.Type, annotations = new ScrollAnnotations.ScrollAnnotations());
            return annotations;
        }

        void OnDataChanged(object sender, ScrollAnnotationsDataChangedEventArgs e) {
            GetAnnotations(e).Build(e.Values);
        }
        void OnQueryVisual(object sender, ScrollAnnotationsQueryVisualEventArgs e) {
            var annotations = GetAnnotations(e);
            // Bounds are read only for a non-empty set, so an empty set never calls the bounds
            // callback and lays out in a zero-size rectangle.
            Rectangle bounds = annotations.IsEmpty ? Rectangle.Empty : e.Bounds;
            var scrollAnnotationInfo = ScrollAnnotations.Style.GetStyle(e.Type, e.ScrollBar.LookAndFeel);
            // Horizontal bars map the range onto X and Width, and each visual spans the full
            // height. Vertical bars use Y and Height, and each visual spans the full width. The
            // range length passed is Maximum minus Minimum, for example 200 for 0..200.
            if(e.IsHorizontal) {
                annotations.Calculate(e.ScrollBar.Minimum, e.ScrollBar.Maximum - e.ScrollBar.Minimum, bounds.X, bounds.Width, scrollAnnotationInfo.MinHeight, scrollAnnotationInfo.AllowOnePixelHeight);
                e.Visuals = annotations.GetVisuals((origin, length) => new Rectangle(origin, bounds.Top, length, bounds.Height));
            } else {
                annotations.Calculate(e.ScrollBar.Minimum, e.ScrollBar.Maximum - e.ScrollBar.Minimum, bounds.Y, bounds.Height, scrollAnnotationInfo.MinHeight, scrollAnnotationInfo.AllowOnePixelHeight);
                e.Visuals = annotations.GetVisuals((origin, length) => new Rectangle(bounds.X, origin, bounds.Width, length));
            }
            e.HasVisuals = !annotations.IsEmpty;
        }
    }

    public abstract class ScrollAnnotationsEventArgs : EventArgs {
        protected ScrollAnnotationsEventArgs(IScrollBar scrollBar, ScrollAnnotationType type) {
            ScrollBar = scrollBar;
            Type = type;
        }
        public bool IsHorizontal { get { return ScrollBar.ScrollBarType == ScrollBarType.Horizontal; } }
        public ScrollAnnotationType Type { get; private set; }
        public IScrollBar ScrollBar { get; private set; }

    }

    public class ScrollAnnotationsDataChangedEventArgs : ScrollAnnotationsEventArgs {
        public ScrollAnnotationsDataChangedEventArgs(IScrollBar scrollBar, ScrollAnnotationType type, IEnumerable<int> values)
            : base(scrollBar, type) {
            // Null values become an empty sequence, so Build never receives null.
            Values = values ?? Enumerable.Empty<int>();
        }
        public IEnumerable<int> Values { get; private set; }
    }
    public class ScrollAnnotationsQueryVisualEventArgs : ScrollAnnotationsEventArgs {
        Lazy<Rectangle> boundsCore;
        public ScrollAnnotationsQueryVisualEventArgs(IScrollBar scrollBar, ScrollAnnotationType type, Func<Rectangle> getBounds)
            : base(scrollBar, type) {
            // getBounds runs at most once, and only if Bounds is read.
            boundsCore = new Lazy<Rectangle>(getBounds);
        }
        [Browsable(false)]
        public bool HasVisuals { get; set; }
        public Rectangle Bounds { get { return boundsCore.Value; } }
        public IEnumerable<Rectangle> Visuals { get; set; }
    }
}
