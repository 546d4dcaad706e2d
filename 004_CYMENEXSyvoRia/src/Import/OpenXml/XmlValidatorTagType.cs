/*
 * Internal tag kinds for XML validation: opening, closing or self-closing.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
	#region XmlValidatorTagType
	enum XmlValidatorTagType
	{
		Open,
		Close,
		SelfClosing
	}
	#endregion
}
