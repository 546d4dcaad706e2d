/*
 * Selection modes, numbered Single 0, Multi 1 and Extended 2.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SelectionType
	public enum SelectionType {
		Single,
		Multi,
		Extended
	}
	#endregion
}
