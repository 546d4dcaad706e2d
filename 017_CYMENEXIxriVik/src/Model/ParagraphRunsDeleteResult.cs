/*
 * Three outcomes that can be reported after deleting runs from a paragraph.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphRunsDeleteResult
	public enum ParagraphRunsDeleteResult {
		AllRunsDeleted,
		ParagraphRunDeleted,
		TextRunsDeleted,
	}
	#endregion
}
