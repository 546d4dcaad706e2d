/*
 * Delegate for events that request a section index, taking a sender and the arguments.
 */
namespace CYMENEX.IxriVik.Model {
	#region RequestSectionIndexEventHandler
	public delegate void RequestSectionIndexEventHandler(object sender, RequestSectionIndexEventArgs args);
	#endregion
}
