/*
 * Three-way choice, not flags: Always is 0, Never is 1 and Prompt is 2, so an unset field reads
 * Always.
 */
namespace CYMENEX.DataAccess.Wizard
{
    public enum SensitiveInfoSavingBehavior
    {
        Always,
        Never,
        Prompt
    }
}
