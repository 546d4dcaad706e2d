/*
 * Callback receiving a ColorModelInfo, used with conditional formatting in Open XML import.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region ConditionalFormattingColorDelegate
    public delegate void ConditionalFormattingColorDelegate(CYMENEX.Office.Model.ColorModelInfo value);
	#endregion
}
