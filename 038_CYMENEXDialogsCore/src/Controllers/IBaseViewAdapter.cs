namespace CYMENEX.Dialogs.Core.Controllers
{
    /// <summary>
    /// Base interface of data objects bridge
    /// </summary>
    public interface IBaseViewAdapter : System.IDisposable
    {
        /// <summary>
        /// Raised to ask the host for a service object.
        /// </summary>
        event System.EventHandler<QueryObjectEventArgs> QueryService;
        event System.EventHandler Disposed;
    }
}
