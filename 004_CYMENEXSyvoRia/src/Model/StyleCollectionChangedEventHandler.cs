/*
 * Event handler signature taking a sender and StyleCollectionChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region StyleCollectionChangedEventHandler
	public delegate void StyleCollectionChangedEventHandler(object sender, StyleCollectionChangedEventArgs args);
	#endregion
}
