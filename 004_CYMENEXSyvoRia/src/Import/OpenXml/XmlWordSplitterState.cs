/*
 * Internal states of an XML word splitter, starting from Initial at 0, with Error as its own
 * state.
 */
namespace CYMENEX.SyvoRia.Import.OpenXml
{
	enum XmlWordSplitterState
	{
		Initial,
		StartTag,
		EndTag,
		BreakSymbol,
		SimpleString,
		QuotedString,
		Error
	}
}
