/*
 * Declares a delegate type for handlers that take a sender and a ConfigureDataConnectionEventArgs.
 */
namespace CYMENEX.DataAccess.MongoDB {
	public delegate void ConfigureDataConnectionEventHandler(object sender, ConfigureDataConnectionEventArgs e);
}
