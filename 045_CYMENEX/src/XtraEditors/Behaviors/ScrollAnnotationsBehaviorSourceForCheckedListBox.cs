/*
 * A scroll-annotation source for a checked list box that reports the checked item indices as the
 * Selected annotation and leaves every other type to the list box base. Register maps the control
 * and behavior pair to a factory for this source, and Suppress excludes it for a given component
 * type. Check events on the control raise a data change for Selected only. The nested filter
 * limits the annotation properties offered to Type and the settings of four annotation types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Utils.Behaviors;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.Behaviors {
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public class ScrollAnnotationsBehaviorSourceForCheckedListBox : ScrollAnnotationsBehaviorSourceForListBox<CheckedListBoxControl> {
		public static void Register() {
			BehaviorManager.Register<CheckedListBoxControl, ScrollAnnotationsBehavior, ScrollAnnotationsBehaviorSourceForCheckedListBox>(source => new ScrollAnnotationsBehaviorSourceForCheckedListBox(source));
		}
		public static void Suppress(Type componentType) {
			BehaviorManager.Suppress(componentType, typeof(ScrollAnnotationsBehaviorSourceForCheckedListBox));
		}
		public ScrollAnnotationsBehaviorSourceForCheckedListBox(CheckedListBoxControl source) : base(source) { }
		protected override bool HasData(ScrollAnnotationType type) {
			// Here Selected means checked, not the list box selection.
			if(type == ScrollAnnotationType.Selected) return source.CheckedIndices.Count > 0;
			return base.HasData(type);
		}
		protected override IEnumerable<int> GetData(ScrollAnnotationType type) {
			// Sorted ascending, so checked indices 5, 1, 3 come out as 1, 3, 5.
			if(type == ScrollAnnotationType.Selected) return source.CheckedIndices.OrderBy(x => x);
			return base.GetData(type);
		}
		protected override void SubscribeSourceEvents() {
			base.SubscribeSourceEvents();
			source.ItemCheck += new ItemCheckEventHandler(OnChecksDataChanged);
			source.ResetItemsCheck += new EventHandler(OnChecksDataChanged);
		}
		protected override void UnsubscribeSourceEvents() {
			// Unsubscribes in the reverse order of SubscribeSourceEvents, with the base last.
			source.ResetItemsCheck -= new EventHandler(OnChecksDataChanged);
			source.ItemCheck -= new ItemCheckEventHandler(OnChecksDataChanged);
			base.UnsubscribeSourceEvents();
		}
		protected virtual void OnChecksDataChanged(object sender, EventArgs e) {
			if (source != null) RaiseDataChanged(ScrollAnnotationType.Selected);
		}		
		public static IBehaviorPropertiesFilter DefaultFilter {
			get { return ScrollAnnotationsBehaviorPropertiesFilterForCheckedListBox.Instance; }
		}
		sealed class ScrollAnnotationsBehaviorPropertiesFilterForCheckedListBox : IBehaviorPropertiesFilter {
			ScrollAnnotationsBehaviorPropertiesFilterForCheckedListBox() { }
			bool IBehaviorPropertiesFilter.AllowProperty(BehaviorProperties properties, string propertyName) {
				if(properties is IScrollAnnotationsBehaviorProperties) {
					// Type is always allowed. Another name passes when it is allowed for First,
					// Selected, Error or FocusedRow. Property sets of other kinds accept any
					// non-empty name.
					return  String.Equals("Type", propertyName, StringComparison.Ordinal) ||
						AllowProperty(ScrollAnnotationType.First, propertyName) ||
						AllowProperty(ScrollAnnotationType.Selected, propertyName) ||
						AllowProperty(ScrollAnnotationType.Error, propertyName) ||
						AllowProperty(ScrollAnnotationType.FocusedRow, propertyName);
				}
				return !string.IsNullOrEmpty(propertyName);
			}
			bool IBehaviorPropertiesFilter.ShowProperty(BehaviorProperties properties, string propertyName) {
				if(properties is IScrollAnnotationsBehaviorProperties) {
					// Works like AllowProperty, but each annotation type's check also sees the
					// properties object, so what is shown can depend on its current values.
					return String.Equals("Type", propertyName, StringComparison.Ordinal) ||
						ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.First, propertyName) ||
						ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Selected, propertyName) ||
						ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Error, propertyName) ||
						ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.FocusedRow, propertyName);
				}
				return !string.IsNullOrEmpty(propertyName);
			}
			/// <summary>
			/// The private constructor makes this the one shared instance that DefaultFilter
			/// returns.
			/// </summary>
			internal static readonly IBehaviorPropertiesFilter Instance = new ScrollAnnotationsBehaviorPropertiesFilterForCheckedListBox();
		}
	}
}
