/*
 * Callback that takes a shape id and returns nothing, for form controls in Open XML import.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region FormControlCreator
	public delegate void FormControlCreator(int shapeId);
	#endregion
}
