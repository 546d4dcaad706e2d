/*
 * Feeds a filter values list to the scroll annotation behavior, which marks checked and selected
 * rows on its vertical scrollbar. Attach wires the behavior to a control, with checks and
 * selection as the default annotation types. The inherited list box logic then calls
 * EnsureScrollAnnotations to decide whether marks show, and HasData and GetData to get row
 * indices. Check changes reach it through RaiseDataChanged.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Behaviors {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using CYMENEX.Utils;
    using CYMENEX.XtraEditors;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.Utils.Filtering;
    using CYMENEX.Utils.Helpers;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Filtering.Controls;
    using CYMENEX.XtraEditors.ViewInfo;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    internal sealed class ScrollAnnotationsBehaviorSourceForFilterValuesControl : ScrollAnnotationsBehaviorSourceForListBox<FilterValuesControl> {
        private const ScrollAnnotationType DefaultScrollAnnotations = ScrollAnnotationType.Checks | ScrollAnnotationType.Selection;

        public static new void Register() {
            BehaviorManager.Register<FilterValuesControl, ScrollAnnotationsBehavior, ScrollAnnotationsBehaviorSourceForFilterValuesControl>(source => new ScrollAnnotationsBehaviorSourceForFilterValuesControl(source));
        }
        public static void Attach(FilterValuesControl source, ScrollAnnotationType type = DefaultScrollAnnotations) {
            if(source == null)
                return;

            // The empty configure action leaves the behavior properties at their defaults, and
            // naming the source type makes the manager pick this adapter.
            BehaviorManager.Default.Attach<ScrollAnnotationsBehavior>(source, x => { }, typeof(ScrollAnnotationsBehaviorSourceForFilterValuesControl), type);
        }

        public static bool EnsureScrollAnnotationsVisibility(ScrollTouchBase scroll) {
            if(scroll == null || !scroll.ActualVisible)
                return false;

            bool touchMode = scroll.DrawMode == ScrollBarDrawMode.Touch;
            // A global option, when set, decides. When it is null, marks show on a regular
            // scrollbar and stay hidden in touch mode; for example, null with the Touch draw mode
            // gives false.
            return ExcelFilterOptions.Default.ShowScrollAnnotations ?? !touchMode;
        }
        public static IBehaviorPropertiesFilter DefaultFilter {
            get { return ScrollAnnotationsBehaviorSourceForCheckedListBox.DefaultFilter; }
        }

        public ScrollAnnotationsBehaviorSourceForFilterValuesControl(FilterValuesControl source)
            : base(source) {
        }

        protected sealed override bool EnsureScrollAnnotations() {
            // Without scroll info there is no scrollbar to mark, so annotations are off.
            return source.ScrollInfo != null && EnsureScrollAnnotationsVisibility(source.ScrollInfo.VScroll);
        }
        protected sealed override bool HasData(ScrollAnnotationType type) {
            if(type == ScrollAnnotationType.Checks)
                return source.CheckedIndices.Count > 0;
            if(type == ScrollAnnotationType.Selection)
                return source.SelectedIndices.Count > 0;
            return false;
        }
        protected sealed override IEnumerable<int> GetData(ScrollAnnotationType type) {
            // Indices are sorted ascending before they go to the behavior. Types other than checks
            // and selection give null, which matches HasData returning false for them.
            if(type == ScrollAnnotationType.Checks)
                return source.CheckedIndices.OrderBy(x => x);
            if(type == ScrollAnnotationType.Selection)
                return source.SelectedIndices.OrderBy(x => x);
            return null;
        }

        protected sealed override void SubscribeSourceEvents() {
            // Check events are added after the base subscriptions and removed before the base
            // unsubscribes, in mirrored order.
            base.SubscribeSourceEvents();

            source.ItemCheck += OnChecksDataChanged;
            source.ResetItemsCheck += OnChecksDataChanged;
        }
        protected sealed override void UnsubscribeSourceEvents() {
            source.ResetItemsCheck -= OnChecksDataChanged;
            source.ItemCheck -= OnChecksDataChanged;

            base.UnsubscribeSourceEvents();
        }

        private void OnChecksDataChanged(object sender, EventArgs e) {
            if(source == null)
                return;

            RaiseDataChanged(ScrollAnnotationType.Checks);
        }
    }
}
