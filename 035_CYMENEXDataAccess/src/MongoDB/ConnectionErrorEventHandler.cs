/*
 * Declares a delegate type for handlers that take a sender and a ConnectionErrorEventArgs.
 */
namespace CYMENEX.DataAccess.MongoDB {
	public delegate void ConnectionErrorEventHandler(object sender, ConnectionErrorEventArgs e);
}
