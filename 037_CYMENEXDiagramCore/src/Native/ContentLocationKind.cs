/*
 * Content area kinds: change offset, invisible extent, or reset offset.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum ContentLocationKind {
		ChangeOffsetArea,
		InvisibleExtentArea,
		ResetOffsetArea
	}
}
