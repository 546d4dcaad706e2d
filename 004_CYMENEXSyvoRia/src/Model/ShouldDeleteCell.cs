/*
 * Predicate over an ICell that returns true or false for deletion.
 */
namespace CYMENEX.SyvoRia.Model {
	#region ShouldDeleteCell
	public delegate bool ShouldDeleteCell(ICell cell);
	#endregion
}
