namespace CYMENEX.SyvoRia.Import
{
    /// <summary>
    /// default(CalculationModeOverride) is AutomaticExceptTables, not None, because None is -1.
    /// </summary>
    public enum CalculationModeOverride
    {
        None = -1, // Use calculation mode from Open XML document or from file
        AutomaticExceptTables = 0,
        Manual,
        Automatic
    }
}
