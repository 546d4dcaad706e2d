/*
 * A string part with content and a font info replace that takes change actions.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IFormattedStringItemPart {
		string Content { get; set; }
		bool ReplaceInfo(RunFontInfo fontInfo, DocumentModelChangeActions actions);
		bool HasFontProperties { get; set; }
	}
}
