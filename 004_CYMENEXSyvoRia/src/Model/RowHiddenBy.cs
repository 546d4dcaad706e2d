/*
 * Ways a row became hidden, numbered 0 to 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region RowHiddenBy
	public enum RowHiddenBy {
		CurrentColumn = 0,
		OtherColumn = 1,
		Manually = 2
	}
	#endregion
}
