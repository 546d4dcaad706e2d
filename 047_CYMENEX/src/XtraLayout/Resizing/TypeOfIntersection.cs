/*
 * Enumerates eleven intersection outcomes for resizing; values are numbered from zero in declared
 * order, so reordering changes their numbers.
 */
using CYMENEX.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
namespace CYMENEX.XtraLayout.Resizing {
	public enum TypeOfIntersection {
		UnionSecond_NotRoB,
		UnionFirst_NotRoB,
		UnionSecond_RoB,
		UnionFirst_RoB,
		RightOrBottom,
		SameItems_Left,
		SameItems_Right,
		SameItems_Top,
		SameItems_Bottom,
		Conflict,
		NonSet
	}
}
