/*
 * Connects a list box to the scroll annotations behavior. Register gives BehaviorManager a factory
 * that wraps each ListBoxControl in this source. The generic base reads the vertical scroll bar
 * and answers Focus, Select and Search data queries from the control. It turns the control's
 * events into data-changed notifications. It also switches the control's inline search mode on or
 * off depending on whether the properties' Type flags include Search. The nested filter limits
 * which behavior properties are allowed and shown to Type plus the three annotation kinds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Behaviors;
namespace CYMENEX.XtraEditors.Behaviors
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class ScrollAnnotationsBehaviorSourceForListBox : ScrollAnnotationsBehaviorSourceForListBox<ListBoxControl>
    {
        /// <summary>
        /// Creates one source per ListBoxControl when BehaviorManager attaches a
        /// ScrollAnnotationsBehavior to it.
        /// </summary>
        public static void Register()
        {
            BehaviorManager.Register<ListBoxControl, ScrollAnnotationsBehavior, ScrollAnnotationsBehaviorSourceForListBox>(
                (source) =>
                {
                    return new ScrollAnnotationsBehaviorSourceForListBox(source);
                });
        }
        /// <summary>
        /// Stops this source from being used for the given component type.
        /// </summary>
        public static void Suppress(Type componentType)
        {
            BehaviorManager.Suppress(componentType, typeof(ScrollAnnotationsBehaviorSourceForListBox));
        }
        public ScrollAnnotationsBehaviorSourceForListBox(ListBoxControl source) : base(source) { }
        /// <summary>
        /// Returns the shared singleton filter, so every caller gets the same instance.
        /// </summary>
        public static IBehaviorPropertiesFilter DefaultFilter
        {
            get
            {
                return ScrollAnnotationsBehaviorPropertiesFilterForListBox.Instance;
            }
        }
        private sealed class ScrollAnnotationsBehaviorPropertiesFilterForListBox : IBehaviorPropertiesFilter
        {
            internal static readonly IBehaviorPropertiesFilter Instance = new ScrollAnnotationsBehaviorPropertiesFilterForListBox();
            private ScrollAnnotationsBehaviorPropertiesFilterForListBox() { }
            /// <summary>
            /// For scroll annotation properties, this allows only "Type" and names that exactly
            /// equal Focus, Select or Search. For example, "Search" passes but "search" does not.
            /// Any other properties object accepts every non-empty name.
            /// </summary>
            bool IBehaviorPropertiesFilter.AllowProperty(BehaviorProperties properties, string propertyName)
            {
                if (properties is IScrollAnnotationsBehaviorProperties)
                {
                    return
                        string.Equals(nameof(IScrollAnnotationsBehaviorProperties.Type), propertyName, StringComparison.Ordinal) ||
                        AllowProperty(ScrollAnnotationType.Focus, propertyName) ||
                        AllowProperty(ScrollAnnotationType.Select, propertyName) ||
                        AllowProperty(ScrollAnnotationType.Search, propertyName);
                }
                else
                {
                    return !string.IsNullOrEmpty(propertyName);
                }
            }
            /// <summary>
            /// Works like AllowProperty, but an annotation kind is shown only while its flag is set
            /// in Type. For example, with Type = Focus | Search, "Select" is allowed but hidden,
            /// while "Type" is always shown.
            /// </summary>
            bool IBehaviorPropertiesFilter.ShowProperty(BehaviorProperties properties, string propertyName)
            {
                if (properties is IScrollAnnotationsBehaviorProperties)
                {
                    return
                        string.Equals(nameof(IScrollAnnotationsBehaviorProperties.Type), propertyName, StringComparison.Ordinal) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Focus, propertyName) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Select, propertyName) ||
                        ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Search, propertyName);
                }
                else
                {
                    return !string.IsNullOrEmpty(propertyName);
                }
            }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public abstract class ScrollAnnotationsBehaviorSourceForListBox<TListBox> : ScrollAnnotationsBehaviorSourceBase<TListBox> where TListBox : BaseListBoxControl
    {
        protected ScrollAnnotationsBehaviorSourceForListBox(TListBox source) : base(source) { }

        protected override ScrollBarBase GetScroll()
        {
            return source.ScrollInfo.VScroll;
        }
        /// <summary>
        /// Reports whether annotations can be drawn, using the vertical scroll bar's ActualVisible
        /// value.
        /// </summary>
        protected override bool EnsureScrollAnnotations()
        {
            return source.ScrollInfo.VScroll.ActualVisible;
        }

        protected bool HasSearchResultAnnotations(IScrollAnnotationsBehaviorProperties properties)
        {
            if (properties == null) return false;
            // Type is a flag set, so the Search bit is masked out and tested on its own. For
            // example, Select | Search gives true and Select alone gives false.
            return (properties.Type & ScrollAnnotationType.Search) == ScrollAnnotationType.Search;
        }
        /// <summary>
        /// Runs on every properties change, so a change to Type turns inline search on or off. If
        /// sender is not scroll annotation properties, the cast gives null and the mode is reset.
        /// </summary>
        protected override void OnPropertiesChanged(object sender, EventArgs e)
        {
            if (HasSearchResultAnnotations(sender as IScrollAnnotationsBehaviorProperties))
            {
                source.SetInlineSearchMode();
            }
            else
            {
                source.ResetInlineSearchMode();
            }
            base.OnPropertiesChanged(sender, e);
        }
        protected override void SubscribeProperties(IScrollAnnotationsBehaviorProperties properties)
        {
            // The base subscription runs first, then inline search mode is switched on for Search
            // annotations.
            base.SubscribeProperties(properties);
            if (HasSearchResultAnnotations(properties))
            {
                source.SetInlineSearchMode();
            }
        }
        protected override void UnsubscribeProperties(IScrollAnnotationsBehaviorProperties properties)
        {
            // The mode is reset before the base unsubscribes, so the control does not stay in
            // inline search mode after the properties are detached.
            source.ResetInlineSearchMode();
            base.UnsubscribeProperties(properties);
        }
        protected override void SubscribeSourceEvents()
        {
            // GotFocus, LostFocus and FocusedIndexChanged all feed the Focus annotation, because
            // both focus and the focused row change what is drawn.
            source.Search += OnSearchResultDataChanged;
            source.SelectedIndexChanged += OnSelectionDataChanged;
            source.FocusedIndexChanged += OnFocusDataChanged;
            source.GotFocus += OnFocusDataChanged;
            source.LostFocus += OnFocusDataChanged;
        }
        protected override void UnsubscribeSourceEvents()
        {
            // Removes the same handlers that SubscribeSourceEvents added, in reverse order.
            source.LostFocus -= OnFocusDataChanged;
            source.GotFocus -= OnFocusDataChanged;
            source.FocusedIndexChanged -= OnFocusDataChanged;
            source.SelectedIndexChanged -= OnSelectionDataChanged;
            source.Search -= OnSearchResultDataChanged;
        }
        /// <summary>
        /// Lets callers skip GetData cheaply. Focus counts as present only while the control
        /// contains focus. Unknown types have no data.
        /// </summary>
        protected override bool HasData(ScrollAnnotationType type)
        {
            switch (type)
            {
                case ScrollAnnotationType.Search:
                    return source.HasSearchResults;
                case ScrollAnnotationType.Select:
                    return source.SelectedIndices.Count > 0;
                case ScrollAnnotationType.Focus:
                    return source.ContainsFocus;
            }
            return false;
        }
        protected override IEnumerable<int> GetData(ScrollAnnotationType type)
        {
            switch (type)
            {
                case ScrollAnnotationType.Search:
                    return source.SearchResults;
                case ScrollAnnotationType.Select:
                    // Selected indices are sorted ascending. For example, a selection of 5, 1 and
                    // 3 yields 1, 3, 5.
                    return source.SelectedIndices.OrderBy((x) => x);
                case ScrollAnnotationType.Focus:
                    // Focus data is a single-element array holding the focused item index, or null
                    // when the control does not contain focus.
                    if (!source.ContainsFocus)
                    {
                        return null;
                    }
                    return new int[] { source.ViewInfo.FocusedItemIndex };
            }
            return null;
        }
        /// <summary>
        /// Each handler raises a change for only its own annotation kind, so the other kinds are
        /// left alone.
        /// </summary>
        protected virtual void OnSearchResultDataChanged(object sender, EventArgs e)
        {
            if (source != null)
            {
                RaiseDataChanged(ScrollAnnotationType.Search);
            }
        }
        protected virtual void OnFocusDataChanged(object sender, EventArgs e)
        {
            if (source != null)
            {
                RaiseDataChanged(ScrollAnnotationType.Focus);
            }
        }
        protected virtual void OnSelectionDataChanged(object sender, EventArgs e)
        {
            if (source != null)
            {
                RaiseDataChanged(ScrollAnnotationType.Select);
            }
        }
        protected static bool AllowProperty(ScrollAnnotationType type, string propertyName)
        {
            // Matches the enum member name exactly, with case-sensitive ordinal comparison.
            // Callers pass single flags, so the name is one word such as "Focus".
            return string.Equals(type.ToString(), propertyName, StringComparison.Ordinal);
        }
        protected static bool ShowProperty(IScrollAnnotationsBehaviorProperties properties, ScrollAnnotationType type, string propertyName)
        {
            return (properties.Type & type) == type &&
                   AllowProperty(type, propertyName);
        }
    }
}
