/*
 * Set whether a multi-command runs its first or all available commands, and whether it enables
 * when any or all are available.
 */
namespace CYMENEX.SyvoRia.Commands {
	#region MultiCommandExecutionMode
	public enum MultiCommandExecutionMode {
		ExecuteFirstAvailable,
		ExecuteAllAvailable
	}
	#endregion
	#region MultiCommandUpdateUIStateMode
	public enum MultiCommandUpdateUIStateMode {
		EnableIfAnyAvailable,
		EnableIfAllAvailable
	}
	#endregion
}
