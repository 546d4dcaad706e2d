/*
 * Callback receiving a conditional formatting formula as a string, returning nothing.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region ConditionalFormattingFormulaDelegate
    public delegate void ConditionalFormattingFormulaDelegate(string value);
	#endregion
}
