/*
 * Shift directions, each a distinct bit: 1, 2, 4 and 8; no member is 0.
 */
namespace CYMENEX.SyvoRia.Model {
	public enum ShiftCellsNotificationMode {
		ShiftLeft = 1,
		ShiftRight = 2,
		ShiftUp = 4,
		ShiftDown = 8
	}
}
