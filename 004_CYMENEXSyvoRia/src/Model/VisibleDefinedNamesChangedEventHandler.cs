/*
 * Event handler signature taking a sender and VisibleDefinedNamesChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VisibleDefinedNamesChangedEventHandler
	public delegate void VisibleDefinedNamesChangedEventHandler(object sender, VisibleDefinedNamesChangedEventArgs e);
	#endregion
}
