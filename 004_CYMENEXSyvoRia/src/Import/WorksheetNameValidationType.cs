/*
 * Worksheet name handling on import: Check at 0, the default, or AutoCorrect at 1.
 */
namespace CYMENEX.SyvoRia.Import
{
    public enum WorksheetNameValidationType
    {
        Check,
        AutoCorrect	
    }
}
