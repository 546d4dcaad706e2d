/*
 * Search modes pairing find/replace or replace-all with a forward or backward direction.
 */
namespace CYMENEX.IxriVik.Model {
	#region SearchLogicalAction
	public enum SearchLogicalAction {
		None,
		FindReplaceForward,
		FindReplaceBackward,
		ReplaceAllForward,
		ReplaceAllBackward,
	}
	#endregion
}
