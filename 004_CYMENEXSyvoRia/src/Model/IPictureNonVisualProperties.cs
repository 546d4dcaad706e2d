/*
 * Holds one settable flag, PreferRelativeResize, for a picture's non-visual properties.
 */
namespace CYMENEX.SyvoRia.Model {
	#region IPictureNonVisualProperties
	public interface IPictureNonVisualProperties {
		bool PreferRelativeResize { get; set; }
	}
	#endregion
}
