/*
 * Kinds of cell formula in Open XML, with Normal at 0, the enum default.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region OpenXmlFormulaType
	public enum OpenXmlFormulaType {
		Normal,
		Array,
		DataTable,
		Shared
	}
	#endregion
}
