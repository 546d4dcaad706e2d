/*
 * VML drawing kinds: Shape 0, Rectangle 1 and RoundRectangle 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VmlDrawingType
	public enum VmlDrawingType {
		Shape = 0,
		Rectangle = 1,
		RoundRectangle = 2
	}
	#endregion
}
