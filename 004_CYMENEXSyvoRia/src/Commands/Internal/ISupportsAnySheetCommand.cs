/*
 * Gives a command a sheet name it can read and set.
 */
namespace CYMENEX.SyvoRia.Commands.Internal {
	#region ISupportsAnySheetCommand
	public interface ISupportsAnySheetCommand {
		string SheetName { get; set; }
	}
	#endregion
}
