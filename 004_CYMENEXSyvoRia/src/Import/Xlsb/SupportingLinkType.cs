/*
 * Xlsb supporting link kinds, numbered implicitly 0 to 3, so reordering them changes their values.
 */
namespace CYMENEX.SyvoRia.Import.Xlsb {
	public enum SupportingLinkType {
		SameWorkbook,
		SameWorksheet,
		AddInReference,
		ExternalLink
	}
}
