/*
 * Formatting for inserted cells: copy from previous or next, or clear.
 */
namespace CYMENEX.SyvoRia.Model {
    public enum InsertCellsFormatMode {
        FormatAsPrevious = 0,
        FormatAsNext = 1,
        ClearFormat = 2
    }
}
