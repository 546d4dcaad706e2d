/*
 * Holds four settable integer byte offsets bounding the HTML and fragment sections.
 */
namespace CYMENEX.XtraExport.Helpers;
/// <summary>
/// Being a struct, assigning a copy's property leaves the original's offsets unchanged.
/// </summary>
internal struct CFHtmlOffsets
{
	public int StartHtmlByteOffset { get; set; }
	public int EndHTMLByteOffset { get; set; }
	public int StartFragmentByteOffset { get; set; }
	public int EndFragmentByteOffset { get; set; }
}
