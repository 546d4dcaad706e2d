/*
 * Declares the COM-visible handler type for events raised while resolving a defined name conflict.
 */
namespace CYMENEX.Spreadsheet {
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	public delegate void DefinedNameConflictResolvingEventHandler(object sender, DefinedNameConflictResolvingEventArgs e);
}
