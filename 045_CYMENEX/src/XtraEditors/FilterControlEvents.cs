/*
 * Filter editor view modes, combining text and visual forms in either order, and delegates for
 * active-editor validation, filter changes and filter text changes.
 */
namespace CYMENEX.XtraEditors {
	public enum FilterEditorViewMode { Text, Visual, VisualAndText, TextAndVisual }
	public delegate void FilterActiveEditorValidatingEventHandler(object sender, FilterActiveEditorValidatingEventArgs e);
	public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);
	public delegate void FilterTextChangedEventHandler(object sender, FilterTextChangedEventArgs e);
}
