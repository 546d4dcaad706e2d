/*
 * Feeds scroll-bar annotations for tree list boxes to ScrollAnnotationsBehavior. The base list-box
 * source drives the behavior, and this class supplies three things: whether annotations can appear
 * on the vertical scroll bar, the annotation data for each type, and change notifications when
 * item checks change. A nested singleton filter decides which behavior properties are allowed and
 * shown for this control. Attach is a shortcut that attaches the behavior with a chosen set of
 * annotation types.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.XtraEditors.ListControls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ScrollAnnotationsBehaviorSourceForTreeListBox : ScrollAnnotationsBehaviorSourceForListBox<TreeListBoxBase> {
        /// <summary>
        /// The annotation types used when Attach is called without a type: hints, bookmarks and
        /// checks, but not summaries.
        /// </summary>
        private const ScrollAnnotationType DefaultScrollAnnotations = ScrollAnnotationType.Hint | ScrollAnnotationType.Bookmark | ScrollAnnotationType.Check;

        public static void Register() {
            BehaviorManager.Register<TreeListBoxBase, ScrollAnnotationsBehavior, ScrollAnnotationsBehaviorSourceForTreeListBox>((TreeListBoxBase source) => {
                return new ScrollAnnotationsBehaviorSourceForTreeListBox(source);
            });
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(ScrollAnnotationsBehaviorSourceForTreeListBox));
        }
        public static void Attach(TreeListBoxBase source, ScrollAnnotationType type = DefaultScrollAnnotations) {
            // The configuration callback does nothing; the source type and the annotation type
            // travel in the argument array.
            BehaviorManager.Default.Attach<ScrollAnnotationsBehavior>(source, x => { }
            , new object[] { typeof(ScrollAnnotationsBehaviorSourceForTreeListBox), type });
        }
        public static IBehaviorPropertiesFilter DefaultFilter { get { return ScrollAnnotationsBehaviorPropertiesFilterForTreeListBox.Instance; } }
        public ScrollAnnotationsBehaviorSourceForTreeListBox(TreeListBoxBase source)
            : base(source) {
        }
        protected sealed override bool EnsureScrollAnnotations() {
            // Returns false while the control has no scroll info. Otherwise the vertical scroll
            // bar is checked by the shared helper on the filter-values source.
            return source.ScrollInfo != null && ScrollAnnotationsBehaviorSourceForFilterValuesControl.EnsureScrollAnnotationsVisibility(source.ScrollInfo.VScroll);
        }
        protected sealed override bool HasData(ScrollAnnotationType type) {
            return source.HasScrollAnnotationsData(type);
        }
        protected sealed override IEnumerable<int> GetData(ScrollAnnotationType type) {
            return source.GetScrollAnnotationsData(type);
        }
        protected sealed override void SubscribeSourceEvents() {
            // Base events are subscribed first and unsubscribed last, so the check handlers sit
            // inside the base subscriptions.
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
            // Skips the notification when no source is set. Otherwise it reports that check
            // annotations changed, passing null as the data argument.
            if(source != null) {
                RaiseDataChanged(ScrollAnnotationType.Check, null);
            }
        }
        sealed class ScrollAnnotationsBehaviorPropertiesFilterForTreeListBox : IBehaviorPropertiesFilter {
            ScrollAnnotationsBehaviorPropertiesFilterForTreeListBox() { }
            bool IBehaviorPropertiesFilter.AllowProperty(BehaviorProperties properties, string propertyName) {
                // For scroll-annotation properties, a name passes if it is "Type" (compared
                // case-insensitively) or if the helper accepts it for any of the four types,
                // including Summary.
                if(properties is IScrollAnnotationsBehaviorProperties) {
                    return string.Equals("Type", propertyName, StringComparison.OrdinalIgnoreCase) ||
                        AllowProperty(ScrollAnnotationType.Summary, propertyName) ||
                        AllowProperty(ScrollAnnotationType.Check, propertyName) ||
                        AllowProperty(ScrollAnnotationType.Bookmark, propertyName) ||
                        AllowProperty(ScrollAnnotationType.Hint, propertyName);
                }
                // Any other properties object allows every non-empty name.
                return !string.IsNullOrEmpty(propertyName);
            }
            bool IBehaviorPropertiesFilter.ShowProperty(BehaviorProperties properties, string propertyName) {
                // Same rule as AllowProperty, except that the per-type helper also receives the
                // properties object.
                if(properties is IScrollAnnotationsBehaviorProperties) {
                    return string.Equals("Type", propertyName, StringComparison.OrdinalIgnoreCase) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Summary, propertyName) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Check, propertyName) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Bookmark, propertyName) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Hint, propertyName);
                }
                return !string.IsNullOrEmpty(propertyName);
            }
            /// <summary>
            /// A single shared instance, reached through DefaultFilter; the private constructor
            /// means no other instance is created.
            /// </summary>
            internal static readonly IBehaviorPropertiesFilter Instance = new ScrollAnnotationsBehaviorPropertiesFilterForTreeListBox();
        }
    }
}
