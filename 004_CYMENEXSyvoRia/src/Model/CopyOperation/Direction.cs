/*
 * Copy directions; Both is 3, the bitwise OR of Vertical 1 and Horizontal 2.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public enum Direction {
		None = 0,
		Vertical = 1,
		Horizontal = 2,
		Both = 3
	}
}
