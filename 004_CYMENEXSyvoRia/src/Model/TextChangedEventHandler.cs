/*
 * Event handler signature taking a sender and TextChangedEventArgs.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TextChangedEventHandler
	public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
	#endregion
}
