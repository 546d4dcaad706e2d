/*
 * Event handler signature taking a sender and TableRemoveAtEventArgs.
 */
using System.Runtime.CompilerServices;
namespace CYMENEX.SyvoRia.Model {
	#region TableRemoveAtEventHandler
	public delegate void TableRemoveAtEventHandler(object sender, TableRemoveAtEventArgs e);
	#endregion
}
