/*
 * Whether a point is absolute or relative; Absolute is zero and so the default.
 */
namespace CYMENEX.Diagram.Core.Shapes {
	public enum PointKind {
		Absolute,
		Relative
	}
}
