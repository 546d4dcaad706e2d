/*
 * Callback taking one ConditionalFormattingCreatorData item; having no access modifier, the
 * delegate is internal and visible only within this assembly.
 */
using CYMENEX.Office;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region ConditionalFormattingExtRuleSqRefRegistrar
    delegate void ConditionalFormattingExtRuleSqRefRegistrar(ConditionalFormattingCreatorData item);
	#endregion
}
