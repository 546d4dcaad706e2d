/*
 * Shape types with explicit numbers; None is -1, so 0, the default value, names no member.
 */
namespace CYMENEX.IxriVik.Model {
	public enum ShapeType {
		None = -1,		
		PictureFrame = 75,
		TextBox = 202
	}
}
