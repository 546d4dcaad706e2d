/*
 * Carries the outcome of committing an in-place cell edit: a success flag and message, plus a
 * separately settable flag for edits that touched locked cells.
 */
namespace CYMENEX.SyvoRia.Internal
{
	#region CellInplaceEditorCommitResult
	public class CellInplaceEditorCommitResult
	{
		public CellInplaceEditorCommitResult(bool success, string message)
		{
			Success = success;
			Message = message;
		}
		public bool Success { get; set; }
		public string Message { get; set; }
		public bool AttemptToChangeLockedCells { get; set; }
	}
	#endregion
}
