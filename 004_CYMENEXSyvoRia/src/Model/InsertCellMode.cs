/*
 * Insert direction: shift cells right (1) or down (2); no member has value 0.
 */
namespace CYMENEX.SyvoRia.Model {
    public enum InsertCellMode {
        ShiftCellsRight = 1,
        ShiftCellsDown = 2,
    }
}
