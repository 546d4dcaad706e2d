/*
 * Levels of value type detection for CSV import, stored as int, with Default at 0, the enum's zero
 * value.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum CsvValueTypeDetectMode : int
    {
        Default = 0,
        None = 1,
        Simple = 2,
        Advanced = 3,
    }
}
