using System;
using System.ComponentModel;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.ScrollAnnotations;

namespace CYMENEX.XtraEditors.Behaviors {
	/// <summary>
	/// Represents a source for scroll annotations behavior of the ImageListBoxControl.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class ScrollAnnotationsBehaviorSourceForImageListBox : ScrollAnnotationsBehaviorSourceForListBox<ImageListBoxControl> {
		/// <summary>
		/// Registers the current source.
		/// </summary>
		public static void Register() {
			// The factory creates one source per ImageListBoxControl that gets a
			// ScrollAnnotationsBehavior.
			BehaviorManager.Register<ImageListBoxControl, ScrollAnnotationsBehavior, ScrollAnnotationsBehaviorSourceForImageListBox>(
				(source) => new ScrollAnnotationsBehaviorSourceForImageListBox(source));
		}
		/// <summary>
		/// Suppresses the current source for the specified component type.
		/// </summary>
		/// <param name="componentType">The component type.</param>
		public static void Suppress(Type componentType) {
			BehaviorManager.Suppress(componentType, typeof(ScrollAnnotationsBehaviorSourceForImageListBox));
		}
		/// <summary>
		/// Initializes a new instance of the ScrollAnnotationsBehaviorSourceForImageListBox class.
		/// </summary>
		/// <param name="source">The ImageListBoxControl instance, associated with the current behavior.</param>
		public ScrollAnnotationsBehaviorSourceForImageListBox(ImageListBoxControl source) : base(source) { }
		#region IBehaviorPropertiesFilter
		/// <summary>
		/// This is a stateless singleton, reached only through Instance and DefaultFilter. The
		/// constructor is private.
		/// </summary>
		sealed class ScrollAnnotationsBehaviorPropertiesFilterForImageListBox : IBehaviorPropertiesFilter {
			ScrollAnnotationsBehaviorPropertiesFilterForImageListBox() { }
			bool IBehaviorPropertiesFilter.AllowProperty(BehaviorProperties properties, string propertyName) {
				// For annotation properties, "Type" is always allowed. Other names are allowed
				// only when the Focus, Select or Search annotation type allows them, and all
				// else is rejected.
				if(properties is IScrollAnnotationsBehaviorProperties) {
					if(string.Equals("Type", propertyName, StringComparison.Ordinal)) return true;
					if(AllowProperty(ScrollAnnotationType.Focus, propertyName)) return true;
					if(AllowProperty(ScrollAnnotationType.Select, propertyName)) return true;
					if(AllowProperty(ScrollAnnotationType.Search, propertyName)) return true;
					return false;
				}
				// For any other properties object, every non-empty name passes. A null or empty
				// name is rejected.
				return !string.IsNullOrEmpty(propertyName);
			}
			bool IBehaviorPropertiesFilter.ShowProperty(BehaviorProperties properties, string propertyName) {
				// Showing a property, unlike allowing it, also consults the given properties
				// instance. The result can therefore change with its current settings.
				if(properties is IScrollAnnotationsBehaviorProperties) {
					if(string.Equals("Type", propertyName, StringComparison.Ordinal)) return true;
					if(ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Focus, propertyName)) return true;
					if(ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Select, propertyName)) return true;
					if(ShowProperty((IScrollAnnotationsBehaviorProperties)properties, ScrollAnnotationType.Search, propertyName)) return true;
					return false;
				}
				return !string.IsNullOrEmpty(propertyName);
			}
			internal static readonly IBehaviorPropertiesFilter Instance = new ScrollAnnotationsBehaviorPropertiesFilterForImageListBox();
		}
		/// <summary>
		/// Gets the CYMENEX.Utils.Behaviors.IBehaviorPropertiesFilter instance, which represents a visibility filter for behavior properties of the ImageListBoxControl.
		/// </summary>
		public static IBehaviorPropertiesFilter DefaultFilter { get { return ScrollAnnotationsBehaviorPropertiesFilterForImageListBox.Instance; } }
		#endregion
	}
}
